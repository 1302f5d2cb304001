using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.Utilities;
using Xunit;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class MainWindowTests
	{
		internal static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T)
					return (T)c;
				T found = Find<T>(c);
				if (found != null)
					return found;
			}
			return null;
		}

		static string[] MenuCaptions(Form form)
		{
			List<string> captions = new List<string>();
			foreach (ToolStripItem item in form.MainMenuStrip.Items)
				if (item.Available)
					captions.Add(item.Text.Replace("&", ""));
			return captions.ToArray();
		}

		static MainForm last;
		static ModelessDialogMessageFilter filter;

		// The main window as App.Startup opens it behind the expiry check, with its message filter, as
		// in a new run: what an earlier test left (windows, answers, the idle handler and message filter
		// of its window) is gone first.
		internal static MainForm OpenMainWindow()
		{
			return OpenMainWindow(new EGOptions());
		}

		internal static MainForm OpenMainWindow(EGOptions options)
		{
			if (last != null)
			{
				Application.Idle -= last.OnApplicationIdle;
				Application.RemoveMessageFilter(filter);
			}
			Ui.Reset();
			// Nor the pane layout an earlier window saved.
			foreach (string state in System.IO.Directory.GetFiles(Application.UserAppDataPath, "*.dockstate"))
				System.IO.File.Delete(state);
			typeof(MainForm).GetField("bWelcomedAlready", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			MainForm form = last = new MainForm(options);
			Application.AddMessageFilter(filter = new ModelessDialogMessageFilter(form));
			// A window closed before its first idle pass does not make it (its start-up, the welcome
			// window) after it is gone.
			form.Disposed += delegate { Application.Idle -= form.OnApplicationIdle; };
			form.Show();
			ListView tasksByName = Find<ListView>(Find<TaskListView>(form));
			Assert.True(Ui.WaitFor(delegate { return tasksByName.Items.Count > 0; }, 20000), "the task list stays empty");
			return form;
		}

		[Fact]
		public void MainWindowOpensWithItsMenusPanesAndTasksAndCloses()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenMainWindow();
				Assert.Equal(new string[] { "File", "Edit", "View", "Code", "Data", "Summarize", "Graph", "Analyze", "OLAP", "Add-In", "Tools", "Window", "Help" },
					MenuCaptions(form));
				Assert.NotNull(Find<ProjectTreeView>(form));
				Assert.NotNull(Find<ProcessFlowView>(form));
				Assert.NotNull(Find<TaskStatusView>(form));
				Assert.NotNull(Find<EGStatusBar>(form));

				List<string> tasks = new List<string>();
				foreach (ListViewItem item in Find<ListView>(Find<TaskListView>(form)).Items)
					tasks.Add(item.Text);
				Assert.Contains("Summary Statistics", tasks);

				form.Close();
				Assert.True(Ui.WaitFor(delegate { return form.IsDisposed; }, 10000));
			});
		}
	}
}
