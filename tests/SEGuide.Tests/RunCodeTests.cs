/*
 * UI tests that drive the main window through the Code menu, the tree, the flow and the editor,
 * then check what the run commands produce. Each test runs inside Ui.Run, opens the window through
 * OpenWindow and starts jobs with menu or context-menu clicks. It then polls with Ui.WaitFor for
 * logs under the item and for rows in the Task Status pane. Dialogs a test expects are answered by
 * handlers it installs, and any other modal dialog is cancelled by a static guard. Close fails the
 * test if the guard had to act. The constructor and Servers write the servers.xml the application
 * reads, and Dispose removes the guard, the settings path and the temporary folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using Interop.GARRETRAMetadata;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	// Code > Run, Run Selection, Stop, Select Server; running a flow or the project; replacing results;
	// the Task Status pane and the reports of failed jobs. Each test has its own servers.xml.
	public class RunCodeTests : IDisposable
	{
		/// <summary>
		/// Caption of the application's own message boxes; IsMessageBox needs it to tell them from
		/// other modal windows.
		/// </summary>
		static readonly string appName = new ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(App).Assembly).GetString("AppName");
		/// <summary>
		/// The second line refers to the variable the first one sets, so sending only the last two
		/// lines yields the warning checked in RunSelectionSendsOnlyTheSelectedLines.
		/// </summary>
		const string ThreeLines = "%let who = me;\n%put hello &who;\n%put goodbye;\n";
		/// <summary>
		/// A fresh folder for each test instance, so no two tests share server folders or written
		/// data; Dispose deletes it.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "runcodetests-" + Guid.NewGuid().ToString("N"));

		public RunCodeTests()
		{
			// Only Local is marked local; the WORK folders are created because data steps write
			// their tables there, and the tests look for files such as t.gds under them.
			Servers("<server name='Local' root='Servers/Local' local='true'/><server name='Second' root='Servers/Second'/>");
			Directory.CreateDirectory(Path.Combine(root, "Servers/Local/WORK"));
			Directory.CreateDirectory(Path.Combine(root, "Servers/Second/WORK"));
		}

		public void Dispose()
		{
			// The guard is a static WinForms timer created by OpenWindow on the UI thread, so it
			// is disposed there too; it stays null if a test never opened the window.
			if (guard != null)
				Ui.Run(delegate { guard.Dispose(); guard = null; });
			// SettingsPath is static, so it is cleared here so that a later test does not read
			// this test's deleted servers.xml.
			MetadataServer.SettingsPath = null;
			// A folder that is still in use does not fail the test; the IOException is ignored.
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		/// <summary>
		/// Rewrites the whole settings file each time; a test can call it again to make a server
		/// disappear while the window is open.
		/// </summary>
		void Servers(string servers)
		{
			Directory.CreateDirectory(root);
			string path = Path.Combine(root, "servers.xml");
			File.WriteAllText(path, "<metadata repository='Local'>" + servers + "<binders root='Binders'/><storedprocesses root='StoredProcesses'/></metadata>");
			MetadataServer.SettingsPath = path;
		}

		// A dialog no step of the test answers is closed after 3 s and counted, so a failing run ends the test.
		static ArrayList unexpected;
		/// <summary>
		/// Static because the static OpenWindow creates it.
		/// </summary>
		static Timer guard;

		// The main window once start-up is done, with a new project (the welcome window's choice).
		static MainForm OpenWindow()
		{
			// Maps each modal form to the moment the guard first saw it; a form first seen at 0 s
			// is answered at the first check after 3 s. A test's own handlers therefore get their
			// turn first.
			Hashtable seen = new Hashtable();
			unexpected = new ArrayList();
			guard = Answering(delegate (Form f)
			{
				// Non-modal windows such as the main window and its MDI children are never closed.
				if (!f.Modal)
					return false;
				if (!seen.Contains(f))
					seen[f] = DateTime.Now;
				return DateTime.Now - (DateTime)seen[f] > TimeSpan.FromSeconds(3);
			}, delegate (Form f) { unexpected.Add(AllText(f)); f.DialogResult = DialogResult.Cancel; });
			return OpenWithNewProject();
		}

		/// <summary>
		/// The type is matched by name, and both the caption and the type must agree.
		/// </summary>
		static bool IsMessageBox(Form f)
		{
			return f.Text == appName && f.GetType().Name == "MessageBoxForm";
		}

		// The text a window shows: a message box paints its message, other windows show it in controls.
		static string AllText(Control parent)
		{
			// A message box keeps its message in the private field msgbox_text, read here by
			// reflection; recursion stops at a message box.
			if (parent.GetType().Name == "MessageBoxForm")
				return (string)parent.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(parent);
			// Depth-first, each Text followed by a newline: a form titled A holding a label B
			// yields "A\nB\n".
			string text = parent.Text + "\n";
			foreach (Control c in parent.Controls)
				text += AllText(c);
			return text;
		}

		static void ClickContextMenu(Control owner, string caption)
		{
			// Only top-level items are searched; the ampersand is the access-key marker, so "&Run"
			// matches "Run". No match fails the test.
			foreach (MenuItem item in owner.ContextMenu.MenuItems)
				if (item.Text.Replace("&", "") == caption)
				{
					item.PerformClick();
					return;
				}
			Assert.True(false, "no context menu item " + caption);
		}

		static RichTextBox Editor(MainForm form)
		{
			// The editor of the MDI child that is active, which is the window of the item last
			// opened.
			return MainWindowTests.Find<RichTextBox>(form.ActiveMdiChild);
		}

		// File > New > Code, and the user types the text into its editor.
		static CodeTask NewCode(MainForm form, string text)
		{
			ClickMenu(form, "File", "New", "Code");
			// The new item must be both the tree's active element and the element of the active
			// window before its text is set.
			CodeTask code = (CodeTask)MainWindowTests.Find<ProjectTreeView>(form).ActiveElement;
			Assert.Same(code, ((ElementView)form.ActiveMdiChild).Element);
			Editor(form).Text = text;
			// The editor takes the focus, as it would after typing.
			Editor(form).Focus();
			return code;
		}

		// The user clicks the item in the project tree.
		static void Select(MainForm form, Element element)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			// The node is found by its Tag; selecting it must make the item the tree's active
			// element.
			tree.SelectedNode = FindNode(tree.Nodes, element);
			Assert.Same(element, tree.ActiveElement);
		}

		/// <summary>
		/// Depth-first by reference on Tag; returns null when no node holds the element.
		/// </summary>
		static TreeNode FindNode(TreeNodeCollection nodes, Element element)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == element)
					return node;
				TreeNode found = FindNode(node.Nodes, element);
				if (found != null)
					return found;
			}
			return null;
		}

		static ArrayList Logs(Element parent)
		{
			ArrayList logs = new ArrayList();
			// Only direct children that are logs count, in GetChildren order.
			foreach (Element e in parent.GetChildren())
				if (e is Log)
					logs.Add(e);
			return logs;
		}

		// Waits until the item's run has ended and it has this many logs; returns the newest.
		static Log WaitForLogs(Element parent, int count)
		{
			// Both conditions are needed because a log can appear before the run has ended. The
			// parent must be a SubmitableElement. On timeout after 20 s the message gives the
			// count actually found.
			Assert.True(Ui.WaitFor(delegate { return Logs(parent).Count == count && !((SubmitableElement)parent).IsRunning; }, 20000),
				parent.Label + " has " + Logs(parent).Count + " logs, not " + count);
			ArrayList logs = Logs(parent);
			// With a count of zero there is nothing to return, so null.
			return count == 0 ? null : (Log)logs[count - 1];
		}

		static ListViewItem StatusRow(MainForm form, Element element)
		{
			ListViewItem row = null;
			// All rows are scanned and the last match in list order is kept, so with two jobs of
			// one item the later row wins; null if there is none.
			foreach (ListViewItem item in MainWindowTests.Find<TaskStatusView>(form).Items)
				if (((GarretraJob)item.Tag).Element == element)
					row = item;
			return row;
		}

		static void WaitForState(MainForm form, Element element, string state)
		{
			// Sub-item 2 is the state column, while sub-item 1 holds the server name; polled for
			// up to 20 s.
			Assert.True(Ui.WaitFor(delegate { ListViewItem row = StatusRow(form, element); return row != null && row.SubItems[2].Text == state; }, 20000),
				"the Task Status pane never shows " + element.Label + " " + state);
		}

		static void Close(MainForm form)
		{
			CloseMainWindow(form);
			// The texts of all dialogs the guard cancelled, joined by "|", must be empty.
			Assert.Equal("", String.Join("|", (string[])unexpected.ToArray(typeof(string))));
		}

		[Fact]
		public void RunSendsTheCodeToTheServerTheTaskStatusFollowsItAndItsLogComesBackUnderTheItem()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				CodeTask code = NewCode(form, ThreeLines);
				ClickMenu(form, "Code", "Run on Local");
				// The row must exist right after the click, before the run ends.
				ListViewItem row = StatusRow(form, code);
				Assert.True(row != null, "the Task Status pane shows no job");
				Assert.Equal(new string[] { code.Label, "Local" }, new string[] { row.Text, row.SubItems[1].Text });
				Log log = WaitForLogs(code, 1);
				// Each submitted line comes back numbered and padded, with its output on the
				// following line.
				Assert.Equal("1     %let who = me;\n2     %put hello &who;\nhello me\n3     %put goodbye;\ngoodbye\n", log.Text);
				WaitForState(form, code, "Completed");
				Close(form);
			});
		}

		// Each other place a user runs an item from: the tree, the process flow and the item's own window.
		[Fact]
		public void TheTreeTheFlowAndTheItemsWindowRunItToo()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				// ReplaceAll keeps each run from prompting, so each run replaces the single log.
				form.CurrentOptions.ReplaceResults = ReplaceMode.ReplaceAll;
				CodeTask code = NewCode(form, ThreeLines);
				ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
				ProcessView flow = MainWindowTests.Find<ProcessView>(form);
				Log last = null;
				foreach (string place in new string[] { "tree", "flow", "window" })
				{
					if (place == "tree")
					{
						tree.SelectedNode = FindNode(tree.Nodes, code);
						ClickContextMenu(tree, "Run");
					}
					else if (place == "flow")
					{
						// The Process Flow view is opened first so that the item can be selected
						// in it.
						ClickMenu(form, "View", "Process Flow");
						flow.FindItem(code).Selected = true;
						ClickContextMenu(flow, "Run");
					}
					else
						ClickContextMenu(Editor(form), "Run");
					// The log from the previous place is captured so the wait only ends on a new
					// Log object; the count staying at 1 shows it replaced the old one.
					Log previous = last;
					Assert.True(Ui.WaitFor(delegate { return Logs(code).Count == 1 && Logs(code)[0] != previous && !code.IsRunning; }, 20000), "the " + place + " did not run the code");
					last = (Log)Logs(code)[0];
					Assert.Contains("hello me", last.Text);
				}
				Close(form);
			});
		}

		[Fact]
		public void RunningAgainAsksToReplaceTheResultsYesReplacesNoKeepsThemCancelRunsNothing()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				// Prompt makes a second run ask before replacing.
				form.CurrentOptions.ReplaceResults = ReplaceMode.Prompt;
				CodeTask code = NewCode(form, ThreeLines);
				ClickMenu(form, "Code", "Run on Local");
				Log first = WaitForLogs(code, 1);

				string[] asked = new string[1];
				// Answers Yes, then No; the handler only matches while answers remain, so a third
				// box is left to other handlers or to the guard.
				ArrayList answers = new ArrayList(new DialogResult[] { DialogResult.Yes, DialogResult.No });
				using (Answering(delegate (Form f) { return IsMessageBox(f) && answers.Count > 0; },
					delegate (Form f) { asked[0] = AllText(f); f.DialogResult = (DialogResult)answers[0]; answers.RemoveAt(0); }))
				{
					Select(form, code);
					ClickMenu(form, "Code", "Run on Local");
					Assert.Equal("Do you want to replace the results of the previous run?", asked[0]);
					Assert.True(Ui.WaitFor(delegate { return Logs(code).Count == 1 && Logs(code)[0] != first && !code.IsRunning; }, 20000), "Yes did not replace the log");

					Select(form, code);
					ClickMenu(form, "Code", "Run on Local");
					// An empty queue proves the second run asked again and received No.
					Assert.Empty(answers);
				}
				// No runs a copy: a second code item of the same type, carrying the same code and
				// its own log, while the original keeps its one log.
				CodeTask copy = null;
				foreach (Element e in form.project.GetAllElementsOfType(code.Type))
					if (e is CodeTask && e != code)
						copy = (CodeTask)e;
				Assert.True(copy != null, "No ran no copy of the code");
				Assert.Equal(ThreeLines, copy.SubmitString);
				Assert.Contains("hello me", WaitForLogs(copy, 1).Text);
				Assert.Single(Logs(code));

				// With ReplaceAll the run replaces the log without asking.
				form.CurrentOptions.ReplaceResults = ReplaceMode.ReplaceAll;
				Log kept = (Log)Logs(code)[0];
				Select(form, code);
				ClickMenu(form, "Code", "Run on Local");
				Assert.True(Ui.WaitFor(delegate { return Logs(code).Count == 1 && Logs(code)[0] != kept && !code.IsRunning; }, 20000), "Replace Results = ReplaceAll did not replace the log");

				form.CurrentOptions.ReplaceResults = ReplaceMode.Prompt;
				// Cancel must start no job and create no copy: the row count and the count of two
				// code items stay as they were.
				int jobs = MainWindowTests.Find<TaskStatusView>(form).Items.Count;
				bool cancelled = false;
				Ui.OnNextDialog(IsMessageBox, delegate (Form f) { cancelled = true; f.DialogResult = DialogResult.Cancel; });
				Select(form, code);
				ClickMenu(form, "Code", "Run on Local");
				Assert.True(cancelled, "no prompt");
				Assert.Equal(jobs, MainWindowTests.Find<TaskStatusView>(form).Items.Count);
				Assert.Equal(2, form.project.GetAllElementsOfType(code.Type).Count);
				// and the next run asks again.
				cancelled = false;
				Ui.OnNextDialog(IsMessageBox, delegate (Form f) { cancelled = true; f.DialogResult = DialogResult.Cancel; });
				Select(form, code);
				ClickMenu(form, "Code", "Run on Local");
				Assert.True(cancelled, "no prompt after Cancel");
				Assert.Equal(2, form.project.GetAllElementsOfType(code.Type).Count);
				Close(form);
			});
		}

		[Fact]
		public void RunSelectionSendsOnlyTheSelectedLines()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				CodeTask code = NewCode(form, ThreeLines);
				RichTextBox editor = Editor(form);
				editor.Select(editor.GetFirstCharIndexFromLine(1), editor.GetFirstCharIndexFromLine(3) - editor.GetFirstCharIndexFromLine(1));
				editor.Focus();
				ClickMenu(form, "Code", "Run Selection");
				// Line numbers restart at 1, and without the first line WHO is undefined, so the
				// reference is printed as written.
				Assert.Equal("1     %put hello &who;\nWARNING: No macro variable WHO is defined; the reference stays as written.\nhello &who\n2     %put goodbye;\ngoodbye\n",
					WaitForLogs(code, 1).Text);
				// Running a selection leaves the item's stored code unchanged.
				Assert.Equal(ThreeLines, code.SubmitString);
				Close(form);
			});
		}

		[Fact]
		public void RunningAFlowRunsItsItemsAndTheNewestOutputBecomesTheActiveDataAndRunningTheProjectRunsAllWithoutAsking()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				// Prompt is set on purpose: if Run Project asked, the guard would cancel the box
				// and Close would fail.
				form.CurrentOptions.ReplaceResults = ReplaceMode.Prompt;
				// Created before the flow exists, so it is not in the flow.
				CodeTask outside = NewCode(form, "%put outside;");
				ClickMenu(form, "File", "New", "Process Flow");
				Element pfd = (Element)form.project.GetAllElementsOfType(ElementType.ProcessFlow)[0];
				CodeTask first = NewCode(form, "%put first;");
				CodeTask second = NewCode(form, "data work.cars; input make $ price; datalines;\nford 100\nvolvo 250\n;\nrun;\n");
				// Items created while the flow is open go into it, their Container being the
				// flow's ID.
				Assert.Equal(new string[] { pfd.ID, pfd.ID }, new string[] { first.Container, second.Container });
				ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
				tree.SelectedNode = FindNode(tree.Nodes, pfd);
				ClickContextMenu(tree, "Run");
				Assert.Contains("first", WaitForLogs(first, 1).Text);
				Assert.Contains("WORK.CARS written: 2 rows", WaitForLogs(second, 1).Text);
				// Running the flow leaves items outside it alone.
				Assert.Empty(Logs(outside));
				OutputData output = null;
				foreach (Element e in second.GetChildren())
					if (e is OutputData)
						output = (OutputData)e;
				Assert.True(output != null, "the data the code wrote is not in the project");
				// The table lands in Local's WORK folder as cars.gds.
				Assert.True(File.Exists(Path.Combine(root, "Servers/Local/WORK/cars.gds")));
				// activeData is private, so it is read by reflection, polled for up to 5 s.
				Assert.True(Ui.WaitFor(delegate { return typeof(MainForm).GetField("activeData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form) == output; }, 5000),
					"the new output is not the active data");

				Log[] before = new Log[] { (Log)Logs(first)[0], (Log)Logs(second)[0] };
				ClickContextMenu(tree, "Run Project");
				Assert.True(Ui.WaitFor(delegate
				{
					// All three run, and each log of the flow's items is a new object, not an
					// added one.
					return Logs(outside).Count == 1 && Logs(first).Count == 1 && Logs(first)[0] != before[0] && Logs(second).Count == 1 && Logs(second)[0] != before[1]
						&& !second.IsRunning && !outside.IsRunning;
				}, 20000), "running the project did not run all three or did not replace the logs");
				Close(form);
			});
		}

		[Fact]
		public void StopEndsTheRunningJobAndWithSeveralJobsTheUserPicksWhichToStop()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				form.CurrentOptions.ReplaceResults = ReplaceMode.ReplaceAll;
				// The two-second sleep keeps the job in Running long enough for Stop; "after" must
				// then never be printed.
				CodeTask slow = NewCode(form, "data _null_; x = sleep(2); run;\n%put after;\n");
				ClickMenu(form, "Code", "Run on Local");
				WaitForState(form, slow, "Running");
				// With one job, Stop must act without a dialog, since a StopJobForm here would be
				// cancelled by the guard and fail Close.
				ClickMenu(form, "Code", "Stop");
				string log = WaitForLogs(slow, 1).Text;
				Assert.Contains("cancelled", log);
				Assert.DoesNotContain("after\n", log);
				WaitForState(form, slow, "Cancelled");

				CodeTask other = NewCode(form, "%put other;");
				// Running slow again occupies the server, so other waits as Queued.
				Select(form, slow);
				ClickMenu(form, "Code", "Run on Local");
				Select(form, other);
				ClickMenu(form, "Code", "Run on Local");
				WaitForState(form, other, "Queued");
				// With several jobs, Stop asks which to stop; Stop All is chosen.
				using (Answering(delegate (Form f) { return f is StopJobForm; }, delegate (Form f) { ButtonOf(f, "Stop All").PerformClick(); }))
					ClickMenu(form, "Code", "Stop");
				WaitForState(form, other, "Cancelled");
				WaitForState(form, slow, "Cancelled");
				Assert.Contains("cancelled", WaitForLogs(slow, 1).Text);
				// The queued job never started, so it leaves no log.
				Assert.Empty(Logs(other));
				Close(form);
			});
		}

		[Fact]
		public void SelectServerSendsTheCodeToTheChosenServerAndAServerThatIsGoneIsReportedBeforeAnyJob()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				CodeTask code = NewCode(form, "data work.t; x = 1; run;");
				using (Answering(delegate (Form f) { return f is SelectServerDlg; }, delegate (Form f)
				{
					ListBox servers = MainWindowTests.Find<ListBox>(f);
					// The dialog lists the servers in servers.xml order.
					Assert.Equal(new object[] { "Local", "Second" }, new ArrayList(servers.Items).ToArray());
					servers.SelectedItem = "Second";
					ButtonOf(f, "OK").PerformClick();
				}))
					ClickMenu(form, "Code", "Select Server...");
				// The choice is stored on the item, which renames the Code menu's command to Run
				// on Second.
				Assert.Equal("Second", code.Server);
				ClickMenu(form, "Code", "Run on Second");
				Assert.Equal("Second", StatusRow(form, code).SubItems[1].Text);
				WaitForLogs(code, 1);
				// The table is written only under Second's WORK folder.
				Assert.True(File.Exists(Path.Combine(root, "Servers/Second/WORK/t.gds")));
				Assert.False(File.Exists(Path.Combine(root, "Servers/Local/WORK/t.gds")));

				// Second is removed from the settings while the window stays open.
				Servers("<server name='Local' root='Servers/Local' local='true'/>");
				int jobs = MainWindowTests.Find<TaskStatusView>(form).Items.Count;
				string[] shown = new string[1];
				using (Answering(IsMessageBox, delegate (Form f) { shown[0] = AllText(f); f.DialogResult = DialogResult.OK; }))
				{
					Select(form, code);
					ClickMenu(form, "Code", "Run on Second");
				}
				Assert.Contains("The connection to the server Second failed.", shown[0]);
				// The failure must be reported before any job is queued: the row count is
				// unchanged.
				Assert.Equal(jobs, MainWindowTests.Find<TaskStatusView>(form).Items.Count);
				Close(form);
			});
		}

		[Fact]
		public void AJobWhoseServerGoesAwayIsReportedAsAnErrorAndTheNextAsAServerReset()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				// The first job writes a.gds and then sleeps, leaving time to remove the server
				// while it runs; second is queued behind it.
				CodeTask first = NewCode(form, "data work.a; x = 1; run;\ndata _null_; x = sleep(2); run;\n%put after;\n");
				CodeTask second = NewCode(form, "%put second;");
				ArrayList reports = new ArrayList();
				// Both message boxes and error dialogs are recorded and answered OK; two reports
				// are expected, one per job.
				using (Answering(delegate (Form f) { return IsMessageBox(f) || f is UtilErrorDialog; }, delegate (Form f)
				{
					reports.Add(AllText(f));
					f.DialogResult = DialogResult.OK;
				}))
				{
					ClickContextMenu(MainWindowTests.Find<ProjectTreeView>(form), "Run Project");
					Assert.True(Ui.WaitFor(delegate { return File.Exists(Path.Combine(root, "Servers/Local/WORK/a.gds")); }, 20000), "the first job never ran");
					// Deleting the server's root folder makes the server unreachable mid-run.
					Directory.Delete(Path.Combine(root, "Servers/Local"), true);
					WaitForLogs(second, 1);
					Assert.True(Ui.WaitFor(delegate { return reports.Count == 2; }, 10000), reports.Count + " reports");
				}
				WaitForState(form, first, "Failed");
				WaitForState(form, second, "Failed");
				Assert.Contains("The task " + first.Label + " ended with errors.", String.Join("|", reports.ToArray(typeof(string)) as string[]));
				Assert.Contains("The connection to the server Local was reset.", String.Join("|", reports.ToArray(typeof(string)) as string[]));
				Assert.Contains("cannot be reached", WaitForLogs(first, 1).Text);
				// When second has no log the empty string fails the check, rather than the cast
				// throwing.
				Assert.Contains("cannot be reached", Logs(second).Count == 1 ? ((Log)Logs(second)[0]).Text : "");
				Close(form);
			});
		}
	}
}
