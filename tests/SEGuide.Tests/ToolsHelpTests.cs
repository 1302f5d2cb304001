/*
 * Exercises the main window's Tools, Help and Macros commands and the code editor: options, the
 * document builder, the style manager, project scheduling, help topics and web pages, the welcome
 * window's tutorial choice, macros, abbreviations and the F8 and F3 run keys. Most tests work
 * inside one Ui.Run block: they open the window with a new project, click commands through
 * ClickBarItem by the private field that holds each one, and close with CloseMainWindow. Tests
 * that need real keystrokes call Ui.Press between separate Ui.Run blocks and share the form and
 * editor through locals. State outside the window, such as the options file, scheduler jobs,
 * temporary HTML and project files and PATH, is saved or created before a try and restored or
 * deleted in its finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.Controls.StyleEditor;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.Utilities.TaskScheduler;
using Syncfusion.Windows.Forms.Tools;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class ToolsHelpTests
	{
		/// <summary>
		/// Invokes a non-public instance method whose parameter types are the exact runtime types
		/// of the arguments, so an argument of a derived type needs an overload declared for that
		/// type; a null argument throws in the type lookup.
		/// </summary>
		static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
		}

		// A keystroke as the editor gets it: KeyDown (Enter), then KeyPress, then the
		// character goes in unless a handler took the key.
		static void Type(RichTextBox editor, string text)
		{
			// Only a carriage return gets a KeyDown, as Enter; every other character goes straight
			// to KeyPress. A character is inserted at the selection only if no handler marked it
			// Handled, and \r goes in as \n, so typing "data a;\r" leaves "data a;\n".
			foreach (char ch in text)
			{
				KeyEventArgs down = new KeyEventArgs(ch == '\r' ? Keys.Enter : Keys.None);
				if (down.KeyData != Keys.None)
					Call(editor, "OnKeyDown", down);
				// A KeyDown handler that sets SuppressKeyPress ends this character here, with no
				// KeyPress and no insert.
				if (down.SuppressKeyPress)
					continue;
				KeyPressEventArgs press = new KeyPressEventArgs(ch);
				Call(editor, "OnKeyPress", press);
				if (!press.Handled)
					editor.SelectedText = ch == '\r' ? "\n" : ch.ToString();
			}
		}

		// The message the system sends a window for F1 (WM_HELP).
		static void SendHelp(Control c)
		{
			// WndProc takes the Message by ref, so the method is looked up with the by-ref type;
			// the reflection call passes a boxed copy, and any change the handler makes to it is
			// not read back.
			Message m = Message.Create(c.Handle, 0x53, IntPtr.Zero, IntPtr.Zero);
			c.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Message).MakeByRefType() }, null).Invoke(c, new object[] { m });
		}

		static void OpenFromTree(MainForm form, Element element)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			tree.ActiveElement = element;
			// Opens the element through the tree's own Enter-key handling on its active node.
			Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Enter));
		}

		static List<T> Items<T>(MainForm form)
		{
			// Elements of type T in the project, in the order GetElementList returns them.
			return form.project.GetElementList().OfType<T>().ToList();
		}

		static Form HelpViewer()
		{
			// The help viewer is found by its caption, Help, among the visible open forms; null
			// when none is shown.
			return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Help" && f.Visible);
		}

		// What the help stand-in shows, and the viewer closed.
		static string HelpShown()
		{
			Form viewer = HelpViewer();
			Assert.NotNull(viewer);
			// Reads the viewer's text box, then closes the viewer so that the next check can only
			// find a newly opened one.
			string text = MainWindowTests.Find<TextBox>(viewer).Text;
			viewer.Close();
			return text;
		}

		// F1 pressed in the pane that View > pane puts the focus in: the help shown.
		static string F1(MainForm form, string pane)
		{
			// The menu click runs inside Ui.Run, while Ui.Press is called outside it and polls its
			// condition until the viewer appears; the text is then read back in a new Ui.Run.
			Ui.Run(delegate { ClickMenu(form, "View", pane); });
			Assert.True(Ui.Press(form, "F1", delegate { return HelpViewer() != null; }), "no help");
			string text = null;
			Ui.Run(delegate { text = HelpShown(); });
			return text;
		}

		[Fact]
		public void OptionsAreAppliedAtOnceAndKeptForTheNextStart()
		{
			// The options file is kept as text, or null when it is absent, so the finally can put
			// back or remove exactly what was there.
			string saved = File.Exists(EGOptions.OptionsFile) ? File.ReadAllText(EGOptions.OptionsFile) : null;
			try
			{
				Ui.Run(delegate
				{
					EGOptions options = new EGOptions();
					options.Load();
					// Tabbed documents are on at start, so the window shows a TabHost until the
					// options dialog turns them off.
					options.TabbedDocuments = true;
					MainForm form = OpenWithNewProject(options);
					Assert.NotNull(MainWindowTests.Find<TabHost>(form));
					Ui.OnNextDialog(delegate (Form f) { return f is OptionsForm; }, delegate (Form f)
					{
						Field<ComboBox>(f, "replaceResults").SelectedItem = ReplaceMode.ReplaceNone;
						Field<ComboBox>(f, "htmlViewer").SelectedItem = ViewerType.PreferredViewer;
						Field<TextBox>(f, "htmlViewerPath").Text = "/usr/bin/firefox";
						Field<CheckBox>(f, "tabbedDocuments").Checked = false;
						ClickButton(f, "OK");
					});
					ClickBarItem(form, "mnuToolsOptions");
					// The change is applied at once: after OK the TabHost is gone, without a
					// restart.
					Assert.Null(MainWindowTests.Find<TabHost>(form));
					CloseMainWindow(form);

					// A fresh EGOptions loaded from disk proves the choices were saved, not only
					// applied in memory.
					options = new EGOptions();
					options.Load();
					Assert.Equal(ReplaceMode.ReplaceNone, options.ReplaceResults);
					Assert.Equal(ViewerType.PreferredViewer, options.HtmlViewer);
					Assert.Equal("/usr/bin/firefox", options.HtmlPreferredViewerPath);
					form = OpenWithNewProject(options);
					Assert.Null(MainWindowTests.Find<TabHost>(form));
					object[] shown = null;
					Ui.OnNextDialog(delegate (Form f) { return f is OptionsForm; }, delegate (Form f)
					{
						// The reopened dialog must show the saved values; Cancel leaves them as
						// they are.
						shown = new object[] { Field<ComboBox>(f, "replaceResults").SelectedItem, Field<ComboBox>(f, "htmlViewer").SelectedItem, Field<CheckBox>(f, "tabbedDocuments").Checked };
						ClickButton(f, "Cancel");
					});
					ClickBarItem(form, "mnuToolsOptions");
					Assert.Equal(new object[] { ReplaceMode.ReplaceNone, ViewerType.PreferredViewer, false }, shown);
					CloseMainWindow(form);
				});
			}
			finally
			{
				if (saved == null)
					File.Delete(EGOptions.OptionsFile);
				else
					File.WriteAllText(EGOptions.OptionsFile, saved);
			}
		}

		// Checks the items with these labels in the Document Builder and answers OK or Cancel.
		static void AnswerDocBuilder(string[] labels, string button)
		{
			Ui.OnNextDialog(delegate (Form f) { return f is DocBuilderDialog; }, delegate (Form f)
			{
				CheckedListBox list = MainWindowTests.Find<CheckedListBox>(f);
				// Every entry is set, checked when its text is among the labels and unchecked
				// otherwise, so an empty array unchecks them all.
				for (int i = 0; i < list.Items.Count; i++)
					list.SetItemChecked(i, labels.Contains(list.Items[i].ToString()));
				ClickButton(f, button);
			});
		}

		[Fact]
		public void DocumentBuilderMakesADocumentOfTwoItemsAndCancelLeavesItAsItWas()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				ClickBarItem(form, "mnuNewNote");
				ClickBarItem(form, "mnuNewCode");
				Element note = Items<Note>(form)[0], code = Items<CodeTask>(form)[0];

				// Entries are matched by ParentedLabel; checking the note and the code gives a
				// document that keeps their IDs, the note first, with the default name Document 1.
				AnswerDocBuilder(new string[] { note.ParentedLabel, code.ParentedLabel }, "OK");
				ClickBarItem(form, "mnuToolsDocBuilder");
				DocBuilderElement doc = Items<DocBuilderElement>(form).Single();
				Assert.Equal("Document 1", doc.Label);
				Assert.Equal(new object[] { note.ID, code.ID }, doc.Items.ToArray());
				Assert.Contains(code.ParentedLabel, doc.GetText());

				// Editing: Cancel restores the document, OK keeps the change.
				AnswerDocBuilder(new string[] { code.ParentedLabel }, "Cancel");
				OpenFromTree(form, doc);
				Assert.Equal(new object[] { note.ID, code.ID }, doc.Items.ToArray());
				AnswerDocBuilder(new string[] { code.ParentedLabel }, "OK");
				OpenFromTree(form, doc);
				Assert.Equal(new object[] { code.ID }, doc.Items.ToArray());

				// A new document cancelled is dropped without asking.
				AnswerDocBuilder(new string[0], "Cancel");
				ClickBarItem(form, "mnuToolsDocBuilder");
				Assert.Single(Items<DocBuilderElement>(form));
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void StyleManagerSetsTheResultsStyleAndViewStyleRestylesTheHtmlWindow()
		{
			string html = Path.Combine(Path.GetTempPath(), "styles" + Guid.NewGuid().ToString("N") + ".html");
			File.WriteAllText(html, "<html><body><table><tr><th>A</th></tr></table></body></html>");
			try
			{
				Ui.Run(delegate
				{
					MainForm form = OpenWithNewProject();
					List<string> listed = null;
					Ui.OnNextDialog(delegate (Form f) { return f is StyleManager; }, delegate (Form f)
					{
						ListBox list = MainWindowTests.Find<ListBox>(f);
						listed = list.Items.Cast<StyleInfo>().Select(s => s.Name).ToList();
						// Ocean is selected by its position among the listed names, which must be
						// Default, Ocean and Plain.
						list.SelectedIndex = listed.IndexOf("Ocean");
						ClickButton(f, "OK");
					});
					ClickBarItem(form, "mnuToolsStyleManager");
					Assert.Equal(new string[] { "Default", "Ocean", "Plain" }, listed.ToArray());
					// The main form's private options take the chosen style's name, the URL of its
					// .css file and its category.
					EGOptions options = Field<EGOptions>(form, "options");
					Assert.Equal("Ocean", options.HtmlStyleName);
					Assert.EndsWith("Ocean.css", options.HtmlStyleUrl);
					Assert.Equal("standard", options.HtmlStyleCategory);

					// A new document takes the results style.
					StyleInfo docStyle = null;
					Ui.OnNextDialog(delegate (Form f) { return f is DocBuilderDialog; }, delegate (Form f)
					{
						// Read while the builder is still open, because Cancel on a new document
						// drops it.
						docStyle = Items<DocBuilderElement>(form).Single().Style;
						ClickButton(f, "Cancel");
					});
					ClickBarItem(form, "mnuToolsDocBuilder");
					Assert.Equal(options.HtmlStyleUrl, docStyle.URL);

					// View > Style on an HTML window.
					Element page = App.Util.AddExistingItem(new OpenName(html), OpenAs.Html);
					OpenFromTree(form, page);
					BrowserView view = Assert.IsType<BrowserView>(form.ActiveMdiChild);
					StylePickerListBox picker = Field<StylePickerListBox>(form, "stylePickerListBox");
					// Waits up to 10 seconds for the picker to list the three styles before
					// choosing index 1, which the assertions after View > Style expect to be
					// Ocean.
					Assert.True(Ui.WaitFor(delegate { return picker.Items.Count == 3; }, 10000));
					picker.SelectedIndex = 1;
					ClickBarItem(form, "mnuViewClientStyle");
					Assert.EndsWith("Ocean.css", view.StyleReference);
					Assert.Equal(System.Drawing.ColorTranslator.FromHtml("#eef4fb"), MainWindowTests.Find<RichTextBox>(view).BackColor);
					CloseMainWindow(form);
				});
			}
			finally
			{
				File.Delete(html);
			}
		}

		// Answers the run-times dialog of the scheduler: adds this time (if any), then OK.
		static void AnswerSchedule(DateTime? time, List<object> shown)
		{
			// The dialog is matched by a caption that starts with "Schedule ". The handler copies
			// the times it already lists into shown before adding a new one, so shown holds the
			// times saved earlier.
			Ui.OnNextDialog(delegate (Form f) { return f.Text.StartsWith("Schedule "); }, delegate (Form f)
			{
				shown.AddRange(MainWindowTests.Find<ListBox>(f).Items.Cast<object>());
				if (time != null)
				{
					MainWindowTests.Find<DateTimePicker>(f).Value = time.Value;
					ClickButton(f, "Add");
				}
				ClickButton(f, "OK");
			});
		}

		[Fact]
		public void ScheduleProjectKeepsItsRunTimesForTheDialogAndWantsASavedProjectAndATime()
		{
			// A unique project file name, deleted in the finally; job stays null until the project
			// is saved, so the finally deletes a scheduler job only once one could exist.
			string file = Path.Combine(Path.GetTempPath(), "sched" + Guid.NewGuid().ToString("N") + ".seprj");
			string job = null;
			try
			{
				Ui.Run(delegate
				{
					MainForm form = OpenWithNewProject();
					// The application name from the main assembly's string resources is the
					// caption of the prompts this test answers.
					string appName = new System.Resources.ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(MainForm).Assembly).GetString("AppName");
					// Not saved yet: the prompt, cancelled, schedules nothing.
					Ui.OnNextDialog(delegate (Form f) { return f.Modal && f.Text == appName && f.Controls.OfType<CheckBox>().Any(); }, delegate (Form f) { ClickButton(f, "Cancel"); });
					ClickBarItem(form, "mnuToolsScheduleProject");
					Assert.Empty(Items<ScheduleElement>(form));

					Assert.True(form.project.SaveAs(file));
					// The job name the project derives for itself; the schedule element must carry
					// it as its label.
					job = form.project.GetDefaultScheduleName(form.project);
					// No run time: the warning, answered Yes, drops the schedule.
					Ui.OnNextDialog(delegate (Form f) { return f.Modal && f.Text == appName; }, delegate (Form f) { f.DialogResult = DialogResult.Yes; });
					AnswerSchedule(null, new List<object>());
					ClickBarItem(form, "mnuToolsScheduleProject");
					Assert.Empty(Items<ScheduleElement>(form));
					Assert.False(Scheduler.JobExists(job));

					// The only run time added; the scheduler must keep exactly this one.
					DateTime at = new DateTime(2031, 5, 4, 3, 2, 0);
					AnswerSchedule(at, new List<object>());
					ClickBarItem(form, "mnuToolsScheduleProject");
					ScheduleElement schedule = Items<ScheduleElement>(form).Single();
					Assert.Equal(job, schedule.Label);
					Assert.Equal(new DateTime[] { at }, Scheduler.GetRunTimes(job));

					List<object> shown = new List<object>();
					// Reopening the schedule from the tree must list the saved time.
					AnswerSchedule(null, shown);
					OpenFromTree(form, schedule);
					Assert.Equal(new object[] { at }, shown.ToArray());
					CloseMainWindow(form);
				});
			}
			finally
			{
				if (job != null)
					Scheduler.DeleteJob(job);
				File.Delete(file);
			}
		}

		[Fact]
		public void HelpTopicsTutorialAboutWebPagesAndF1OnAPane()
		{
			MainForm form = null;
			Ui.Run(delegate
			{
				form = OpenWithNewProject();
				// Each barItem here is identified only by what clicking it shows: the help
				// contents, the tutorial, the About box and the web pages.
				ClickBarItem(form, "barItem22");
				// The help viewer shows the help file and the topic on separate lines joined by
				// \r\n.
				Assert.Equal("Help file: " + OnlineHelp.EGHelpFile + "\r\nContents", HelpShown());
				ClickBarItem(form, "barItem23");
				Assert.Contains("SEGTutorial.chm\r\nTutorial: contents", HelpShown());

				string about = null;
				Ui.OnNextDialog(delegate (Form f) { return f is AboutBox; }, delegate (Form f)
				{
					about = MainWindowTests.Find<Label>(f).Text;
					ClickButton(f, "OK");
				});
				ClickBarItem(form, "barItem24");
				// The About box must show the version of the main assembly.
				Assert.Contains("Version " + typeof(MainForm).Assembly.GetName().Version, about);

				// WM_HELP sent to the main window itself must open topic 1000.
				SendHelp(form);
				Assert.EndsWith("Topic 1000: Topics", HelpShown());

				// The web-page items go to the system's launcher. Mono's shell execute starts a URL as a program
				// found on PATH (its xdg-open branch starts nothing), so a stand-in browser that keeps the address
				// is put there under each address, one folder each, the last first (one address is a folder of another).
				string[] pages = { "http://www.analytics-vendor.example/eguide", "http://www.analytics-vendor.example/ts", "http://www.analytics-vendor.example/service/techsup/faq",
					"http://www.analytics-vendor.example/service/techsup/faq", "http://www.analytics-vendor.example" };
				string launcher = Path.Combine(Path.GetTempPath(), "launcher" + Guid.NewGuid().ToString("N"));
				string opened = Path.Combine(launcher, "opened.txt");
				string path = Environment.GetEnvironmentVariable("PATH");
				string dirs = "";
				for (int i = 0; i < pages.Length; i++)
				{
					// The address becomes a path under its own numbered folder, with :// turned
					// into :/ so that the URL maps onto folders and a file name; the script
					// appends its own $0, that full path, to opened.txt.
					string browser = Path.Combine(launcher, i.ToString()) + "/" + pages[i].Replace("://", ":/");
					Directory.CreateDirectory(Path.GetDirectoryName(browser));
					File.WriteAllText(browser, "#!/bin/sh\necho \"$0\" >> '" + opened + "'\n");
					System.Diagnostics.Process.Start("chmod", "+x '" + browser + "'").WaitForExit();
					// Each folder goes in front of the earlier ones, so dirs ends up as launcher/4
					// first and launcher/0 last, each followed by a colon.
					dirs = Path.Combine(launcher, i.ToString()) + ":" + dirs;
				}
				Environment.SetEnvironmentVariable("PATH", dirs + path);
				try
				{
					string[] items = { "barItem25", "barItem26", "barItem27", "barItem28", "barItem29" };
					for (int i = 0; i < items.Length; i++)
					{
						ClickBarItem(form, items[i]);
						// Each click must add exactly one more line within 10 seconds, so the
						// clicks and addresses are checked one by one.
						Assert.True(Ui.WaitFor(delegate { return File.Exists(opened) && File.ReadAllLines(opened).Length == i + 1; }, 10000), "the browser was not started");
					}
					Assert.Equal(pages, File.ReadAllLines(opened).Select(l => l.Substring(l.IndexOf("http://"))).ToArray());
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", path);
					Directory.Delete(launcher, true);
				}
			});
			// F1 is pressed outside the Ui.Run block above, so the form is kept in a local and
			// closed in a Ui.Run of its own.
			Assert.EndsWith("Topic 1003: LogView", F1(form, "Task List"));
			Assert.EndsWith("Topic 1001: ProjectTreeView", F1(form, "Project Explorer"));
			Ui.Run(delegate { CloseMainWindow(form); });
		}

		[Fact]
		public void WelcomeWindowTutorialOpensAProjectAndTheTutorialAndCanBeTurnedOff()
		{
			Ui.Run(delegate
			{
				// A fresh start: the welcome window shows once a run.
				typeof(MainForm).GetField("bWelcomedAlready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
				// bWelcomedAlready is static and has just been reset to false, so this window
				// shows the welcome window as a first start would.
				MainForm form = MainWindowTests.OpenMainWindow();
				EGOptions options = Field<EGOptions>(form, "options");
				Assert.True(options.ShowTutorialDialog);
				// Answering acts on every visible WelcomeForm until it is disposed, which covers
				// the welcome window opening during the idle pass; the handler ticks the check box
				// and picks Tutorial.
				using (Answering(delegate (Form f) { return f is WelcomeForm; }, delegate (Form f)
				{
					MainWindowTests.Find<CheckBox>(f).Checked = true;
					ClickButton(f, "Tutorial");
				}))
					Idle(form);
				Assert.NotNull(form.project);
				Assert.Contains("Tutorial: contents", HelpShown());
				// The ticked box turned ShowTutorialDialog off in the options object the form
				// holds.
				Assert.False(options.ShowTutorialDialog);
				CloseMainWindow(form);
			});
		}

		static RichTextBox NewCode(MainForm form)
		{
			ClickBarItem(form, "mnuNewCode");
			// The new code item must open in an EnhancedEditorView; its rich text box gets the
			// focus so that typed keys and macros reach it.
			RichTextBox editor = MainWindowTests.Find<RichTextBox>(Assert.IsType<EnhancedEditorView>(form.ActiveMdiChild));
			editor.Focus();
			return editor;
		}

		[Fact]
		public void RecordedMacroReplaysItsKeystrokes()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				RichTextBox editor = NewCode(form);
				ClickBarItem(form, "mnuMacrosRecordNew");
				// Typed while recording; the macro name dialog is registered before Stop, whose
				// click opens it.
				Type(editor, "data a;\r");
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Record Macro"; }, delegate (Form f)
				{
					MainWindowTests.Find<TextBox>(f).Text = "OneLine";
					ClickButton(f, "OK");
				});
				ClickBarItem(form, "mnuMacrosRecordStop");
				ClickBarItem(form, "mnuMacrosRunMacros");
				// Running the macro replays the recorded line once, so the line appears twice.
				Assert.Equal("data a;\ndata a;\n", editor.Text);

				// Macros...: the macro is listed and runs from there.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Macros"; }, delegate (Form f)
				{
					MainWindowTests.Find<ListBox>(f).SelectedItem = "OneLine";
					ClickButton(f, "Run");
				});
				ClickBarItem(form, "mnuMacrosMacros");
				Assert.Equal("data a;\ndata a;\ndata a;\n", editor.Text);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void TabInTheEditorExpandsAnAbbreviation()
		{
			MainForm form = null;
			RichTextBox editor = null;
			Ui.Run(delegate
			{
				form = OpenWithNewProject();
				editor = NewCode(form);
				// Registered before the menu command: the name pp in the first window, its
				// expansion in the second.
				AnswerNameThenText("Add Abbreviation", "pp", "proc print; run;");
				ClickBarItem(form, "mnuCodeAddAbbreviation");
			});
			// Real key presses sent outside Ui.Run; the wait ends once the editor holds more than
			// the two typed letters, and the text must then be the expansion alone.
			Assert.True(Ui.Press(form, "p p Tab", delegate { return editor.TextLength > 2; }), "the keys did not reach the editor");
			Ui.Run(delegate
			{
				Assert.Equal("proc print; run;", editor.Text);
				CloseMainWindow(form);
			});
		}

		// The code's log once the run has come back, if its text has this.
		static bool Logged(CodeTask code, string text)
		{
			// SingleOrDefault throws if the code has more than one log; the log only counts once
			// the run has ended.
			Log log = code.GetChildren().OfType<Log>().SingleOrDefault();
			return !code.IsRunning && log != null && log.Text.Contains(text);
		}

		[Fact]
		public void F8RunsTheCodeAndF3TheSelection()
		{
			MainForm form = null;
			RichTextBox editor = null;
			CodeTask code = null;
			Ui.Run(delegate
			{
				form = OpenWithNewProject();
				editor = NewCode(form);
				// Two lines; F8 runs all of it, so its log contains second.
				editor.Text = "%put first;\n%put second;\n";
				code = (CodeTask)((EnhancedEditorView)form.ActiveMdiChild).Element;
			});
			Assert.True(Ui.Press(form, "F8", delegate { return Logged(code, "second"); }), "no log");

			// Run again, replacing the earlier results.
			Timer yes = null;
			Ui.Run(delegate
			{
				// Selects the first 12 characters, "%put first;" and its line break, so F3 submits
				// only the first line.
				editor.Select(0, 12);
				// Says Yes to every modal window other than the main form until disposed, which
				// covers the prompt about replacing the earlier results.
				yes = Answering(delegate (Form f) { return f.Modal && f != form; }, delegate (Form f) { f.DialogResult = DialogResult.Yes; });
			});
			// The new log must have first and not second, which also shows that the earlier log
			// was replaced.
			Assert.True(Ui.Press(form, "F3", delegate { return Logged(code, "first") && !Logged(code, "second"); }), "no log of the selection");
			Ui.Run(delegate
			{
				yes.Dispose();
				CloseMainWindow(form);
			});
		}
	}
}
