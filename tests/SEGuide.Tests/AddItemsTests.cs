/*
 * Tests that add items to a project through the main window: the New menu commands, opening local
 * files, table files, importing data, dropped files, missing files and how file extensions are
 * read. Each test runs inside Ui.Run, opens the window with a new project, and closes it at the
 * end. Any dialog the test expects is answered by a handler registered with Ui.OnNextDialog before
 * the menu click that shows it. The results are checked in the project's element list, the project
 * tree and the process flow. Items are opened the way a double click in the flow opens them, and
 * the text their window shows is read back.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class AddItemsTests
	{
		// Answers the common open dialog (a form on Mono) with these files, as typed in its name box.
		static void AnswerFileDialog(params string[] paths)
		{
			// The dialog is recognised by the full name of its type. One path is typed as it is;
			// several are each quoted and separated by spaces, so a and b give "a" "b".
			Ui.OnNextDialog(delegate (Form f) { return f.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"); }, delegate (Form f)
			{
				// Text goes into each editable combo box except one whose type is named
				// DirComboBox; combo boxes in DropDownList style are left alone.
				foreach (Control c in f.Controls)
					if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList && c.GetType().Name != "DirComboBox")
						c.Text = paths.Length == 1 ? paths[0] : "\"" + string.Join("\" \"", paths) + "\"";
				// Pressing Open makes the dialog take the typed names, as a user's click would.
				ButtonOf(f, "Open").PerformClick();
			});
		}

		// Answers the open-or-import prompt; import checks the second choice.
		static void AnswerOpenOrImport(bool import, DialogResult result)
		{
			Ui.OnNextDialog(delegate (Form f) { return f is OpenOrImportDataDialog; }, delegate (Form f)
			{
				((RadioButton)f.Controls[2]).Checked = import;
				// Setting DialogResult closes the modal prompt with that result, so passing Cancel
				// exercises the path where the user backs out.
				f.DialogResult = result;
			});
		}

		/// <summary>
		/// Returns the full path, so a test can hand it to the file dialog and later compare it
		/// with an item's FileName.
		/// </summary>
		static string Write(string dir, string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Searches depth first through every level of the tree for the node whose Tag is this very
		/// element object; returns null when no node has it.
		/// </summary>
		static TreeNode NodeOf(TreeNodeCollection nodes, Element e)
		{
			foreach (TreeNode n in nodes)
			{
				if (n.Tag == e)
					return n;
				TreeNode found = NodeOf(n.Nodes, e);
				if (found != null)
					return found;
			}
			return null;
		}

		static ProcessFlowView Flow(MainForm form)
		{
			return MainWindowTests.Find<ProcessFlowView>(form);
		}

		// The item is in the project, in the tree and in the process flow.
		static void AssertShown(MainForm form, Element e)
		{
			Assert.True(form.project.ContainsElement(e), e.Label + " is not in the project");
			Assert.True(NodeOf(MainWindowTests.Find<ProjectTreeView>(form).Nodes, e) != null, e.Label + " is not in the tree");
			// An item counts as shown in the flow if it is an item of the process view, or if it
			// is the container the view shows, which is where a new process flow ends up.
			Assert.True(Flow(form).ProcessView.FindItem(e) != null || Flow(form).ActiveContainer == e, e.Label + " is not in the flow");
		}

		/// <summary>
		/// Treats the last entry of GetElementList as the item a New command has just added, so
		/// these tests rely on new items being appended at the end.
		/// </summary>
		static Element Last(MainForm form)
		{
			ArrayList all = form.project.GetElementList();
			return (Element)all[all.Count - 1];
		}

		/// <summary>
		/// IsInstanceOfType also accepts subclasses of the given type.
		/// </summary>
		static ArrayList OfType(MainForm form, Type type)
		{
			ArrayList list = new ArrayList();
			foreach (Element e in form.project.GetElementList())
				if (type.IsInstanceOfType(e))
					list.Add(e);
			return list;
		}

		/// <summary>
		/// Data items are never matched. The label must belong to exactly one other item, otherwise
		/// an assertion fails.
		/// </summary>
		static Element Labelled(MainForm form, string label)
		{
			Element found = null;
			foreach (Element e in form.project.GetElementList())
				if (e.Label == label && !(e is Data))
				{
					Assert.True(found == null, label + " is in the project twice");
					found = e;
				}
			Assert.True(found != null, label + " is not in the project");
			return found;
		}

		// The text a view shows: its text box, or its grid's cells row by row.
		static string Shown(ElementView view)
		{
			// A text box takes precedence over a grid. For a grid, each cell's FormattedValue is
			// followed by ';', so the rows pen,2 and book,12 give "pen;2;book;12;".
			TextBoxBase text = MainWindowTests.Find<TextBoxBase>(view);
			if (text != null)
				return text.Text;
			string cells = "";
			foreach (DataGridViewRow row in MainWindowTests.Find<DataGridView>(view).Rows)
				foreach (DataGridViewCell cell in row.Cells)
					cells += cell.FormattedValue + ";";
			return cells;
		}

		// Opens the item as a double click in the process flow does and returns what its window shows.
		static string Open(MainForm form, Element e)
		{
			// Raising ViewOutput for the item stands in for a double click. The window that opens
			// must become the active MDI child.
			Flow(form).ProcessView.RaiseFlowEvent(ProcessFlowEventType.ViewOutput, e, null);
			ElementView view = form.ActiveMdiChild as ElementView;
			Assert.True(view != null, "no window for " + e.Label);
			return Shown(view);
		}

		[Fact]
		public void NewCodeNoteAndProcessFlowAppearInTheTreeAndFlowAndOpen()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				// ClickMenu follows the menu path File, then New, then Code.
				ClickMenu(form, "File", "New", "Code");
				CodeTask code = Assert.IsType<CodeTask>(Last(form));
				AssertShown(form, code);
				// New code and a new note each open in their own window, while a new process flow
				// instead becomes the flow's active container.
				Assert.Same(code, ((ElementView)form.ActiveMdiChild).Element);

				ClickMenu(form, "File", "New", "Note");
				Note note = Assert.IsType<Note>(Last(form));
				AssertShown(form, note);
				Assert.Same(note, ((ElementView)form.ActiveMdiChild).Element);

				ClickMenu(form, "File", "New", "Process Flow");
				PFD pfd = Assert.IsType<PFD>(Last(form));
				AssertShown(form, pfd);
				Assert.Same(pfd, Flow(form).ActiveContainer);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void NewDataIsAnEmptyTableInTheWorkLibraryOpenInTheGrid()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				// The SDS dialog is accepted with its defaults through its AcceptButton, so the
				// WORK library checked below comes from those defaults.
				Ui.OnNextDialog(delegate (Form f) { return f is SDSDialog; }, delegate (Form f) { ((Button)f.AcceptButton).PerformClick(); });
				ClickMenu(form, "File", "New", "Data");
				// Assert.Single requires exactly one shortcut. The grid window belongs to the Data
				// item the shortcut refers to, not to the shortcut itself.
				ShortCutToData data = Assert.IsType<ShortCutToData>(Assert.Single(OfType(form, typeof(ShortCutToData))));
				Assert.Equal("WORK", ((Data)data.ReferenceElement).Library);
				AssertShown(form, data);
				Assert.Same(data.ReferenceElement, Assert.IsType<GARRETRA.EG.ProjectElementViews.DataView>(form.ActiveMdiChild).Element);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void OpenLocalFilesAddsEachOnceByTypeAndShowsItsContent()
		{
			Ui.Run(delegate
			{
				string dir = NewFolder();
				// One file of each kind: a program, plain text, HTML, a log, and a table file with
				// a header line and two rows.
				string[] files =
				{
					Write(dir, "prog.garretra", "%put from the program file;\n"),
					Write(dir, "notes.txt", "my own notes\n"),
					Write(dir, "page.html", "<html><body>my own page</body></html>\n"),
					Write(dir, "run.log", "NOTE: my own log\n"),
					Write(dir, "cars.gds", "Make$,Price\nFord,10\nAudi,20\n"),
				};
				MainForm form = OpenWithNewProject();
				AnswerFileDialog(files);
				// Passing false keeps open selected instead of import, so each file is added as it
				// is.
				AnswerOpenOrImport(false, DialogResult.OK);
				ClickMenu(form, "File", "Open", "From My Computer");

				// The program and the table file are labelled without their extension ("prog",
				// "cars"), while the text, HTML and log files keep theirs.
				CodeTask code = Assert.IsType<CodeTask>(Labelled(form, "prog"));
				Assert.Equal(files[0], code.FileName);
				Assert.Contains("%put from the program file;", Open(form, code));
				Assert.Contains("my own notes", Open(form, Labelled(form, "notes.txt")));
				Assert.Contains("my own page", Open(form, Labelled(form, "page.html")));
				Assert.Contains("NOTE: my own log", Open(form, Labelled(form, "run.log")));
				Assert.Equal(ExternalFileType.HtmlFile, ((ExternalFile)Labelled(form, "page.html")).ExternalFileType);
				ShortCutToData cars = Assert.IsType<ShortCutToData>(Labelled(form, "cars"));
				// Only the two data rows appear in the grid, cell by cell; the header line does
				// not.
				Assert.Equal("Ford;10;Audi;20;", Open(form, cars));
				// The text, HTML, log and table files must add up to 4 items, so a file that was
				// added twice would raise the count.
				Assert.Equal(4, OfType(form, typeof(ExternalFile)).Count + OfType(form, typeof(ShortCutToData)).Count);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void AFileAlreadyInTheProjectShowsTheNoticeAndIsNotAddedAgain()
		{
			Ui.Run(delegate
			{
				string txt = Write(NewFolder(), "again.txt", "twice\n");
				MainForm form = OpenWithNewProject();
				AnswerFileDialog(txt);
				AnswerOpenOrImport(false, DialogResult.OK);
				ClickMenu(form, "File", "Open", "From My Computer");
				// The count after the first add is the baseline, and adding the same path a second
				// time must leave it unchanged.
				int count = form.project.GetElementList().Count;

				bool notice = false;
				// The notice is a message box, recognised by the type name of its form; the
				// handler records that it appeared and closes it with OK.
				Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; },
					delegate (Form f) { notice = true; f.DialogResult = DialogResult.OK; });
				AnswerFileDialog(txt);
				AnswerOpenOrImport(false, DialogResult.OK);
				ClickMenu(form, "File", "Open", "From My Computer");
				Assert.True(notice, "no already-in-project notice");
				Assert.Equal(count, form.project.GetElementList().Count);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void ACancelledPromptOrDialogAddsNothing()
		{
			Ui.Run(delegate
			{
				string txt = Write(NewFolder(), "cancelled.txt", "no\n");
				MainForm form = OpenWithNewProject();
				int count = form.project.GetElementList().Count;
				AnswerFileDialog(txt);
				// First the prompt is cancelled after the file has been chosen.
				AnswerOpenOrImport(false, DialogResult.Cancel);
				ClickMenu(form, "File", "Open", "From My Computer");
				// Then the file dialog itself is cancelled, before any prompt can appear; neither
				// cancel may change the item count.
				Ui.OnNextDialog(delegate (Form f) { return f.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"); }, delegate (Form f) { f.DialogResult = DialogResult.Cancel; });
				ClickMenu(form, "File", "Open", "From My Computer");
				Assert.Equal(count, form.project.GetElementList().Count);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void ATableFileAddsEachChosenTableAsData()
		{
			Ui.Run(delegate
			{
				// Two tables in one file: STOCK with one row and PRICES with two, each section
				// with a header line that is not shown as a row.
				string db = Write(NewFolder(), "shop.db", "[STOCK]\nItem$,Count\npen,5\n[PRICES]\nItem$,Price\npen,2\nbook,12\n");
				MainForm form = OpenWithNewProject();
				AnswerFileDialog(db);
				// Both tables are selected in the sheet selector, so each one becomes its own data
				// item.
				Ui.OnNextDialog(delegate (Form f) { return f is SheetSelector; }, delegate (Form f)
				{
					ListBox tables = MainWindowTests.Find<ListBox>(f);
					tables.SetSelected(0, true);
					tables.SetSelected(1, true);
					ButtonOf(f, "OK").PerformClick();
				});
				AnswerOpenOrImport(false, DialogResult.OK);
				ClickMenu(form, "File", "Open", "From My Computer");
				Assert.Equal("pen;5;", Open(form, Labelled(form, "STOCK")));
				Assert.Equal("pen;2;book;12;", Open(form, Labelled(form, "PRICES")));
				CloseMainWindow(form);
			});
		}

		/// <summary>
		/// Polls for up to 20000 until an OutputData exists whose parent is an ImportTask that is
		/// no longer running, then reads its table through the DmBridge and checks the row count.
		/// Only the first OutputData is looked at, so this suits a project with a single import.
		/// </summary>
		static OutputData WaitForImport(MainForm form, int rows)
		{
			OutputData output = null;
			Assert.True(Ui.WaitFor(delegate
			{
				ArrayList outputs = form.project.GetAllElementsOfType(ElementType.OutputData);
				output = outputs.Count == 0 ? null : (OutputData)outputs[0];
				ImportTask task = output == null ? null : form.project.GetElement(output.Parent) as ImportTask;
				return task != null && !task.IsRunning;
			}, 20000), "the import gave no data");
			DataTable table = ((DmBridge)output.DataModel).ReadTable();
			Assert.Equal(rows, table.Rows.Count);
			return output;
		}

		[Fact]
		public void ImportDataReadsADelimitedFileIntoADataItem()
		{
			Ui.Run(delegate
			{
				string dir = NewFolder();
				// Three data rows after the header, so the import must produce 3 rows.
				string csv = Write(dir, "prices.csv", "Item,Price\npen,2\nbook,12\nlamp,30\n");
				MainForm form = OpenWithNewProject();
				// The FOD selector is accepted unchanged, the file dialog gets the CSV, and Run is
				// pressed in the Import Data window.
				Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f) { f.DialogResult = DialogResult.OK; });
				AnswerFileDialog(csv);
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Import Data"; }, delegate (Form f) { ButtonOf(f, "Run").PerformClick(); });
				ClickMenu(form, "File", "Import Data");

				OutputData output = WaitForImport(form, 3);
				// The output is labelled with the file name without its extension, upper-cased:
				// prices.csv gives PRICES.
				Assert.Equal("PRICES", output.Label);
				ExternalFile source = Assert.IsType<ExternalFile>(Labelled(form, "prices.csv"));
				// The items are chained output, then import task, then source file: the task's
				// Parent is the ID of the ExternalFile.
				Assert.Equal(source.ID, form.project.GetElement(output.Parent).Parent);
				AssertShown(form, output);
				Assert.Equal("pen;2;book;12;lamp;30;", Open(form, output));

				// A cancelled import leaves no task.
				Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f) { f.DialogResult = DialogResult.OK; });
				AnswerFileDialog(Write(dir, "never.csv", "A\n1\n"));
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Import Data"; }, delegate (Form f) { f.DialogResult = DialogResult.Cancel; });
				ClickMenu(form, "File", "Import Data");
				// Only the first import's task may exist, so the cancelled import must not have
				// left one behind.
				Assert.Single(OfType(form, typeof(ImportTask)));
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void AMissingCodeFileIsReportedAndNotAdded()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				int count = form.project.GetElementList().Count;
				string message = null;
				// The error dialog's title is recorded; the test only requires that the dialog
				// appeared.
				Ui.OnNextDialog(delegate (Form f) { return f is UtilErrorDialog; }, delegate (Form f) { message = f.Text; f.DialogResult = DialogResult.OK; });
				// The path points into a new folder where no file was written, so the dropped code
				// file does not exist.
				Drop(MainWindowTests.Find<ProjectTreeView>(form), Path.Combine(NewFolder(), "gone.garretra"));
				Assert.NotNull(message);
				Assert.Equal(count, form.project.GetElementList().Count);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void DataWhoseFileIsGoneSaysSoInsteadOfOpening()
		{
			Ui.Run(delegate
			{
				string cars = Write(NewFolder(), "cars.gds", "Make$,Price\nFord,10\n");
				MainForm form = OpenWithNewProject();
				AnswerFileDialog(cars);
				AnswerOpenOrImport(false, DialogResult.OK);
				ClickMenu(form, "File", "Open", "From My Computer");
				// All windows are closed first, so the Empty check at the end proves that no
				// window opened for the missing data.
				ClickMenu(form, "Window", "Close All");
				File.Delete(cars);
				string message = null;
				Ui.OnNextDialog(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; }, delegate (Form f)
				{
					// The message text is read by reflection from the message box form's private
					// msgbox_text field.
					message = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
					f.DialogResult = DialogResult.OK;
				});
				// This is the same call Open makes for a double click, but here the test expects a
				// message box instead of a window.
				Flow(form).ProcessView.RaiseFlowEvent(ProcessFlowEventType.ViewOutput, Labelled(form, "cars"), null);
				Assert.StartsWith("The data \"cars\" can't be read", message);
				Assert.Contains(cars, message);
				Assert.Empty(form.MdiChildren);
				CloseMainWindow(form);
			});
		}

		/// <summary>
		/// Builds a FileDrop data object aimed at client point (1,1) in screen coordinates and
		/// invokes the protected OnDragDrop directly, so the control gets DragDrop without a real
		/// drag and never sees DragEnter or DragOver.
		/// </summary>
		static void Drop(Control target, string file)
		{
			DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file });
			System.Drawing.Point p = target.PointToScreen(new System.Drawing.Point(1, 1));
			DragEventArgs args = new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { args });
		}

		[Fact]
		public void FilesDroppedOnTheTreeOrTheFlowAreAdded()
		{
			Ui.Run(delegate
			{
				string dir = NewFolder();
				MainForm form = OpenWithNewProject();
				Drop(MainWindowTests.Find<ProjectTreeView>(form), Write(dir, "dropped.txt", "on the tree\n"));
				Drop(Flow(form).ProcessView, Write(dir, "dropped.log", "on the flow\n"));
				AssertShown(form, Labelled(form, "dropped.txt"));
				AssertShown(form, Labelled(form, "dropped.log"));
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void FileTypesAreKnownByTheirExtension()
		{
			// Each name is paired with the OpenAs at the same index. An unknown extension gives
			// Auto, and a .db name followed by |T gives Data.
			string[] names = { "a.egp", "b.garretra", "c.csv", "d.tab", "e.htm", "f.pdf", "g.rtf", "h.lst", "i.log", "j.gds", "k.vbs", "l.xyz", "m.db|T" };
			OpenAs[] types = { OpenAs.Project, OpenAs.Code, OpenAs.Text, OpenAs.Text, OpenAs.Html, OpenAs.Pdf, OpenAs.RichText, OpenAs.Listing, OpenAs.Log, OpenAs.Data, OpenAs.Vbs, OpenAs.Auto, OpenAs.Data };
			// The failing name is passed as the assertion message, so a failure shows which entry
			// broke.
			for (int i = 0; i < names.Length; i++)
				Assert.True(types[i] == App.Util.DetermineOpenAs(names[i]), names[i]);
		}
	}
}
