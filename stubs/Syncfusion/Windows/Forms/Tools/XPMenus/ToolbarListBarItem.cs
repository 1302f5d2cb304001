// Stands in for the Syncfusion UI library: a submenu listing the toolbars, each checked when shown; a click shows or hides it.
using System;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class ToolbarListBarItem : ParentBarItem
	{
		internal override void FillItems(ToolStripItemCollection target)
		{
			Drop(target);
			if (manager != null)
			{
				foreach (Bar bar in manager.Bars)
				{
					if (!bar.IsMainMenu)
					{
						ToolStripMenuItem mi = new ToolStripMenuItem(bar.BarName);
						mi.Checked = bar.Visible;
						mi.Tag = bar;
						mi.Click += new EventHandler(BarClick);
						target.Add(mi);
					}
				}
			}
			if (target.Count == 0)
			{
				base.FillItems(target);
			}
		}

		private void BarClick(object sender, EventArgs e)
		{
			Bar bar = (Bar)((ToolStripItem)sender).Tag;
			bar.Visible = !bar.Visible;
		}
	}
}
