// Stands in for the Syncfusion UI library: a text label on a bar.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class StaticBarItem : BarItem
	{
		internal override ToolStripItem CreateView(bool toolbar)
		{
			ToolStripLabel v = new ToolStripLabel();
			Hook(v);
			return v;
		}
	}
}
