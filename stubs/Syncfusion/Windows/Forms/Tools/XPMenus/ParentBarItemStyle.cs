// Stands in for the Syncfusion UI library: the look of a submenu (kept, not drawn differently).
namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public enum ParentBarItemStyle
	{
		Default = 0
	}
}
