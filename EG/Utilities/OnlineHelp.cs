using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Stand-in for the HTML Help viewer: one window that shows which help file and topic were asked for.
	/// </summary>
	public class OnlineHelp
	{
		private static Form viewer;
		private static TextBox text;

		public static string EGHelpFile
		{
			get
			{
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SEGuide.chm");
			}
		}

		public static string EGTutorialFile
		{
			get
			{
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SEGTutorial.chm");
			}
		}

		public static void ShowMainHelp(IWin32Window owner, string helpFile)
		{
			ShowMainHelp(owner, helpFile, false);
		}

		public static void ShowMainHelp(IWin32Window owner, string helpFile, bool tutorial)
		{
			Display(owner, helpFile, tutorial ? "Tutorial: contents" : "Contents");
		}

		public static bool ShowTopic(IWin32Window owner, string helpFile, int topicId)
		{
			string topic = Enum.IsDefined(typeof(HelpIDs), topicId) ? ((HelpIDs)topicId).ToString() : topicId.ToString();
			Display(owner, helpFile, "Topic " + topicId + ": " + topic);
			return true;
		}

		private static void Display(IWin32Window owner, string helpFile, string topic)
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
