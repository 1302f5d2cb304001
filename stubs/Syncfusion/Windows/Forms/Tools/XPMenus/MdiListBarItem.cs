// Stands in for the Syncfusion UI library: the list of the main window's document windows, in its menu.
using System;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class MdiListBarItem : BarItem
	{
		// One entry per document window; the menu is refilled each time it opens.
		internal override ToolStripItem AddTo(ToolStripItemCollection target, bool toolbar)
		{
			Form form = manager != null ? manager.Form : null;
			if (form == null || !Visible)
			{
				return null;
			}
			Form[] children = form.MdiChildren;
			for (int i = 0; i < children.Length; i++)
			{
				ToolStripMenuItem mi = new ToolStripMenuItem("&" + (i + 1) + " " + children[i].Text);
				mi.Checked = children[i] == form.ActiveMdiChild;
				mi.Tag = children[i];
				mi.Click += new EventHandler(WindowClick);
				target.Add(mi);
			}
			return null;
		}

		private void WindowClick(object sender, EventArgs e)
		{
			((Form)((ToolStripItem)sender).Tag).Activate();
		}
	}
}
