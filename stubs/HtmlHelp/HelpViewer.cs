// Stands in for the HTML Help viewer: one window that shows which help file and topic were asked for.
using System.Drawing;
using System.Windows.Forms;

namespace HtmlHelp
{
	public class HelpViewer
	{
		private static Form viewer;
		private static TextBox text;

		public static void Display(IWin32Window owner, string helpFile, string topic)
		{
			if (viewer == null || viewer.IsDisposed)
			{
				viewer = new Form();
				viewer.Text = "Help";
				viewer.Size = new Size(480, 320);
				viewer.StartPosition = FormStartPosition.CenterScreen;
				text = new TextBox();
				text.Multiline = true;
				text.ReadOnly = true;
				text.Dock = DockStyle.Fill;
				viewer.Controls.Add(text);
			}
			text.Text = "Help file: " + helpFile + "\r\n" + topic;
			if (!viewer.Visible)
			{
				viewer.Show(owner);
			}
			viewer.Activate();
		}
	}
}
