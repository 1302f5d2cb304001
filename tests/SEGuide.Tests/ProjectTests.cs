/*
 * Drives whole project workflows through the main window's menus as a user would: new, save, save
 * as, close, and reopening from the recent list, file dialogs and server binders. It also covers
 * the command line, exit and restart, temporary data, running jobs and old .seg files. Each test
 * arms the answer to every dialog it expects with Ui.OnNextDialog before the menu click that opens
 * it, because a modal dialog blocks that click until it is answered. Helpers read state back as
 * strings, such as Items for a project's code and notes, so a saved and reopened project is
 * compared in one assertion.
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
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class ProjectTests
	{
		/// <summary>
		/// Expected texts are built from the program's own resource strings; appName is the caption
		/// of its message boxes and the title of a window with no project.
		/// </summary>
		static readonly ResourceManager strings = new ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(App).Assembly);
		static readonly string appName = strings.GetString("AppName");

		// The main window once it is up; the welcome window it shows gets this answer.
		static MainForm OpenWindow(string welcomeChoice)
		{
			MainForm form = MainWindowTests.OpenMainWindow();
			// The welcome window opens on the main window's first idle pass, so the Idle call
			// below is what brings it up and gets it answered.
			Ui.OnNextDialog(delegate (Form f) { return f is WelcomeForm; }, delegate (Form f) { ButtonOf(f, welcomeChoice).PerformClick(); });
			try
			{
				Idle(form);
			}
			finally
			{
				// Disarm runs even when Idle throws, so an answer that was not taken does not stay
				// armed for a later dialog.
				Ui.Disarm();
			}
			return form;
		}

		// Opens each level of the menu as a user does (its Popup runs) and clicks the last item.
		static void ClickMenu(MainForm form, params string[] path)
		{
			ToolStripMenuItem item = MenuItem(form, path);
			try
			{
				// Fails with the menu path, e.g. "File > Close Project is disabled", rather than
				// clicking an item that is off.
				Assert.True(item.Enabled, String.Join(" > ", path) + " is disabled");
				item.PerformClick();
			}
			finally
			{
				// Disarm after the click drops any armed answer the click did not use.
				Ui.Disarm();
			}
		}

		// The files File > Recent Projects lists, as its popup builds it.
		static ArrayList RecentProjects(MainForm form)
		{
			ToolStripMenuItem file = MenuItem(form, "File");
			ToolStripMenuItem recent = MenuItem(form, "File", "Recent Projects");
			// The list is built when the submenu opens, so File and then Recent Projects are shown
			// before the items are read, and they are closed in reverse order.
			file.ShowDropDown();
			recent.ShowDropDown();
			ArrayList files = new ArrayList();
			foreach (ToolStripItem item in recent.DropDownItems)
				files.Add(((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)item.Tag).Tag);
			recent.HideDropDown();
			file.HideDropDown();
			return files;
		}

		static ComboBox FileNameBox(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				// Only a plain ComboBox in DropDown style matches, because the file name box can
				// be typed into; the exact type check skips subclasses, and the first match in
				// depth-first order is taken.
				if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
					return (ComboBox)c;
				ComboBox found = FileNameBox(c);
				if (found != null)
					return found;
			}
			return null;
		}

		// Answers the next common file dialog (a Form on Mono) with this file, as a user types it.
		static void AnswerFileDialog(string path, string button)
		{
			// The file dialog form is matched by its type name only; the path goes into its
			// editable name box before the given button is pressed.
			Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "DialogForm"; }, delegate (Form f)
			{
				FileNameBox(f).Text = path;
				ButtonOf(f, button).PerformClick();
			});
		}

		// The "where from" dialog: this computer, or the given choice.
		static void AnswerWhereFrom(params string[] choice)
		{
			Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f)
			{
				// Only the form's direct children are searched; with no choice given, no radio
				// button changes, so the one checked by default is used.
				foreach (Control c in f.Controls)
					if (c is RadioButton && choice.Length > 0 && c.Text == choice[0])
						((RadioButton)c).Checked = true;
				// Setting DialogResult on a modal form closes it with that result, here always OK.
				f.DialogResult = DialogResult.OK;
			});
		}

		// Answers the next server dialog with this server or binder name.
		static void AnswerServerDialog(string name, string button)
		{
			Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.DataAccess.OpenDialogs.SDSDialog; }, delegate (Form f)
			{
				((GARRETRA.EG.DataAccess.OpenDialogs.SDSDialog)f).FileName = name;
				ButtonOf(f, button).PerformClick();
			});
		}

		// Answers the next message box of the program and keeps its text.
		static void AnswerMessage(DialogResult answer, ArrayList texts)
		{
			Ui.OnNextDialog(delegate (Form f) { return f.Text == appName && f.GetType().Name == "MessageBoxForm"; }, delegate (Form f)
			{
				// msgbox_text is a private field of the message box form, read by reflection to
				// keep the exact text shown; the DialogResult set next closes the box with the
				// given answer.
				texts.Add(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
				f.DialogResult = answer;
			});
		}

		/// <summary>
		/// Returns the open view that shows element among the MDI children, or null when none does;
		/// every child is taken to be an ElementView.
		/// </summary>
		static ElementView ViewOf(MainForm form, Element element)
		{
			foreach (Form f in form.MdiChildren)
				if (((ElementView)f).Element == element)
					return (ElementView)f;
			return null;
		}

		static Element NewItem(MainForm form, string kind, string text)
		{
			ClickMenu(form, "File", "New", kind);
			// Right after File > New the new item is the tree's active element and its view is
			// open, so text can be typed into it at once.
			Element element = MainWindowTests.Find<ProjectTreeView>(form).ActiveElement;
			Type(form, element, text);
			return element;
		}

		static void Type(MainForm form, Element element, string text)
		{
			TextBoxBase editor = MainWindowTests.Find<TextBoxBase>(ViewOf(form, element));
			editor.Text = text;
			// Focusing the editor after setting the text makes this item the focused one, which
			// File > Properties then shows.
			editor.Focus();
		}

		static void SaveProjectAs(MainForm form, string path)
		{
			// The where-from question comes before the file dialog, so both answers are armed
			// before the menu click; with no choice given, this computer is kept.
			AnswerWhereFrom();
			AnswerFileDialog(path, "Save");
			ClickMenu(form, "File", "Save Project " + form.project.Label + " As...");
			Assert.True(File.Exists(path), "no project file " + path);
		}

		static MainForm ProjectWithANote(string path, string text)
		{
			MainForm form = OpenWindow("New Project");
			NewItem(form, "Note", text);
			SaveProjectAs(form, path);
			return form;
		}

		static void AssertPanesEmpty(MainForm form)
		{
			// A closed project leaves no project object, empty tree and process panes, and the
			// bare program name as the title.
			Assert.Null(form.project);
			Assert.Empty(MainWindowTests.Find<ProjectTreeView>(form).Nodes);
			Assert.Empty(MainWindowTests.Find<ProcessView>(form).Items);
			Assert.Equal(appName, form.Text);
		}

		// The labels and texts of the project's code and notes.
		static string Items(MainForm form)
		{
			// Each entry is "label=text"; sorting makes the string independent of element order,
			// e.g. "Code=run;|Note=first".
			ArrayList items = new ArrayList();
			foreach (Element e in form.project.GetElementList())
				if (e is CodeTask || e is Note)
					items.Add(e.Label + "=" + e.GetText());
			items.Sort();
			return String.Join("|", (string[])items.ToArray(typeof(string)));
		}

		static void CloseWindow(MainForm form)
		{
			// Any question about saving is answered No, so closing never writes the project.
			AnswerMessage(DialogResult.No, new ArrayList());
			try
			{
				form.Close();
			}
			finally
			{
				Ui.Disarm();
			}
			// Waits up to 10000 ms for the window to be disposed.
			Assert.True(Ui.WaitFor(delegate { return form.IsDisposed; }, 10000), "the main window stays open");
		}

		[Fact]
		public void ANewProjectIsSavedAsClosedAndOpenedAgainFromRecentProjectsAndFromFileOpen()
		{
			string path = Path.Combine(NewFolder(), "p.egp");
			Ui.Run(delegate
			{
				MainForm form = OpenWindow("New Project");
				// File > New > Project replaces the project the welcome window made, and the
				// tree's root node carries the new project as its Tag.
				ProjectCollection first = form.project;
				ClickMenu(form, "File", "New", "Project");
				Assert.NotSame(first, form.project);
				Assert.Same(form.project, MainWindowTests.Find<ProjectTreeView>(form).Nodes[0].Tag);
				NewItem(form, "Code", "data a; x = 1; run;");
				NewItem(form, "Note", "remember the milk");

				SaveProjectAs(form, path);
				Assert.False(form.project.IsDirty);
				// After Save As the project counts as unchanged and the title starts with the
				// program name and the file name.
				Assert.StartsWith(appName + " - p.egp", form.Text);
				string items = Items(form);
				Assert.Equal("Code=data a; x = 1; run;|Note=remember the milk", items);

				ClickMenu(form, "File", "Close Project");
				AssertPanesEmpty(form);

				// The saved project heads the recent list and is offered as "1 p.egp".
				Assert.Equal(path, RecentProjects(form)[0]);
				ClickMenu(form, "File", "Recent Projects", "1 p.egp");
				Assert.Equal(path, form.project.FileName);
				Assert.Equal(items, Items(form));

				ClickMenu(form, "File", "Close Project");
				AnswerFileDialog(path, "Open");
				ClickMenu(form, "File", "Open", "From My Computer...");
				Assert.Equal(path, form.project.FileName);
				Assert.Equal(items, Items(form));
				// Three nodes in all: the project root with the code and the note beneath it.
				Assert.Equal(3, MainWindowTests.Find<ProjectTreeView>(form).GetNodeCount(true));
				CloseWindow(form);
			});
		}

		[Fact]
		public void ClosingAChangedProjectAsksCancelKeepsItNoDropsTheChangeYesSavesIt()
		{
			string path = Path.Combine(NewFolder(), "p.egp");
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(path, "first");
				Note note = (Note)form.project.GetAllElementsOfType(ElementType.Note)[0];
				Type(form, note, "second");
				ArrayList asked = new ArrayList();

				AnswerMessage(DialogResult.Cancel, asked);
				ClickMenu(form, "File", "Close Project");
				// The question names the project by its label "p", the file name without its
				// extension; Cancel keeps the project open with the unsaved text.
				Assert.Equal(new object[] { String.Format(strings.GetString("SaveProjectChanges"), "p") }, asked.ToArray());
				Assert.NotNull(form.project);
				Assert.Equal("second", note.GetText());

				AnswerMessage(DialogResult.No, asked);
				ClickMenu(form, "File", "Close Project");
				Assert.Equal(2, asked.Count);
				AssertPanesEmpty(form);
				// No dropped the change, so reopening shows the note as it was saved, "first".
				ClickMenu(form, "File", "Recent Projects", "1 p.egp");
				Assert.Equal("Note=first", Items(form));

				NewItem(form, "Code", "run;");
				AnswerMessage(DialogResult.Yes, asked);
				// Yes saves before closing, so the new code item is there after reopening.
				ClickMenu(form, "File", "Close Project");
				Assert.Equal(3, asked.Count);
				AssertPanesEmpty(form);
				ClickMenu(form, "File", "Recent Projects", "1 p.egp");
				Assert.Equal("Code=run;|Note=first", Items(form));
				CloseWindow(form);
			});
		}

		[Fact]
		public void SaveProjectWritesTheOpenProjectInPlaceAndANewOneGoesThroughSaveAs()
		{
			string folder = NewFolder();
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(Path.Combine(folder, "p.egp"), "first");
				Note note = (Note)form.project.GetAllElementsOfType(ElementType.Note)[0];
				Type(form, note, "second");
				// A project that has a file is saved in place without any dialog, and the new text
				// reaches the file.
				ClickMenu(form, "File", "Save Project " + form.project.Label);
				Assert.False(form.project.IsDirty);
				Assert.Contains("second", File.ReadAllText(Path.Combine(folder, "p.egp")));

				ClickMenu(form, "File", "New", "Project");
				string path = Path.Combine(folder, "q.egp");
				// A new project has no file yet, so Save asks where and under which name, as Save
				// As does.
				AnswerWhereFrom();
				AnswerFileDialog(path, "Save");
				ClickMenu(form, "File", "Save Project " + form.project.Label);
				Assert.Equal(path, form.project.FileName);
				Assert.True(File.Exists(path));
				CloseWindow(form);
			});
		}

		[Fact]
		public void AProjectGivenOnTheCommandLineOpensOnceTheWindowIsUp()
		{
			// A bare file name, as typed in the folder it is in ("/" starts an option).
			string name = "cmd" + Guid.NewGuid().ToString("N") + ".egp";
			// Both members are private statics of App, reached by reflection.
			FieldInfo toOpen = typeof(App).GetField("m_strProjectToOpen", BindingFlags.NonPublic | BindingFlags.Static);
			MethodInfo process = typeof(App).GetMethod("ProcessCommandLineArgs", BindingFlags.NonPublic | BindingFlags.Static);
			Ui.Run(delegate
			{
				// The project is written at the bare name resolved against the current folder, so
				// the later open by that bare name finds the same file.
				CloseWindow(ProjectWithANote(Path.GetFullPath(name), "from the command line"));
				process.Invoke(null, new object[] { new string[] { name } });
				try
				{
					// Cancel on the welcome window still opens the project from the command line,
					// and its FileName stays the bare name as given.
					MainForm form = OpenWindow("Cancel");
					Assert.Equal(name, form.project.FileName);
					Assert.Equal("Note=from the command line", Items(form));
					CloseWindow(form);
				}
				finally
				{
					// Clearing the static field keeps later windows in this process from opening
					// the project again; the file is deleted either way.
					toOpen.SetValue(null, "");
					File.Delete(name);
				}
			});
		}

		[Fact]
		public void ExitWritesRecentListSettingsAndTaskInfoAndTheNextStartReadsThemBack()
		{
			string path = Path.Combine(NewFolder(), "p.egp");
			string[] files = new string[] { "mru.xml", "settings.xml", "taskinfo.xml" };
			Hashtable kept = new Hashtable();
			// Existing files are kept in memory and removed, so the checks see only files this
			// exit writes; the finally block puts them back.
			foreach (string name in files)
			{
				string file = EGEnvironment.ApplicationDataFolder + @"\" + name;
				if (File.Exists(file))
					kept[file] = File.ReadAllBytes(file);
				File.Delete(file);
			}
			// ApplicationExit is read through the private static field of Application that holds
			// its handlers.
			FieldInfo exitField = typeof(Application).GetField("ApplicationExit", BindingFlags.NonPublic | BindingFlags.Static);
			try
			{
				Ui.Run(delegate
				{
					MainForm form = ProjectWithANote(path, "kept");
					form.WindowState = FormWindowState.Normal;
					form.SetBounds(40, 30, 900, 700);
					// A TaskInfo entry set now must survive the exit and the restart.
					ProjectCollection.TaskInfo["{0A0F7E0D-0000-4000-8000-00000000C0DE}"] = "last settings";
					ClickMenu(form, "File", "Exit");
					Assert.True(Ui.WaitFor(delegate { return form.IsDisposed; }, 10000), "the main window stays open");
					// The end of Application.Run raises ApplicationExit; this window's handler is the one to run.
					foreach (Delegate handler in ((EventHandler)exitField.GetValue(null)).GetInvocationList())
						if (handler.Target == form)
							handler.DynamicInvoke(null, EventArgs.Empty);
					// All three files were deleted at the start, so their presence shows the exit
					// handler wrote them.
					foreach (string name in files)
						Assert.True(File.Exists(EGEnvironment.ApplicationDataFolder + @"\" + name), name);
					// The next start is a new process: nothing kept in memory, the welcome window not yet shown.
					ProjectCollection.TaskInfo = null;

					// The window comes back where and as large as it was left.
					form = MainWindowTests.OpenMainWindow();
					// The new window takes the state and bounds the exit wrote: Normal, at 40,30,
					// 900 by 700.
					Assert.Equal(FormWindowState.Normal, form.WindowState);
					Assert.Equal(new System.Drawing.Rectangle(40, 30, 900, 700), form.Bounds);
					ArrayList listed = new ArrayList();
					// The where-from and file dialogs that Open Project... leads to are armed
					// inside the welcome handler, before the button is pressed.
					Ui.OnNextDialog(delegate (Form f) { return f is WelcomeForm; }, delegate (Form f)
					{
						foreach (object o in MainWindowTests.Find<ListBox>(f).Items)
							listed.Add(o);
						AnswerWhereFrom();
						AnswerFileDialog(path, "Open");
						ButtonOf(f, "Open Project...").PerformClick();
					});
					Idle(form);
					Ui.Disarm();
					// The recent list was emptied at the start, so it holds just this project.
					Assert.Equal(new object[] { path }, listed.ToArray());
					Assert.Equal(path, form.project.FileName);
					Assert.Equal("Note=kept", Items(form));
					Assert.Equal("last settings", ProjectCollection.TaskInfo["{0A0F7E0D-0000-4000-8000-00000000C0DE}"]);
					CloseWindow(form);
				});
			}
			finally
			{
				// Files the test wrote are removed, and the ones kept at the start are written
				// back.
				foreach (string name in files)
				{
					string file = EGEnvironment.ApplicationDataFolder + @"\" + name;
					File.Delete(file);
					if (kept.ContainsKey(file))
						File.WriteAllBytes(file, (byte[])kept[file]);
				}
			}
		}

		[Fact]
		public void OpeningAFileThatIsNoProjectOrIsGoneSaysSoAndAGoneOneLeavesTheRecentList()
		{
			string folder = NewFolder();
			string path = Path.Combine(folder, "gone.egp");
			string bad = Path.Combine(folder, "bad.egp");
			File.WriteAllText(bad, "this is not a project");
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(path, "soon gone");
				ClickMenu(form, "File", "Close Project");
				// The deleted project still stands in the recent list at this point.
				File.Delete(path);
				ArrayList said = new ArrayList();

				AnswerMessage(DialogResult.OK, said);
				// Opening the missing file gives one message naming its path and drops it from the
				// recent list.
				ClickMenu(form, "File", "Recent Projects", "1 gone.egp");
				Assert.Single(said);
				Assert.Contains(path, (string)said[0]);
				Assert.False(RecentProjects(form).Contains(path), "the recent list keeps " + path);

				AnswerFileDialog(bad, "Open");
				AnswerMessage(DialogResult.OK, said);
				ClickMenu(form, "File", "Open", "From My Computer...");
				// The invalid file gives the InvalidProjectFile message with its path, and the
				// project then open has no items.
				Assert.Equal(String.Format(strings.GetString("InvalidProjectFile"), bad), said[1]);
				Assert.Empty(form.project.GetElementList());
				CloseWindow(form);
			});
		}

		static void AnswerTempData(string button, ArrayList asked)
		{
			Ui.OnNextDialog(delegate (Form f) { return f is TempDataQueryForm; }, delegate (Form f)
			{
				// TextMessage holds the question about temporary data, and the given button
				// decides what happens to that data.
				asked.Add(((TempDataQueryForm)f).TextMessage);
				ButtonOf(f, button).PerformClick();
			});
		}

		// Runs the code item as the user does and waits for its log.
		static void Run(MainForm form, CodeTask code)
		{
			ClickMenu(form, "Code", "Run on Local");
			// The run counts as done once the item is no longer running and has at least one
			// child, its log; the wait lasts at most 20000 ms.
			Assert.True(Ui.WaitFor(delegate { return !code.IsRunning && code.GetChildren().Count > 0; }, 20000), "the run gives no log");
		}

		static OutputData OutputOf(MainForm form)
		{
			ArrayList outputs = form.project.GetAllElementsOfType(ElementType.OutputData);
			// Returns the project's first output data item, or null when there is none.
			return outputs.Count == 0 ? null : (OutputData)outputs[0];
		}

		[Fact]
		public void SavingAProjectWithTemporaryDataAsksFirstCancelStopsTheSaveDiscardDropsTheData()
		{
			string path = Path.Combine(NewFolder(), "p.egp");
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(path, "n");
				CodeTask code = (CodeTask)NewItem(form, "Code", "data a; x = 1; run;");
				Run(form, code);
				// Code run locally leaves its output as temporary data, which makes the save ask
				// about it.
				Assert.True(OutputOf(form).DataSet.IsTemporary);
				ArrayList asked = new ArrayList();
				ArrayList said = new ArrayList();

				// Cancel on the temporary data question stops the save with a message and leaves
				// the project changed and the file as last saved.
				AnswerTempData("Cancel", asked);
				AnswerMessage(DialogResult.OK, said);
				ClickMenu(form, "File", "Save Project p");
				Assert.Single(asked);
				Assert.Equal(new object[] { strings.GetString("UserCancelledSave") }, said.ToArray());
				Assert.True(form.project.IsDirty);
				Assert.DoesNotContain("WORK", File.ReadAllText(path));

				// Discard removes the output item and lets the save go on, so the file gets the
				// code.
				AnswerTempData("Discard", asked);
				ClickMenu(form, "File", "Save Project p");
				Assert.Equal(2, asked.Count);
				Assert.Null(OutputOf(form));
				Assert.False(form.project.IsDirty);
				Assert.Contains("data a;", File.ReadAllText(path));
				CloseWindow(form);
			});
		}

		[Fact]
		public void TemporaryDataSavedBeforeTheProjectIsKeptInAFileTheProjectPointsTo()
		{
			string folder = NewFolder();
			string path = Path.Combine(folder, "p.egp");
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(path, "n");
				Run(form, (CodeTask)NewItem(form, "Code", "data a; x = 1; run;"));
				string data = Path.Combine(folder, "a.gds");
				// Save... saves the data first through the where-from and file dialogs; the output
				// then points at a.gds, is no longer temporary, and keeps that path after
				// reopening.
				AnswerTempData("Save...", new ArrayList());
				AnswerWhereFrom();
				AnswerFileDialog(data, "Save");
				ClickMenu(form, "File", "Save Project p");
				Assert.True(File.Exists(data));
				Assert.False(OutputOf(form).DataSet.IsTemporary);
				Assert.Equal(data, OutputOf(form).DataSet.Path);
				Assert.False(form.project.IsDirty);

				ClickMenu(form, "File", "Close Project");
				ClickMenu(form, "File", "Recent Projects", "1 p.egp");
				Assert.Equal(data, OutputOf(form).DataSet.Path);
				CloseWindow(form);
			});
		}

		[Fact]
		public void ClosingWhileAJobRunsOffersToStopItAndKeepsTheProjectUntilItIsStopped()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow("New Project");
				NewItem(form, "Code", "data a; x = 1; run;");
				JobManager jobs = ProjectCollection.JobManager;
				// Holding the job queue keeps the job from being taken off it, as a long run would.
				object queue = typeof(JobManager).GetField("jobs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jobs);
				// Monitor.Enter must be matched by Exit on this same thread, done in the finally
				// block even when an assertion fails.
				System.Threading.Monitor.Enter(queue);
				try
				{
					ClickMenu(form, "Code", "Run on Local");
					Assert.Equal(1, jobs.ActiveJobCount);
					ArrayList said = new ArrayList();
					// Close on the stop-job dialog keeps the job running, and the message that
					// follows says the project can't be closed while jobs run.
					Ui.OnNextDialog(delegate (Form f) { return f is StopJobForm; }, delegate (Form f) { ButtonOf(f, "Close").PerformClick(); });
					AnswerMessage(DialogResult.OK, said);
					ClickMenu(form, "File", "Close Project");
					Assert.Equal(new object[] { strings.GetString("CantCloseProjectWhenJobsAreRunning") }, said.ToArray());
					Assert.NotNull(form.project);

					// Stop All ends the job; the next message box gets No, and the project then
					// closes.
					Ui.OnNextDialog(delegate (Form f) { return f is StopJobForm; }, delegate (Form f) { ButtonOf(f, "Stop All").PerformClick(); });
					AnswerMessage(DialogResult.No, said);
					ClickMenu(form, "File", "Close Project");
					Assert.Equal(0, jobs.ActiveJobCount);
					AssertPanesEmpty(form);
				}
				finally
				{
					System.Threading.Monitor.Exit(queue);
				}
				CloseWindow(form);
			});
		}

		[Fact]
		public void AnOldSegProjectIsConvertedToAnEgpInMyDocumentsAndOpened()
		{
			string name = "old" + Guid.NewGuid().ToString("N");
			string seg = Path.Combine(NewFolder(), name + ".seg");
			// One header line, then one tab-separated line per item with kind, label and text; the
			// "\\n" in the literal is a backslash and n in the file, which becomes a line break in
			// the code text, as the Items check shows.
			File.WriteAllText(seg, "SEG 1\nCode\tFirst code\tdata a;\\nrun;\nNote\tA note\thello\n");
			// The converted project goes to My Documents under the same name with .egp, and the
			// finally block deletes it.
			string egp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name + ".egp");
			Ui.Run(delegate
			{
				MainForm form = OpenWindow("New Project");
				ArrayList said = new ArrayList();
				// The migration report is matched as a program window holding a check box; its
				// label carries the MigrationSucceeded message with both paths.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == appName && MainWindowTests.Find<CheckBox>(f) != null; }, delegate (Form f)
				{
					said.Add(MainWindowTests.Find<Label>(f).Text);
					ButtonOf(f, "OK").PerformClick();
				});
				AnswerFileDialog(seg, "Open");
				try
				{
					ClickMenu(form, "File", "Open", "From My Computer...");
					Assert.Equal(new object[] { String.Format(strings.GetString("MigrationSucceeded"), seg, egp) }, said.ToArray());
					Assert.Equal(egp, form.project.FileName);
					Assert.Equal("A note=hello|First code=data a;\nrun;", Items(form));
					CloseWindow(form);
				}
				finally
				{
					File.Delete(egp);
				}
			});
		}

		[Fact]
		public void PropertiesShowTheFocusedItemAndFromTheTreeTheProjectWithItsFile()
		{
			string path = Path.Combine(NewFolder(), "p.egp");
			Ui.Run(delegate
			{
				MainForm form = ProjectWithANote(path, "n");
				ArrayList shown = new ArrayList();
				// Keeps the dialog's caption and each row of its first list as "name=value", then
				// cancels.
				Action<Form> look = delegate (Form f)
				{
					shown.Add(f.Text);
					foreach (ListViewItem item in MainWindowTests.Find<ListView>(f).Items)
						shown.Add(item.Text + "=" + item.SubItems[1].Text);
					ButtonOf(f, "Cancel").PerformClick();
				};
				// Typing into the note's editor focuses it, so File > Properties opens on the
				// note.
				Type(form, form.project.GetAllElementsOfType(ElementType.Note)[0] as Element, "n");
				Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.ProjectElements.Forms.ElementPropForm; }, look);
				ClickMenu(form, "File", "Properties");
				Assert.Equal("Properties - Note", shown[0]);

				shown.Clear();
				ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
				// With the root node selected, Properties in the tree's context menu opens the
				// project's dialog, which lists its file and its one item.
				tree.SelectedNode = tree.Nodes[0];
				Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.ProjectElements.Forms.ProjectPropForm; }, look);
				// The context menu item's caption carries its access key, hence "P&roperties".
				foreach (MenuItem item in tree.ContextMenu.MenuItems)
					if (item.Text == "P&roperties")
						item.PerformClick();
				Ui.Disarm();
				Assert.Equal("Properties - p", shown[0]);
				Assert.Contains("File=" + path, (string[])shown.ToArray(typeof(string)));
				Assert.Contains("Items=1", (string[])shown.ToArray(typeof(string)));
				CloseWindow(form);
			});
		}

		[Fact]
		public void AProjectSavedToABinderOpensFromThereAndFromRecentProjects()
		{
			// Each run uses a binder name of its own; OpenName maps it to the local file the
			// binder keeps, which is checked and then deleted.
			string name = "binder://Local/b" + Guid.NewGuid().ToString("N") + ".egp";
			string file = new GARRETRA.EG.SDS.Model.OpenName(name).FileName;
			Ui.Run(delegate
			{
				MainForm form = OpenWindow("New Project");
				NewItem(form, "Note", "on the binder");
				// Choosing servers and binders makes Save As go through the server dialog instead
				// of the file dialog.
				AnswerWhereFrom("GARRETRA Servers and Binders");
				AnswerServerDialog(name, "Save");
				try
				{
					ClickMenu(form, "File", "Save Project " + form.project.Label + " As...");
					Assert.True(File.Exists(file), "nothing written to " + file);
					// The recent list holds the binder name, not the local file path.
					Assert.Equal(name, RecentProjects(form)[0]);
					ClickMenu(form, "File", "Close Project");

					AnswerServerDialog(name, "Open");
					ClickMenu(form, "File", "Open", "From GARRETRA Server/Binder...");
					Assert.Equal("Note=on the binder", Items(form));
					ClickMenu(form, "File", "Close Project");
					// Here the binder project is expected as the second recent entry, listed under
					// the local file's name.
					ClickMenu(form, "File", "Recent Projects", "2 " + Path.GetFileName(file));
					Assert.Equal("Note=on the binder", Items(form));
					CloseWindow(form);
				}
				finally
				{
					File.Delete(file);
				}
			});
		}
	}
}
