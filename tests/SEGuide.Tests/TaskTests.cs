/*
 * Drives the main window through its task features as a user does: the task list and its links,
 * the task menus and dialogs, runs that bring back logs, results and output data, queries, table
 * appends and the add-in manager. Every test goes through Run, which opens the window with a new
 * project inside Ui.Run, hands it to the test and closes it, or disposes it if the test throws.
 * The constructor builds a private server tree under a fresh temporary folder and points
 * MetadataServer.SettingsPath at it; Dispose sets the path back to null and removes the folder.
 * Each dialog is answered by a handler registered with Ui.OnNextDialog before the click that opens
 * it, and a dialog opened from inside another has its handler registered from inside the outer
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElements.Forms;
using GARRETRA.EG.Utilities;
using Interop.GARRETRAMetadata;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	// Each test has its own server (servers.xml, library MYLIB with CLASS and MORE).
	public class TaskTests : IDisposable
	{
		/// <summary>
		/// A new folder name for each test instance; xUnit creates one instance per test, so the
		/// servers, CSV and database files of different tests never share a folder.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "segtask-" + Guid.NewGuid().ToString("N"));

		public TaskTests()
		{
			// The WORK library starts empty; the import test expects the imported data to appear
			// there as WORK.AGES.
			Directory.CreateDirectory(Path.Combine(root, "Servers/Local/WORK"));
			File.WriteAllText(Path.Combine(root, "servers.xml"), "<metadata repository='Local'><server name='Local' root='Servers/Local' local='true'/></metadata>");
			Directory.CreateDirectory(Path.Combine(root, "Servers/Local/MYLIB"));
			// Three rows with ages 12, 14 and 15. The summary test expects 3 rows read and a mean
			// of (12+14+15)/3 = 41/3 = 13.6666667, and the Age > 12 query keeps Bob and Cid.
			File.WriteAllText(Path.Combine(root, "Servers/Local/MYLIB/class.gds"), "Name$,Age\nAnn,12\nBob,14\nCid,15\n");
			// Two more rows, so appending MORE after CLASS gives 3 + 2 = 5 rows, with Ann first
			// and Eve last.
			File.WriteAllText(Path.Combine(root, "Servers/Local/MYLIB/more.gds"), "Name$,Age\nDan,11\nEve,16\n");
			// Points the metadata layer at this test's servers.xml before Run opens any window;
			// Dispose resets it.
			MetadataServer.SettingsPath = Path.Combine(root, "servers.xml");
		}

		public void Dispose()
		{
			// Reset before the folder is deleted, so the setting is never left pointing at a
			// removed file.
			MetadataServer.SettingsPath = null;
			// An IOException while deleting, such as a file still held open, is swallowed so
			// cleanup cannot fail the test; the folder then stays in the temporary path.
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		/// <summary>
		/// Lists the visible menu items of a menu with the &amp; access-key marks removed but the
		/// trailing "..." kept, which is why the expected captions in TaskMenusListEachTaskOnce end
		/// in "...". Items that are not menu items, such as separators, are skipped. The drop-down
		/// is shown while the items are read and hidden again afterwards.
		/// </summary>
		static List<string> Captions(ToolStripMenuItem menu)
		{
			List<string> list = new List<string>();
			menu.ShowDropDown();
			foreach (ToolStripItem item in menu.DropDownItems)
				if (item is ToolStripMenuItem && item.Available)
					list.Add(item.Text.Replace("&", ""));
			menu.HideDropDown();
			return list;
		}

		// The file name box of a common file dialog (a Form on Mono).
		static Control FileName(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				// The first combo box in DropDown style, which allows typing, is taken in
				// depth-first order; a combo box of any other style is searched into rather than
				// taken.
				Control found = c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown ? c : FileName(c);
				if (found != null)
					return found;
			}
			return null;
		}

		static void Call(object c, string method, EventArgs e)
		{
			// Calls a protected On... handler by reflection and chooses the overload by the
			// runtime type of the event args, so a LinkLabelLinkClickedEventArgs selects
			// OnLinkClicked. The handler then runs as if the control had raised the event itself.
			c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(c, new object[] { e });
		}

		// Picks the place in the "Select Location" dialog and, for the project, the data item.
		static void AnswerAddData(string place, string label)
		{
			// The outer handler picks the place by its radio button caption, such as Project or My
			// Computer, and registers the data-item pick before clicking OK, because that click
			// opens AddProjectDataDlg. When label is null nothing further is registered, and the
			// caller answers whatever opens next, as the database-file case of the append test
			// does.
			Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f)
			{
				foreach (Control c in f.Controls)
					if (c is RadioButton && c.Text == place)
						((RadioButton)c).Checked = true;
				if (label != null)
					Ui.OnNextDialog(delegate (Form g) { return g is AddProjectDataDlg; }, delegate (Form g)
					{
						// Selects only the item whose text equals the label and clears the
						// selection on every other item.
						foreach (ListViewItem item in MainWindowTests.Find<ListView>(g).Items)
							item.Selected = item.Text == label;
						ClickButton(g, "OK");
					});
				ClickButton(f, "OK");
			});
		}

		// Runs a test on the main window and closes it, also when the test fails.
		static void Run(Action<MainForm> test)
		{
			// The test and the closing both run inside Ui.Run. If the test throws, CloseMainWindow
			// is skipped and the finally disposes the window directly, so no prompt is left
			// waiting.
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				try
				{
					test(form);
					CloseMainWindow(form);
				}
				finally
				{
					// After a normal close the form is already disposed, so Dispose is only
					// reached here when the test or the closing failed.
					if (!form.IsDisposed)
						form.Dispose();
				}
			});
		}

		/// <summary>
		/// Adds the library member from the test server as existing data, then makes the idle pass
		/// so the main window takes it up. The assertion checks that it became the active data,
		/// which the task menus clicked afterwards use as their input. exists is passed by ref and
		/// is not checked afterwards.
		/// </summary>
		static Element OpenData(MainForm form, string member)
		{
			bool exists = false;
			Element data = form.AddExistingData(new OpenName("garretra://Local/MYLIB/" + member), ref exists, false);
			form.OnApplicationIdle(form, EventArgs.Empty);
			Assert.Same(data, ActiveData(form));
			return data;
		}

		/// <summary>
		/// Reads the main window's private activeData field, the element the task menus act on.
		/// </summary>
		static object ActiveData(MainForm form)
		{
			return typeof(MainForm).GetField("activeData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Every element of type T in the project, in the order GetElementList returns them; the
		/// tests take [0] as the one they just created.
		/// </summary>
		static List<T> Items<T>(MainForm form) where T : Element
		{
			List<T> list = new List<T>();
			foreach (Element e in form.project.GetElementList())
				if (e is T)
					list.Add((T)e);
			return list;
		}

		/// <summary>
		/// Polls for up to 20 seconds until the parent has a child of type T and the parent's run
		/// has ended, so the child is read only after the run is complete. With several children of
		/// type T the last one listed is returned. The cast means the parent must be a
		/// SubmitableElement, such as a task, query or code item.
		/// </summary>
		static T WaitForChild<T>(Element parent) where T : Element
		{
			T found = null;
			Assert.True(Ui.WaitFor(delegate
			{
				foreach (Element e in parent.GetChildren())
					if (e is T)
						found = (T)e;
				return found != null && !((SubmitableElement)parent).IsRunning;
			}, 20000), "no " + typeof(T).Name + " came back under " + parent.Label);
			return found;
		}

		[Fact]
		public void TaskListShowsCategoriesAndNamesItsLinksLaunchAndHoverShowsHelp()
		{
			Run(delegate (MainForm form)
			{
				TaskListView tasks = MainWindowTests.Find<TaskListView>(form);
				List<string> headers = new List<string>();
				Dictionary<string, LinkLabel> links = new Dictionary<string, LinkLabel>();
				// Sorts the task pane's controls: links are keyed by their text, icons
				// (PictureBox) are skipped, and every other control counts as a category header,
				// in control order.
				foreach (Control c in MainWindowTests.Find<XPTaskListCtl>(tasks).Controls)
					if (c is LinkLabel)
						links[c.Text] = (LinkLabel)c;
					else if (!(c is PictureBox))
						headers.Add(c.Text);
				Assert.Equal(new string[] { "Create Items", "Add Items", "Data", "Describe", "Graph", "Analyze" }, headers.ToArray());
				Assert.True(links.ContainsKey("Append Table...") && links.ContainsKey("Summary Statistics"));

				Dictionary<string, string> byName = new Dictionary<string, string>();
				// Maps each task-list row to its second column, or to "" when the row has only one
				// column; Add throws if a task name appears twice.
				foreach (ListViewItem item in MainWindowTests.Find<ListView>(tasks).Items)
					byName.Add(item.Text, item.SubItems.Count > 1 ? item.SubItems[1].Text : "");
				Assert.Equal("MEANS", byName["Summary Statistics"]);
				Assert.True(byName.ContainsKey("Filter and Query..."));

				// Hovering is simulated by calling OnMouseEnter directly; the help pane's Message
				// should then name the task's procedure, MEANS.
				Call(links["Summary Statistics"], "OnMouseEnter", EventArgs.Empty);
				Assert.Contains("MEANS", ((HelpView)typeof(MainForm).GetField("helpView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Message);

				LinkLabel code = links["Code"];
				// The click is raised on the link's first Link, and it must add exactly one code
				// item to the project.
				Call(code, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(code.Links[0]));
				Assert.Single(Items<CodeTask>(form));
			});
		}

		[Fact]
		public void SummarizeTaskOnOpenDataShowsItsDialogRunsAndBringsBackLogAndResult()
		{
			Run(delegate (MainForm form)
			{
				OpenData(form, "CLASS");
				string shown = null;
				// Registered before the menu click because the dialog is modal. The handler
				// records the label, which should name the input data as MYLIB.CLASS, then types
				// the statement and runs.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Summary Statistics"; }, delegate (Form f)
				{
					shown = MainWindowTests.Find<Label>(f).Text;
					MainWindowTests.Find<TextBox>(f).Text = "VAR Age;";
					ClickButton(f, "Run");
				});
				ClickMenu(form, "Summarize", "Summary Statistics...");
				Assert.Contains("MYLIB.CLASS", shown);

				EGTask task = Items<EGTask>(form)[0];
				Log log = WaitForChild<Log>(task);
				Assert.Contains("PROC MEANS DATA=MYLIB.CLASS;", log.Text);
				Assert.Contains("read: 3 rows", log.Text);
				ODSResult result = WaitForChild<ODSResult>(task);
				// The 3 ages have a mean of 41/3 = 13.6666667; the regex accepts any spacing
				// between the values of the result text.
				Assert.Matches(@"Age\s+3\s+13\.6666667", result.GetText());

				// Create Code Template, from the task's node in the project tree.
				ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
				tree.ActiveElement = task;
				// OnPopup is called before the items are searched, as it would be when the menu is
				// shown, so the items are set up for the active task node.
				Call(tree.ContextMenu, "OnPopup", EventArgs.Empty);
				foreach (MenuItem item in tree.ContextMenu.MenuItems)
					if (item.Text == "Create Code &Template")
						item.PerformClick();
				CodeTask code = Items<CodeTask>(form)[0];
				// The template copies the task's submitted code as it stands.
				Assert.Equal(task.SubmitString, code.SubmitString);
				Assert.Contains("PROC MEANS DATA=MYLIB.CLASS;", code.SubmitString);
			});
		}

		[Fact]
		public void TaskCancelledAtItsInputPickOrItsDialogLeavesNothing()
		{
			Run(delegate (MainForm form)
			{
				bool asked = false;
				// Cancelling the input pick must stop the t Test before it creates a task; asked
				// proves that the pick was shown at all.
				Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f) { asked = true; f.DialogResult = DialogResult.Cancel; });
				ClickMenu(form, "Analyze", "t Test...");
				Assert.True(asked, "the task did not ask for its input data");
				Assert.Empty(Items<EGTask>(form));

				Element data = OpenData(form, "CLASS");
				// With data open there is no input pick, and cancelling the task's own dialog must
				// also leave no task behind.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "One-Way Frequencies"; }, delegate (Form f) { ClickButton(f, "Cancel"); });
				ClickMenu(form, "Summarize", "One-Way Frequencies...");
				Assert.Empty(Items<EGTask>(form));

				// On output data of a data set the project already holds, the task takes the project's
				// shortcut to it, and a cancelled task leaves that shortcut in the project.
				ClickMenu(form, "File", "New", "Code");
				CodeTask code = Items<CodeTask>(form)[0];
				// The code reads and rewrites MYLIB.CLASS, so its output is the same data set the
				// project already holds through data.
				MainWindowTests.Find<TextBoxBase>(form.ActiveMdiChild).Text = "data mylib.class; set mylib.class; run;";
				ClickMenu(form, "Code", "Run on Local");
				OutputData output = WaitForChild<OutputData>(code);
				// Waits up to 5 seconds until the output becomes the active data, so the next two
				// commands take it as their input.
				Assert.True(Ui.WaitFor(delegate { return ActiveData(form) == output; }, 5000));
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "One-Way Frequencies"; }, delegate (Form f) { ClickButton(f, "Cancel"); });
				ClickMenu(form, "Summarize", "One-Way Frequencies...");
				// data is the shortcut that OpenData added; the project must still hold it after
				// the cancel.
				Assert.True(form.project.ContainsElement(data), "the cancelled task took the data's shortcut out of the project");
				Ui.OnNextDialog(delegate (Form f) { return f is QueryBuilder; }, delegate (Form f) { ClickButton(f, "Cancel"); });
				ClickMenu(form, "Data", "Filter and Query...");
				Assert.True(form.project.ContainsElement(data), "the cancelled query took the data's shortcut out of the project");
			});
		}

		// With no active data the task asks for its input; a text file is imported first and the
		// task runs on the data the import writes.
		[Fact]
		public void TaskOnATextFileRunsOnTheDataImportedFromIt()
		{
			Run(delegate (MainForm form)
			{
				string csv = Path.Combine(root, "ages.csv");
				File.WriteAllText(csv, "Name,Age\nAnn,12\nBob,14\n");
				// Four handlers are registered before the single menu click, one for each dialog
				// the chain opens: input place, file, import and the task's own dialog.
				Ui.OnNextDialog(delegate (Form f) { return f is FODSelectorForm; }, delegate (Form f) { f.DialogResult = DialogResult.OK; });
				// On Mono the common file dialog is a Form whose type name starts with
				// System.Windows.Forms.CommonDialog; FileName finds its name box.
				Ui.OnNextDialog(delegate (Form f) { return f.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"); }, delegate (Form f)
				{
					FileName(f).Text = csv;
					ClickButton(f, "Open");
				});
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Import Data"; }, delegate (Form f) { ClickButton(f, "Run"); });
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Summary Statistics"; }, delegate (Form f)
				{
					MainWindowTests.Find<TextBox>(f).Text = "VAR Age;";
					ClickButton(f, "Run");
				});
				ClickMenu(form, "Summarize", "Summary Statistics...");

				// The import adds its own task, so the summary task is the first EGTask that is
				// not an ImportTask.
				EGTask task = Items<EGTask>(form).Find(delegate (EGTask t) { return !(t is ImportTask); });
				Log log = WaitForChild<Log>(task);
				// The task runs on WORK.AGES, the data the import wrote, and reads the 2 rows of
				// the CSV.
				Assert.Contains("PROC MEANS DATA=WORK.AGES;", log.Text);
				Assert.Contains("read: 2 rows", log.Text);
			});
		}

		[Fact]
		public void TaskMenusListEachTaskOnce()
		{
			Run(delegate (MainForm form)
			{
				// The expected captions keep "..." because Captions removes only the & marks; a
				// task listed twice in a menu would show up twice in these lists.
				Assert.Equal(new string[] { "List Data...", "Summary Statistics...", "One-Way Frequencies..." }, Captions(MenuItem(form, "Summarize")).ToArray());
				Assert.Equal(new string[] { "Bar Chart...", "Line Plot...", "Pie Chart..." }, Captions(MenuItem(form, "Graph")).ToArray());
				List<string> data = Captions(MenuItem(form, "Data"));
				Assert.Single(data.FindAll(delegate (string s) { return s == "Sort Data..."; }));

				// An entry with both an ID and a NAME is one item, named by its NAME.
				AddInRegistry registry = new AddInRegistry();
				// A separate Librarian is built outside the main window, with a bar manager made
				// from nulls and handlers that do nothing, only to call its private
				// BuildMenuFromXmlNode on a one-entry menu.
				registry.Read();
				EventHandler none = delegate { };
				using (Librarian librarian = new Librarian(registry, new MainFrameBarManager(null, null), none, none, new ResourceManager("GARRETRA.EG.SEGuide.Strings", typeof(MainForm).Assembly)))
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml("<Menu NAME='Summarize'><Task ID='79EBBB37-9BB5-4E3C-B294-169D7927D01C' NAME='Means'/></Menu>");
					ArrayList items = (ArrayList)typeof(Librarian).GetMethod("BuildMenuFromXmlNode", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(librarian, new object[] { doc.DocumentElement });
					Assert.Single(items);
					// The item's text comes from the NAME attribute, not from the task its ID
					// refers to.
					Assert.Equal("Means", ((BarItem)items[0]).Text);
				}
			});
		}

		[Fact]
		public void QueryFromActiveDataOpensTheBuilderOnItAndItsRunAddsOutputData()
		{
			Run(delegate (MainForm form)
			{
				OpenData(form, "CLASS");
				List<string> tables = new List<string>(), columns = new List<string>();
				// Records the tables and columns the builder starts with, then puts the filter
				// into every editable text box and runs.
				Ui.OnNextDialog(delegate (Form f) { return f is QueryBuilder; }, delegate (Form f)
				{
					foreach (object o in MainWindowTests.Find<ListBox>(f).Items)
						tables.Add(((Element)o).Label);
					foreach (object o in MainWindowTests.Find<CheckedListBox>(f).Items)
						columns.Add((string)o);
					foreach (Control c in f.Controls)
						if (c is TextBox && !((TextBox)c).ReadOnly)
							c.Text = "Age > 12";
					ClickButton(f, "Run");
				});
				ClickMenu(form, "Data", "Filter and Query...");
				Assert.Equal(new string[] { "CLASS" }, tables.ToArray());
				Assert.Equal(new string[] { "Name", "Age" }, columns.ToArray());

				Query query = Items<Query>(form)[0];
				OutputData output = WaitForChild<OutputData>(query);
				DataTable rows = ((DmBridge)output.DataModel).ReadTable();
				// Age > 12 keeps Bob (14) and Cid (15) of the three CLASS rows, with Bob first.
				Assert.Equal(2, rows.Rows.Count);
				Assert.Equal("Bob", rows.Rows[0]["Name"]);
			});
		}

		/// <summary>
		/// Opens an element from the project tree as a user does: makes it the tree's active
		/// element and clicks the context-menu item captioned &amp;Open. If no item has that
		/// caption, nothing happens and no error is raised.
		/// </summary>
		static void OpenFromTree(MainForm form, Element element)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			tree.ActiveElement = element;
			foreach (MenuItem item in tree.ContextMenu.MenuItems)
				if (item.Text == "&Open")
					item.PerformClick();
		}

		[Fact]
		public void ExistingQueryTakesMoreDataFromTheProjectThroughItsAddDataCallback()
		{
			Run(delegate (MainForm form)
			{
				OpenData(form, "MORE");
				OpenData(form, "CLASS");
				// Saved without running, so the query has a single input, the active data CLASS.
				Ui.OnNextDialog(delegate (Form f) { return f is QueryBuilder; }, delegate (Form f) { ClickButton(f, "Save"); });
				ClickMenu(form, "Data", "Filter and Query...");
				Query query = Items<Query>(form)[0];
				Assert.Single(query.InputData);

				int shownTables = 0;
				Ui.OnNextDialog(delegate (Form f) { return f is QueryBuilder; }, delegate (Form f)
				{
					// Registered before Add... is clicked: the add-data chain picks Project and
					// then MORE, so the builder then lists two tables.
					AnswerAddData("Project", "MORE");
					ClickButton(f, "Add...");
					shownTables = MainWindowTests.Find<ListBox>(f).Items.Count;
					ClickButton(f, "Save");
				});
				OpenFromTree(form, query);
				Assert.Equal(2, shownTables);
				Assert.Equal(2, query.InputData.Count);
				// The two inputs are aliased t1 and t2 in the order they were added.
				Assert.Contains("FROM MYLIB.CLASS t1, MYLIB.MORE t2", query.SubmitString);
			});
		}

		[Fact]
		public void AppendTableOfTwoDataItemsGivesOneDataItemHoldingTheRowsOfBoth()
		{
			Run(delegate (MainForm form)
			{
				OpenData(form, "MORE");
				OpenData(form, "CLASS");
				List<string> first = new List<string>();
				// The append dialog opens with the active data CLASS as its only table; adding
				// MORE and running puts MORE's rows after those of CLASS, 3 + 2 = 5 rows, Ann
				// first and Eve last.
				Ui.OnNextDialog(delegate (Form f) { return f is AppendPanelStack; }, delegate (Form f)
				{
					foreach (object o in MainWindowTests.Find<ListBox>(f).Items)
						first.Add(((Element)o).Label);
					AnswerAddData("Project", "MORE");
					ClickButton(f, "Add...");
					ClickButton(f, "Run");
				});
				ClickMenu(form, "Data", "Append Table...");
				Assert.Equal(new string[] { "CLASS" }, first.ToArray());

				AppendTask task = Items<AppendTask>(form)[0];
				DataTable rows = ((DmBridge)WaitForChild<OutputData>(task).DataModel).ReadTable();
				Assert.Equal(5, rows.Rows.Count);
				Assert.Equal("Ann", rows.Rows[0]["Name"]);
				Assert.Equal("Eve", rows.Rows[4]["Name"]);

				// Reopened, it takes a table of a database file and keeps it when saved; reopened again
				// and cancelled, it goes back to what was saved.
				string db = Path.Combine(root, "shop.db");
				// A database file with one table section; the sheet selector lists it and its
				// first entry is picked.
				File.WriteAllText(db, "[STOCK]\nName$,Age\nPen,5\n");
				Ui.OnNextDialog(delegate (Form f) { return f is AppendPanelStack; }, delegate (Form f)
				{
					// My Computer with no label; the file dialog and the sheet selector that
					// follow are registered separately, inside this handler.
					AnswerAddData("My Computer", null);
					Ui.OnNextDialog(delegate (Form g) { return g.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"); }, delegate (Form g)
					{
						FileName(g).Text = db;
						ClickButton(g, "Open");
					});
					Ui.OnNextDialog(delegate (Form g) { return g is SheetSelector; }, delegate (Form g)
					{
						MainWindowTests.Find<ListBox>(g).SetSelected(0, true);
						ClickButton(g, "OK");
					});
					ClickButton(f, "Add...");
					// A message box shown at Save is answered Yes; its text is not checked.
					Ui.OnNextDialog(delegate (Form m) { return m.GetType().Name == "MessageBoxForm"; }, delegate (Form m) { m.DialogResult = DialogResult.Yes; });
					ClickButton(f, "Save");
				});
				OpenFromTree(form, task);
				// CLASS, MORE and the table from the file make three inputs; reopening and then
				// cancelling must leave the same three.
				Assert.Equal(3, task.InputData.Count);
				Ui.OnNextDialog(delegate (Form f) { return f is AppendPanelStack; }, delegate (Form f) { ClickButton(f, "Cancel"); });
				OpenFromTree(form, task);
				Assert.Equal(3, task.InputData.Count);
			});
		}

		[Fact]
		public void AddInManagerAddsTheTasksOfAnAssemblyToTheAddInMenuAndTaskList()
		{
			// The add-in registry file in the application data folder is deleted before and after
			// the test, so the test starts with no registered add-ins and leaves none behind;
			// File.Delete does nothing when the file is missing.
			string own = Path.Combine(EGEnvironment.ApplicationDataFolder, AddInRegistry.RegistryFileName);
			File.Delete(own);
			try
			{
				Run(delegate (MainForm form)
				{
					Ui.OnNextDialog(delegate (Form f) { return f.Text == "Add-In Manager"; }, delegate (Form f)
					{
						// Add... opens a modal file dialog, and any modal form other than the
						// manager is taken to be that dialog.
						Ui.OnNextDialog(delegate (Form g) { return g != f && g.Modal; }, delegate (Form g)
						{
							// The assembly that holds AnalysisTasks.StandInTask is the one added
							// as an add-in.
							FileName(g).Text = typeof(AnalysisTasks.StandInTask).Assembly.Location;
							ClickButton(g, "Open");
						});
						ClickButton(f, "Add...");
						ClickButton(f, "Close");
					});
					ClickMenu(form, "Add-In", "Add-In Manager...");
					// The add-in's task must appear exactly once in the Add-In menu, and once in
					// the task list.
					Assert.Single(Captions(MenuItem(form, "Add-In")).FindAll(delegate (string s) { return s == "StandInTask..."; }));
					bool listed = false;
					foreach (ListViewItem item in MainWindowTests.Find<ListView>(MainWindowTests.Find<TaskListView>(form)).Items)
						listed |= item.Text == "StandInTask";
					Assert.True(listed, "the task list does not show the add-in");
				});
			}
			finally
			{
				File.Delete(own);
			}
		}
	}
}
