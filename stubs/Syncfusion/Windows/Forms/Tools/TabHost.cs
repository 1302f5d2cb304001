// Stands in for the Syncfusion UI library: the strip above the documents that holds their tabs.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class TabHost : Panel
	{
		private MDITabPanel panel = new MDITabPanel();

		public TabHost()
		{
			Dock = DockStyle.Top;
			Height = 24;
			panel.Dock = DockStyle.Fill;
			Controls.Add(panel);
		}

		public MDITabPanel MDITabPanel
		{
			get { return panel; }
		}
	}
}
