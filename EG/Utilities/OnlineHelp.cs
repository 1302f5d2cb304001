/*
 * Finds the two help files in the program's base directory and passes titles to
 * HelpViewer.Display.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HtmlHelp;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The program's help: its help files beside the program, shown in the HTML Help viewer.
	/// </summary>
	public class OnlineHelp
	{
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
			HelpViewer.Display(owner, helpFile, tutorial ? "Tutorial: contents" : "Contents");
		}

		public static bool ShowTopic(IWin32Window owner, string helpFile, int topicId)
		{
			// A known HelpIDs number shows with its name, for example 1002 gives "Topic 1002:
			// ProcessFlowView"; an unknown number is repeated, as in "Topic 7: 7".
			string topic = Enum.IsDefined(typeof(HelpIDs), topicId) ? ((HelpIDs)topicId).ToString() : topicId.ToString();
			HelpViewer.Display(owner, helpFile, "Topic " + topicId + ": " + topic);
			// Returns true whatever the viewer does.
			return true;
		}
	}
}
