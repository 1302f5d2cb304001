/*
 * UI tests that save, export, mail, publish and print items from the File menu and the project
 * tree, checking the files each command writes. Each test passes its steps to Run, which opens the
 * main window with a guard timer. After the steps, Run marks the project modified, answers the
 * save prompt No and checks that the window closed and that no stray dialog appeared. Before each
 * click, a test registers Ui.OnNextDialog handlers for the dialogs it will meet. SaveTo and
 * AnswerFileDialog fill in the file dialogs, and AnswerMessage keeps a message box's text. Output
 * goes to a per-test temporary folder, and Channels writes a servers.xml with publishing channels
 * into it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.Controls.PubSub;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using Interop.GARRETRAMetadata;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	// Saving, exporting, sending, publishing and printing items, run from the File menu and the
	// project tree as a user runs them.
	public class SaveExportTests : IDisposable
	{
		/// <summary>
		/// Caption of the save prompt shown when the window closes, answered in Run.
		/// </summary>
		static readonly string appName = new System.Resources.ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(App).Assembly).GetString("AppName");
		const string ThreeLines = "%put one;\n%put two;\n%put three;\n";
		/// <summary>
		/// A fresh folder for each test instance, holding the data file, the written files and any
		/// servers.xml.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "segsave-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Created in OpenWindow and disposed at the end of Run.
		/// </summary>
		Timer guard;
		// Dialogs nobody expected; they are closed so that a failing step cannot hang the run.
		readonly ArrayList unexpected = new ArrayList();

		public SaveExportTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// SettingsPath is set only by Channels; clearing it keeps later tests from reading
			// this folder's settings.
			MetadataServer.SettingsPath = null;
			// A folder that is still in use does not fail the test; the IOException is ignored.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		// The project tree's context menu command on this item.
		static void TreeCommand(MainForm form, Element element, string command)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			// The item is made active directly rather than by selecting its node; every top-level
			// item whose text, without ampersands, matches is clicked.
			tree.ActiveElement = element;
			foreach (MenuItem m in tree.ContextMenu.MenuItems)
				if (m.Text.Replace("&", "") == command)
					m.PerformClick();
		}

		/// <summary>
		/// Depth-first, each control before its children; the parent itself is not in the list.
		/// </summary>
		static ArrayList AllControls(Control parent)
		{
			ArrayList list = new ArrayList();
			foreach (Control c in parent.Controls)
			{
				list.Add(c);
				list.AddRange(AllControls(c));
			}
			return list;
		}

		// Answers the location prompt with My Computer, then the file dialog with this file name
		// (and file type, if given).
		void SaveTo(string path, params string[] type)
		{
			// The location prompt comes before the file dialog and is answered OK.
			Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f) { f.DialogResult = DialogResult.OK; });
			AnswerFileDialog("Save", path, type);
		}

		void AnswerFileDialog(string button, string path, params string[] type)
		{
			// The file dialog is matched by type name. The exact ComboBox type in DropDown style
			// is the editable name box and gets the path. Any other combo offering the requested
			// type has it selected.
			Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "DialogForm"; }, delegate (Form f)
			{
				foreach (Control c in AllControls(f))
					if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
						c.Text = path;
					else if (c is ComboBox && type.Length > 0 && ((ComboBox)c).Items.Contains(type[0]))
						((ComboBox)c).SelectedItem = type[0];
				ButtonOf(f, button).PerformClick();
			});
		}

		// A message box: its text is kept, and it is answered OK.
		void AnswerMessage(string caption, ArrayList texts)
		{
			AnswerMessage(caption, texts, DialogResult.OK);
		}

		void AnswerMessage(string caption, ArrayList texts, DialogResult result)
		{
			// Matched by type name and caption; the message is read from the private field
			// msgbox_text.
			Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "MessageBoxForm" && f.Text == caption; }, delegate (Form f)
			{
				texts.Add(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
				f.DialogResult = result;
			});
		}

		// The main window once start-up is done, with a new project (the welcome window's choice).
		MainForm OpenWindow()
		{
			// Every 10 s, each visible modal form except the welcome window is closed and its
			// caption recorded. OpenForms is copied first because closing a form changes that
			// collection.
			guard = new Timer();
			guard.Interval = 10000;
			guard.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
					if (f.Visible && f.Modal && !(f is WelcomeForm))
					{
						unexpected.Add(f.Text);
						f.Close();
					}
			};
			guard.Start();
			return OpenWithNewProject();
		}

		// Runs the steps in the main window, then closes it; what a failing step leaves open is closed too.
		void Run(Action<MainForm> steps)
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWindow();
				try
				{
					steps(form);
				}
				finally
				{
					// Marking the project modified makes closing always ask to save; answering No
					// lets the window close without writing the project.
					form.project.SetModified();
					AnswerMessage(appName, new ArrayList(), DialogResult.No);
					form.Close();
					// Closing can be delayed, so the wait allows up to 10 s before the assertion
					// below.
					Ui.WaitFor(delegate { return form.IsDisposed; }, 10000);
					guard.Dispose();
					Ui.Disarm();
				}
				// These checks run only when the steps succeeded; otherwise the steps' exception
				// propagates after the finally block.
				Assert.True(form.IsDisposed, "the main window stays open");
				Assert.Empty(unexpected);
			});
		}

		static CodeTask NewCode(MainForm form, string text)
		{
			ClickMenu(form, "File", "New", "Code");
			CodeTask code = (CodeTask)MainWindowTests.Find<ProjectTreeView>(form).ActiveElement;
			RichTextBox editor = MainWindowTests.Find<RichTextBox>(form.ActiveMdiChild);
			editor.Text = text;
			editor.Focus();
			return code;
		}

		// A code item with a log under it, the log open in its window.
		static Log OpenLog(MainForm form, string text)
		{
			// The log is built on a new code item, added to the project and opened from the tree,
			// and its window must become the active one.
			Log log = new Log(NewCode(form, "%put x;"));
			log.Text = text;
			form.project.AddElement(log);
			TreeCommand(form, log, "Open");
			Assert.Same(log, ((ElementView)form.ActiveMdiChild).Element);
			MainWindowTests.Find<RichTextBox>(form.ActiveMdiChild).Focus();
			return log;
		}

		// A data file of this computer opened in the project (File > Open); its item in the tree.
		ShortCutToData OpenData(MainForm form)
		{
			string file = Path.Combine(dir, "cars.gds");
			// A comma-separated header and two rows; later tests compare the saved file against
			// this exact layout.
			File.WriteAllText(file, "Make$,Price\nFord,10\nAudi,20\n");
			// Both handlers are registered before the click that opens the file dialog and then
			// the open-or-import dialog.
			AnswerFileDialog("Open", file);
			Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.DataAccess.OpenDialogs.OpenOrImportDataDialog; }, delegate (Form f) { f.DialogResult = DialogResult.OK; });
			ClickMenu(form, "File", "Open", "From My Computer...");
			// The first data shortcut in the project is the opened file; finding none fails the
			// test.
			foreach (Element e in form.project.GetElementList())
				if (e is ShortCutToData)
					return (ShortCutToData)e;
			throw new Exception("the data file was not opened");
		}

		[Fact]
		public void SaveAsWritesTheCodeToTheChosenFileAndSaveWritesItAgain()
		{
			Run(delegate (MainForm form)
			{
				// With no item open, Save As and Export are disabled.
				Assert.False(MenuItem(form, "File", "Save As...").Enabled);
				Assert.False(MenuItem(form, "File", "Export...").Enabled);
				CodeTask code = NewCode(form, ThreeLines);
				// The code filter comes first, so a name without extension gets .garretra.
				SaveTo(Path.Combine(dir, "c"));
				ClickMenu(form, "File", "Save " + code.Label + " As...");
				// The file name is stored on the item, so the plain Save below writes to the same
				// file and then disables Save.
				string file = Path.Combine(dir, "c.garretra");
				Assert.Equal(ThreeLines, File.ReadAllText(file));
				Assert.Equal(file, code.FileName);

				MainWindowTests.Find<RichTextBox>(form.ActiveMdiChild).Text = "%put changed;\n";
				ClickMenu(form, "File", "Save " + code.Label);
				Assert.Equal("%put changed;\n", File.ReadAllText(file));
				Assert.False(MenuItem(form, "File", "Save").Enabled);
			});
		}

		[Fact]
		public void SaveOfAnEditedDataGridWritesItsRowsToItsFile()
		{
			Run(delegate (MainForm form)
			{
				ShortCutToData data = OpenData(form);
				DataGridView grid = MainWindowTests.Find<DataGridView>(form.ActiveMdiChild);
				grid.Focus();
				// Read-only is toggled before the cells are edited; the edits are expected to
				// reach the file.
				ClickMenu(form, "Data", "Read-only");
				grid.Rows[0].Cells[0].Value = "Fiat";
				// Append adds a row at index 2, after the two rows from the file.
				ClickMenu(form, "Data", "Rows", "Append");
				grid.Rows[2].Cells[0].Value = "Saab";
				grid.Rows[2].Cells[1].Value = 30.0;
				ClickMenu(form, "File", "Save " + data.Label);
				// The price entered as 30.0 is written as 30, in the file's own layout.
				Assert.Equal("Make$,Price\nFiat,10\nAudi,20\nSaab,30\n", File.ReadAllText(Path.Combine(dir, "cars.gds")));
				grid.Rows[1].Cells[0].Value = "Opel";
				SaveTo(Path.Combine(dir, "cars2"));
				ClickMenu(form, "File", "Save " + data.Label + " As...");
				Assert.Equal("Make$,Price\nFiat,10\nOpel,20\nSaab,30\n", File.ReadAllText(Path.Combine(dir, "cars2.gds")));
			});
		}

		[Fact]
		public void ExportOfALogWritesTheLog()
		{
			Run(delegate (MainForm form)
			{
				Log log = OpenLog(form, "NOTE: the log\n");
				SaveTo(Path.Combine(dir, "l"));
				ClickMenu(form, "File", "Export " + log.Label + "...");
				// A log exported under a name without extension gets .txt.
				Assert.Equal("NOTE: the log\n", File.ReadAllText(Path.Combine(dir, "l.txt")));
			});
		}

		[Fact]
		public void ExportOfDataInTheSpaceDelimitedFormatWritesItsRowsSoDelimited()
		{
			Run(delegate (MainForm form)
			{
				ShortCutToData data = OpenData(form);
				MainWindowTests.Find<ProjectTreeView>(form).ActiveElement = data;
				SaveTo(Path.Combine(dir, "a"), "Space Delimited Text (*.txt)");
				ClickMenu(form, "File", "Export " + data.Label + "...");
				string[] lines = File.ReadAllLines(Path.Combine(dir, "a.txt"));
				// Only the last two lines are compared, so whatever the export writes before the
				// rows is not checked.
				Assert.Equal(new string[] { "Ford 10", "Audi 20" }, new string[] { lines[lines.Length - 2], lines[lines.Length - 1] });
			});
		}

		[Fact]
		public void ExportAllCodeWritesEveryCodeItem()
		{
			Run(delegate (MainForm form)
			{
				CodeTask first = NewCode(form, "%put first;");
				CodeTask second = NewCode(form, "%put second;");
				Ui.OnNextDialog(delegate (Form f) { return f is ExportAllCodeForm; }, delegate (Form f)
				{
					((ExportAllCodeForm)f).Directory = dir;
					ButtonOf(f, "Export").PerformClick();
				});
				ClickMenu(form, "File", "Export All Code...");
				Assert.Equal("%put first;", File.ReadAllText(Path.Combine(dir, first.Label + ".garretra")));
				Assert.Equal("%put second;", File.ReadAllText(Path.Combine(dir, second.Label + ".garretra")));
				// Two files mean nothing besides the two code items was written to the folder.
				Assert.Equal(2, Directory.GetFiles(dir).Length);
			});
		}

		[Fact]
		public void SendToMailRecipientOfADataViewAttachesItsRowsInTheChosenFormat()
		{
			// The mail store is pointed at the test folder and reset in finally, even when Run
			// fails.
			Mapi.MailStore.Root = dir;
			try
			{
				Run(delegate (MainForm form)
				{
					ShortCutToData data = OpenData(form);
					TreeCommand(form, data, "Open");
					MainWindowTests.Find<DataGridView>(form.ActiveMdiChild).Focus();
					Ui.OnNextDialog(delegate (Form f) { return f is SelectFormatDialog; }, delegate (Form f)
					{
						((SelectFormatDialog)f).SelectedFilterIndex = 1 + Array.IndexOf(((SelectFormatDialog)f).Filter.Split('|'), "Comma Delimited Text (*.csv)") / 2;
						ButtonOf(f, "OK").PerformClick();
					});
					Ui.OnNextDialog(delegate (Form f) { return f.Text == "New Message"; }, delegate (Form f) { ButtonOf(f, "Send").PerformClick(); });
					ClickMenu(form, "File", "Send To", "Mail Recipient...");
					string sent = Path.Combine(dir, Mapi.MailStore.SentItems);
					// Up to 10 s for exactly one .eml in the sent-items folder.
					Assert.True(Ui.WaitFor(delegate { return Directory.Exists(sent) && Directory.GetFiles(sent, "*.eml").Length == 1; }, 10000), "no mail was sent");
					Mapi.MailMessage mail = Mapi.MailMessage.Load(Directory.GetFiles(sent, "*.eml")[0]);
					Assert.EndsWith(".csv", (string)mail.Attachments[0]);
					Assert.Contains("Audi,20", File.ReadAllText((string)mail.Attachments[0]));
				});
			}
			finally
			{
				Mapi.MailStore.Root = null;
			}
		}

		void Channels(string channels)
		{
			// Only the Local server plus the given channels; the WORK folder is created because
			// the server root is expected under the test folder.
			File.WriteAllText(Path.Combine(dir, "servers.xml"), "<metadata repository='Local'><server name='Local' root='Servers/Local' local='true'/>" + channels + "</metadata>");
			Directory.CreateDirectory(Path.Combine(dir, "Servers/Local/WORK"));
			MetadataServer.SettingsPath = Path.Combine(dir, "servers.xml");
		}

		[Fact]
		public void PublishingDeliversTheCodeItemToTheChannelAndLogsIt()
		{
			// Files published to Reports are expected under the test folder's Reports directory.
			Channels("<channel name='Reports' root='Reports'/>");
			Run(delegate (MainForm form)
			{
				ShortCutToData data = OpenData(form);
				CodeTask code = NewCode(form, ThreeLines);
				// The project: the code item is added to the package in the wizard; data is listed once, not
				// again as its shortcut.
				Ui.OnNextDialog(delegate (Form f) { return f is PublishWizard; }, delegate (Form f) { ButtonOf(f, "Add...").PerformClick(); });
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Add Items"; }, delegate (Form f)
				{
					CheckedListBox items = MainWindowTests.Find<CheckedListBox>(f);
					Assert.True(items.Items.Contains(data.ReferenceElement) && !items.Items.Contains(data), "the data is not listed once");
					items.SetItemChecked(items.Items.IndexOf(code), true);
					ButtonOf(f, "OK").PerformClick();
					Ui.OnNextDialog(delegate (Form w) { return w is PublishWizard; }, delegate (Form w) { ButtonOf(w, "OK").PerformClick(); });
				});
				ClickMenu(form, "File", "Publish...");
				// Publishing the project puts the package in a folder named Publish Project
				// followed by the project's label.
				Assert.Equal(ThreeLines, File.ReadAllText(Path.Combine(dir, "Reports/Publish Project " + form.project.Label + "/" + code.Label + ".garretra")));

				// The code item itself, from the project tree: the action goes under it.
				Ui.OnNextDialog(delegate (Form f) { return f is PublishWizard; }, delegate (Form f) { ButtonOf(f, "OK").PerformClick(); });
				TreeCommand(form, code, "Publish...");
				// Publishing one item from the tree uses a folder named Publish followed by the
				// item's label.
				Assert.Equal(ThreeLines, File.ReadAllText(Path.Combine(dir, "Reports/Publish " + code.Label + "/" + code.Label + ".garretra")));
				ArrayList actions = new ArrayList();
				foreach (Element e in form.project.GetAllElementsOfType(ElementType.Program))
					if (e is PublishAction)
						actions.Add(e);
				// Each publish adds one action; the second one, from the tree, must sit under the
				// code item, name the Reports channel and carry a log.
				Assert.Equal(2, actions.Count);
				PublishAction action = (PublishAction)actions[1];
				Assert.Equal(code.ID, action.Parent);
				Assert.Equal("Reports", action.thePublisher.Channel);
				Assert.Contains("1 of 1 items published.", ((Log)action.GetChildren()[0]).Text);

				// The data's shortcut from the tree: the data it points to is not offered again.
				Ui.OnNextDialog(delegate (Form f) { return f is PublishWizard; }, delegate (Form f) { ButtonOf(f, "Add...").PerformClick(); });
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Add Items"; }, delegate (Form f)
				{
					// For the shortcut, the data it points to must not be offered as something to
					// add; both dialogs are then cancelled.
					Assert.False(MainWindowTests.Find<CheckedListBox>(f).Items.Contains(data.ReferenceElement), "the data is offered again");
					ButtonOf(f, "Cancel").PerformClick();
					Ui.OnNextDialog(delegate (Form w) { return w is PublishWizard; }, delegate (Form w) { ButtonOf(w, "Cancel").PerformClick(); });
				});
				TreeCommand(form, data, "Publish...");
			});
		}

		[Fact]
		public void PublishWithoutChannelsSaysSoAndAddsNothing()
		{
			Channels("");
			Run(delegate (MainForm form)
			{
				NewCode(form, ThreeLines);
				int items = form.project.GetElementList().Count;
				ArrayList said = new ArrayList();
				AnswerMessage("Publish", said);
				ClickMenu(form, "File", "Publish...");
				// Without channels, a single message captioned Publish is shown and no element is
				// added.
				Assert.Equal(new object[] { "No publishing channels are available." }, said.ToArray());
				Assert.Equal(items, form.project.GetElementList().Count);
			});
		}

		// Rows of the page that hold ink, in runs: one run for each line of text.
		static int InkLines(Bitmap page)
		{
			// A row has ink if any pixel has brightness below 0.5. A line is counted where an ink
			// row follows a blank row, so ink rows 10–14 and 20–24 give 2.
			int lines = 0;
			bool inLine = false;
			for (int y = 0; y < page.Height; y++)
			{
				bool ink = false;
				for (int x = 0; x < page.Width && !ink; x++)
					ink = page.GetPixel(x, y).GetBrightness() < 0.5f;
				if (ink && !inLine)
					lines++;
				inLine = ink;
			}
			return lines;
		}

		[Fact]
		public void PrintPreviewOfACodeWindowShowsItsText()
		{
			Run(delegate (MainForm form)
			{
				NewCode(form, ThreeLines);
				ArrayList pages = new ArrayList();
				Ui.OnNextDialog(delegate (Form f) { return f.Text.StartsWith("Print Preview"); }, delegate (Form f)
				{
					foreach (Control c in AllControls(f))
						if (c is PictureBox)
							pages.Add(new Bitmap(((PictureBox)c).Image));
					f.Close();
				});
				ClickMenu(form, "File", "Print Preview");
				Assert.Single(pages);
				Assert.Equal(3, InkLines((Bitmap)pages[0]));
			});
		}

		[Fact]
		public void PageSetupAndPrintOfACodeWindowGoToTheirDialogsWhichSayWhenNoPrinterIsThere()
		{
			Run(delegate (MainForm form)
			{
				NewCode(form, ThreeLines);
				ArrayList said = new ArrayList();
				// Page Setup without a printer reports in a message box captioned Error.
				AnswerMessage("Error", said);
				ClickMenu(form, "File", "Page Setup...");
				bool asked = false;
				Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "DialogForm" && f.Text == "Print"; }, delegate (Form f)
				{
					asked = true;
					ButtonOf(f, "OK").PerformClick();
				});
				// Print reports in a message box captioned with the active window's title, after
				// its Print dialog is answered OK.
				AnswerMessage(form.ActiveMdiChild.Text, said);
				ClickMenu(form, "File", "Print...");
				Assert.True(asked, "no print dialog");
				Assert.Equal(new object[] { "No printers are installed.", "No printers are installed." }, said.ToArray());
			});
		}
	}
}
