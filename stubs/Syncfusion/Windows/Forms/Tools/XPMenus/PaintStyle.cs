// Stands in for the Syncfusion UI library: what a toolbar button shows (Default: its image, or its text when it has none).
namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public enum PaintStyle
	{
		Default = 0,
		TextOnly = 1,
		ImageAndText = 2
	}
}
