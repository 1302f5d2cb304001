/*
 * UI tests that drive the whole main window against a folder each test instance builds for itself,
 * with server settings, a library data file, binder files and stored process files. The
 * constructor writes that folder and points the static MetadataServer.SettingsPath at it, and
 * Dispose clears the path and deletes the folder. Each test runs inside Ui.Run and opens the
 * window with Open. It then acts through menus, the project tree and the server panes, while
 * Dialog answers each modal window from a timer that keeps ticking inside that window's message
 * loop. Assertions read the project's elements, the grids of opened data and the files left in the
 * folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using Interop.GARRETRAMetadata;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;
using SdsTree = GARRETRA.EG.SDS.Views.TreeView;
using StoredProcess = GARRETRA.EG.ProjectElements.StoredProcess;

namespace GARRETRA.EG.SEGuide.Tests
{
	// The metadata server stand-in is pointed at a folder of each test's own: servers.xml with a
	// server "Local" (library MYLIB with CARS), a binder "Reports" and a stored process folder.
	public class ServerTests : IDisposable
	{
		/// <summary>
		/// Message boxes carry this title; Message tells them from the main window by excluding
		/// MainForm, not by title alone.
		/// </summary>
		const string AppName = "GARRETRA Enterprise Guide";
		/// <summary>
		/// A GUID in "N" form (32 hex digits, no hyphens) makes the folder unique per instance, so
		/// tests never share files.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "segsrv-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The data file has a header line and two rows, so the server list test expects 2 grid
		/// rows with "Volvo" second. The stored process folder starts empty because tests save
		/// their .sp files into it.
		/// </summary>
		public ServerTests()
		{
			Servers("<server name='Local' root='Servers/Local' local='true'/>");
			Write("Servers/Local/MYLIB/cars.gds", "Make$,Price\nFord,100\nVolvo,250\n");
			Write("Binders/Reports/notes.txt", "a note");
			Write("Binders/Reports/run.vbs", "MsgBox 1");
			Directory.CreateDirectory(Path.Combine(root, "StoredProcesses"));
		}

		/// <summary>
		/// The static path is reset first so nothing later reads settings from a deleted folder; an
		/// IOException during the delete leaves the folder behind instead of failing the test.
		/// </summary>
		public void Dispose()
		{
			MetadataServer.SettingsPath = null;
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		/// <summary>
		/// Every settings file names repository 'Local' plus the binder and stored process roots;
		/// passing "" gives a repository without any server element.
		/// </summary>
		void Servers(string servers)
		{
			Write("servers.xml", "<metadata repository='Local'>" + servers + "<binders root='Binders'/><storedprocesses root='StoredProcesses'/></metadata>");
			MetadataServer.SettingsPath = Path.Combine(root, "servers.xml");
		}

		/// <summary>
		/// Creates missing parent folders, overwrites any existing file and returns the full path,
		/// which callers use as ODBCINI or as a connection's data source.
		/// </summary>
		string Write(string relative, string text)
		{
			string path = Path.Combine(root, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		// Picks an item of the project tree's context menu for an element.
		static void TreeMenu(MainForm form, Element element, string caption)
		{
			// Setting ActiveElement first makes the menu act on this element.
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			tree.ActiveElement = element;
			// The menu's protected OnPopup is called by reflection, as a real right-click would,
			// so items it prepares on popup match the newly active element.
			tree.ContextMenu.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree.ContextMenu, new object[] { EventArgs.Empty });
			// Only top-level items are searched, and '&' is stripped, so "&Open" matches "Open".
			foreach (MenuItem mi in tree.ContextMenu.MenuItems)
				if (mi.Text.Replace("&", "") == caption)
				{
					// A disabled item fails the test rather than doing nothing on PerformClick.
					Assert.True(mi.Enabled, caption + " is disabled");
					mi.PerformClick();
					return;
				}
			Assert.Fail("no tree menu item " + caption);
		}

		// Runs the action while the next matching window (a modal dialog) is answered from inside its
		// loop, as a user would; fails if none came.
		static void Dialog(Predicate<Form> match, Action<Form> answer, Action action)
		{
			// Only the first visible matching form is answered; later ticks skip everything once
			// this is set.
			bool answered = false;
			// A Windows Forms timer ticks on the UI thread, and a modal dialog pumps messages, so
			// the tick runs while action is still blocked inside ShowDialog.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (!answered && f.Visible && match(f))
					{
						answered = true;
						answer(f);
						return;
					}
			};
			timer.Start();
			try
			{
				action();
				// The wait covers dialogs that show only after action has returned.
				Ui.WaitFor(delegate { return answered; }, 5000);
			}
			finally { timer.Dispose(); }
			Assert.True(answered, "no dialog came");
		}

		static void Message(DialogResult result, Action action)
		{
			// Setting DialogResult on a modal form closes it with that result, as if the matching
			// button were pressed.
			Dialog(delegate (Form f) { return f.Text == AppName && !(f is MainForm); }, delegate (Form f) { f.DialogResult = result; }, action);
		}

		// The main window after its start-up work, which runs on the first idle (DoEvents raises none
		// on Mono); the welcome window is closed.
		static MainForm Open()
		{
			MainForm form = MainWindowTests.OpenMainWindow();
			// The handler is registered before the idle start-up work because that work shows the
			// welcome window.
			Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.SEGuide.Forms.WelcomeForm; }, delegate (Form f) { f.Close(); });
			form.OnApplicationIdle(form, EventArgs.Empty);
			return form;
		}

		/// <summary>
		/// Depth-first: a matching control is returned before its children are searched, and null
		/// comes back when nothing matches.
		/// </summary>
		static T Control<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && match((T)c))
					return (T)c;
				T found = Control<T>(c, match);
				if (found != null)
					return found;
			}
			return null;
		}

		static ArrayList Elements(MainForm form, ElementType type)
		{
			// With no project this gives an empty list, so Count is 0 and the test does not fail
			// on a null.
			return form.project == null ? new ArrayList() : form.project.GetAllElementsOfType(type);
		}

		// The rows the data view of this element shows, opened from the project tree.
		static DataGridView OpenData(MainForm form, Element data)
		{
			// Data is opened through every shortcut in the project that refers to it; the grid is
			// taken from the active MDI child, that is, the last view opened.
			foreach (Element e in form.project.GetElementList())
				if (e is ShortCutToData && ((ShortCutToData)e).ReferenceElement == data)
					TreeMenu(form, e, "Open");
			return MainWindowTests.Find<DataGridView>((DataView)form.ActiveMdiChild);
		}

		static SdsTree Pane(MainForm form, string menu, string panel)
		{
			// Several panes use the same tree type, so the one wanted is found by its parent's
			// Name.
			ClickMenu(form, "View", menu);
			SdsTree view = Control<SdsTree>(form, delegate (SdsTree v) { return v.Parent.Name == panel; });
			Assert.True(view.Visible);
			return view;
		}

		static TreeNode Node(SdsTree view, params string[] path)
		{
			System.Windows.Forms.TreeView tree = MainWindowTests.Find<System.Windows.Forms.TreeView>(view);
			TreeNode node = null;
			TreeNodeCollection nodes = tree.Nodes;
			// Each level is expanded before the next is searched. Every name is polled for up to
			// 10 s, so children that appear only after expanding are still found. For example,
			// "Local", "MYLIB", "CARS" returns the CARS node with its parents expanded.
			foreach (string text in path)
			{
				Assert.True(Ui.WaitFor(delegate { return Find(nodes, text) != null; }, 10000), "no node " + text);
				node = Find(nodes, text);
				node.Expand();
				nodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// Only direct children are checked, with an exact, case-sensitive text match.
		/// </summary>
		static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode n in nodes)
				if (n.Text == text)
					return n;
			return null;
		}

		static void DoubleClick(TreeNode node)
		{
			// The protected handler is invoked by reflection, so NodeMouseDoubleClick subscribers
			// run without a real mouse; 2 is the click count.
			typeof(System.Windows.Forms.TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
		}

		// Right-clicks the node and returns the captions of the context menu the pane shows.
		static ArrayList RightClick(SdsTree view, TreeNode node, string click)
		{
			ParentBarItem menu = null;
			// The spy is attached only around the simulated mouse-up, so it captures just the menu
			// raised for this node.
			GARRETRA.EG.SDS.Views.ViewEventHandler spy = delegate (object s, GARRETRA.EG.SDS.Views.ViewEventArgs e) { menu = e.ContextMenu; };
			view.ContextMenuInvoked += spy;
			// The point is 5 pixels inside the node's bounds, so the hit test lands on this node.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(node.TreeView,
				new object[] { new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 5, node.Bounds.Y + 5, 0) });
			view.ContextMenuInvoked -= spy;
			ArrayList captions = new ArrayList();
			for (int i = 0; i < menu.Items.Count; i++)
			{
				BarItem item = menu.Items[i];
				captions.Add(item.Text.Replace("&", ""));
				// The non-public Views method yields the tool strip items that show this bar item;
				// the first one is clicked or used to reach the popup.
				ToolStripItem shown = ((ToolStripItem[])typeof(BarItem).GetMethod("Views", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null))[0];
				// Passing null for click clicks nothing, since no caption is null.
				if (item.Text.Replace("&", "") == click)
					shown.PerformClick();
				// After the last item the popup is hidden, so it does not stay open into the next
				// step.
				if (i == menu.Items.Count - 1 && shown.Owner != null)
					shown.Owner.Hide();
			}
			return captions;
		}

		[Fact]
		public void ServerListShowsLibrariesAndTablesAndOpeningATableAddsItsRows()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				SdsTree view = Pane(form, "Server List", "ServerPanel");
				DoubleClick(Node(view, "Local", "MYLIB", "CARS"));
				// Double-clicking CARS added a Data element, which is the first one in the
				// project.
				Data cars = (Data)Elements(form, ElementType.Data)[0];
				DataGridView grid = OpenData(form, cars);
				Assert.Equal(2, grid.Rows.Count);
				// The header line is not a row, so "Volvo" is at index 1.
				Assert.Equal("Volvo", grid.Rows[1].Cells[0].Value);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void BinderAndStoredProcessPanesAddTheirItemsAndRefresh()
		{
			// Saved before the window opens so the pane lists it when first shown.
			new StoredProcessDefinition { Name = "Monthly", Code = "%put monthly;" }.Save(Path.Combine(root, "StoredProcesses/Monthly.sp"));
			Ui.Run(delegate
			{
				MainForm form = Open();
				SdsTree binders = Pane(form, "Binder List", "BinderPanel");
				TreeNode reports = Node(binders, "Reports");
				// A binder folder node does not offer adding itself to the project.
				Assert.False(RightClick(binders, reports, null).Contains("Add to Project"));
				// A file written after the pane loaded is listed only after Refresh.
				Write("Binders/Reports/later.txt", "added later");
				RightClick(binders, reports, "Refresh");
				ArrayList captions = RightClick(binders, Node(binders, "Reports", "later.txt"), "Add to Project");
				Assert.Equal("Add to Project", captions[0]);
				ExternalFile later = (ExternalFile)Elements(form, ElementType.ExternalFile)[0];
				// A .txt file is added as a text file with its content.
				Assert.Equal(ExternalFileType.TextFile, later.ExternalFileType);
				Assert.Equal("added later", later.GetText());

				SdsTree sps = Pane(form, "Stored Processes", "StoredProcessPanel");
				DoubleClick(Node(sps, "Monthly"));
				StoredProcess monthly = (StoredProcess)Elements(form, ElementType.StoredProcess)[0];
				Assert.Equal("Monthly", monthly.Label);
				Assert.Equal("%put monthly;", monthly.Entity.Code);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void OpenFromServerAsVbsAddsAVbsFile()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				// The dialog's file name is set directly to a binder location, and VBScript is
				// chosen in the combo that lists it. The file is then added as a VbsFile.
				Dialog(delegate (Form f) { return f is SDSDialog; }, delegate (Form f)
				{
					((SDSDialog)f).FileName = "binder://Local/Reports/run.vbs";
					ComboBox openAs = Control<ComboBox>(f, delegate (ComboBox c) { return c.Items.Contains("VBScript"); });
					openAs.SelectedItem = "VBScript";
					ClickButton(f, "Open");
				}, delegate { ClickMenu(form, "File", "Open", "From GARRETRA Server/Binder..."); });
				ExternalFile vbs = (ExternalFile)Elements(form, ElementType.ExternalFile)[0];
				Assert.Equal(ExternalFileType.VbsFile, vbs.ExternalFileType);
				Assert.Equal("MsgBox 1", vbs.GetText());
				CloseMainWindow(form);
			});
		}

		// Fills the stored process wizard: name, prompts ("NAME=default" lines) and, when given, code.
		static void Wizard(string name, string prompts, string code, Action action)
		{
			Dialog(delegate (Form f) { return f is GARRETRA.EG.StoredProcesses.UI.StoredProcessWizard; }, delegate (Form f)
			{
				ArrayList boxes = new ArrayList();
				// Only the wizard's direct text boxes are collected, in Controls order: 0 is the
				// name, 2 the prompts, 3 the code, and 1 is left as it is. Reordering the wizard's
				// controls breaks these indexes.
				foreach (Control c in f.Controls)
					if (c is TextBox)
						boxes.Add(c);
				((TextBox)boxes[0]).Text = name;
				((TextBox)boxes[2]).Text = prompts;
				// A null code leaves the existing code in place, which the edit in the next test
				// relies on.
				if (code != null)
					((TextBox)boxes[3]).Text = code;
				ClickButton(f, "Save");
			}, action);
		}

		[Fact]
		public void NewStoredProcessIsSavedOnTheServerAndEditedAgain()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				Wizard("Report", "YEAR=2020", "%put year &YEAR;", delegate { ClickMenu(form, "File", "New", "Stored Process..."); });
				StoredProcess sp = (StoredProcess)Elements(form, ElementType.StoredProcess)[0];
				// A new stored process is stored on server Local under its name, and the saved
				// file keeps the element's ID.
				Assert.Equal("storedprocess://Local/Report", sp.OpenName);
				StoredProcessDefinition saved = StoredProcessDefinition.Load(Path.Combine(root, "StoredProcesses/Report.sp"));
				Assert.Equal("%put year &YEAR;", saved.Code);
				Assert.Equal(sp.StoredProcessID, saved.Id);

				// Reopening from the tree and saving under a new name renames it: Report.sp is
				// removed and Yearly.sp holds the new default with the old code.
				Wizard("Yearly", "YEAR=2021", null, delegate { TreeMenu(form, sp, "Open"); });
				Assert.Equal("Yearly", sp.Label);
				Assert.False(File.Exists(Path.Combine(root, "StoredProcesses/Report.sp")));
				saved = StoredProcessDefinition.Load(Path.Combine(root, "StoredProcesses/Yearly.sp"));
				Assert.Equal("2021", ((StoredProcessDefinition.Parameter)saved.Parameters[0]).DefaultValue);
				Assert.Equal("%put year &YEAR;", saved.Code);
				CloseMainWindow(form);
			});
		}

		static CodeTask NewCode(MainForm form, string text)
		{
			ClickMenu(form, "File", "New", "Code");
			// The code task just created is the tree's active element.
			CodeTask code = (CodeTask)MainWindowTests.Find<ProjectTreeView>(form).ActiveElement;
			code.SubmitString = text;
			return code;
		}

		/// <summary>
		/// Only direct children that are logs are counted.
		/// </summary>
		static ArrayList Logs(MainForm form, Element parent)
		{
			ArrayList logs = new ArrayList();
			foreach (Element e in parent.GetChildren())
				if (e is Log)
					logs.Add(e);
			return logs;
		}

		[Fact]
		public void StoredProcessFromCodeRunsWithTheValueGivenForItsPrompt()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				CodeTask code = NewCode(form, "%put value is &X;");
				Wizard("Echo", "X=1", null, delegate { TreeMenu(form, code, "Create Stored Process..."); });
				StoredProcess sp = (StoredProcess)code.StoredProcessChildren[0];

				Dialog(delegate (Form f) { return f is GARRETRA.EG.SDS.Model.StoredProcessParameterDialogWrapper; }, delegate (Form f)
				{
					// The prompt's box is found by its default "1" from "X=1" and changed to 42.
					Control<TextBox>(f, delegate (TextBox t) { return t.Text == "1"; }).Text = "42";
					ClickButton(f, "Run");
				}, delegate { TreeMenu(form, sp, "Run"); });
				// Waits up to 20 s for exactly one log and a finished run, then checks the value
				// reached the code.
				Assert.True(Ui.WaitFor(delegate { return Logs(form, sp).Count == 1 && !sp.IsRunning; }, 20000), "no log");
				string log = ((Log)Logs(form, sp)[0]).GetText();
				Assert.Contains("value is 42", log);
				CloseMainWindow(form);
			});
		}

		// A run with results asks before replacing them; a cancelled prompt, a stored process
		// without code or a server that cannot be reached runs nothing.
		[Fact]
		public void StoredProcessRunsAskBeforeReplacingAndReportFailures()
		{
			// Echo has prompt X with default "1"; Empty is saved with no code.
			new StoredProcessDefinition { Name = "Echo", Code = "%put value is &X;", Parameters = new ArrayList { new StoredProcessDefinition.Parameter("X", "X", "1") } }
				.Save(Path.Combine(root, "StoredProcesses/Echo.sp"));
			new StoredProcessDefinition { Name = "Empty" }.Save(Path.Combine(root, "StoredProcesses/Empty.sp"));
			Ui.Run(delegate
			{
				MainForm form = Open();
				SdsTree pane = Pane(form, "Stored Processes", "StoredProcessPanel");
				DoubleClick(Node(pane, "Echo"));
				DoubleClick(Node(pane, "Empty"));
				StoredProcess echo = (StoredProcess)Elements(form, ElementType.StoredProcess)[0];
				Predicate<Form> prompt = delegate (Form f) { return f is GARRETRA.EG.SDS.Model.StoredProcessParameterDialogWrapper; };
				// Cancelling the prompt starts no run.
				Dialog(prompt, delegate (Form f) { ClickButton(f, "Cancel"); }, delegate { TreeMenu(form, echo, "Run"); });
				Assert.False(echo.IsRunning);
				Dialog(prompt, delegate (Form f) { ClickButton(f, "Run"); }, delegate { TreeMenu(form, echo, "Run"); });
				Assert.True(Ui.WaitFor(delegate { return Logs(form, echo).Count == 1 && !echo.IsRunning; }, 20000), "no log");
				Log first = (Log)Logs(form, echo)[0];
				// Once a log exists, a run asks first; No keeps the very same log object.
				Message(DialogResult.No, delegate { TreeMenu(form, echo, "Run"); });
				Assert.Same(first, Logs(form, echo)[0]);
				Message(DialogResult.Yes, delegate { TreeMenu(form, echo, "Run"); });
				// Yes replaces the results: the one log left must be a different object.
				Assert.True(Ui.WaitFor(delegate { return Logs(form, echo).Count == 1 && Logs(form, echo)[0] != first && !echo.IsRunning; }, 20000));

				// Index 1 is Empty, added second; running it only shows a message.
				Message(DialogResult.OK, delegate { TreeMenu(form, (Element)Elements(form, ElementType.StoredProcess)[1], "Run"); });
				// With the server folder gone, the run is confirmed with Yes and then shows the
				// error dialog. The outer Dialog waits for that error while the inner Message
				// answers the question.
				Directory.Delete(Path.Combine(root, "Servers/Local"), true);
				Dialog(delegate (Form f) { return f is GARRETRA.EG.Utilities.UtilErrorDialog; }, delegate (Form f) { f.Close(); },
					delegate { Message(DialogResult.Yes, delegate { TreeMenu(form, echo, "Run"); }); });
				CloseMainWindow(form);
			});
		}

		// A shortcut in a binder adds what it points to, here dropped on the project tree; one
		// whose target is gone says so.
		[Fact]
		public void ShortcutsAddTheirTarget()
		{
			// A shortcut file holds the location of its target.
			Write("Binders/Reports/cars.shortcut", "garretra://Local/MYLIB/CARS");
			Write("Binders/Reports/gone.shortcut", "garretra://Local/MYLIB/GONE");
			Ui.Run(delegate
			{
				MainForm form = Open();
				ClickMenu(form, "File", "New", "Project");
				ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
				// The protected OnDragDrop is invoked with text data holding the shortcut's binder
				// location. The drop adds the target Data element, keeping the location from the
				// shortcut.
				typeof(System.Windows.Forms.TreeView).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] {
					new DragEventArgs(new DataObject(DataFormats.Text, "binder://Local/Reports/cars.shortcut"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
				Assert.Equal("garretra://Local/MYLIB/CARS", ((Data)Elements(form, ElementType.Data)[0]).Location);
				SdsTree binders = Pane(form, "Binder List", "BinderPanel");
				// A shortcut whose target is gone shows a message and adds nothing, so the count
				// stays 1.
				Message(DialogResult.OK, delegate { DoubleClick(Node(binders, "Reports", "gone")); });
				Assert.Equal(1, Elements(form, ElementType.Data).Count);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void CodeIsWrittenToAndSynchronizedFromItsStoredProcesses()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				CodeTask code = NewCode(form, "%put one;");
				// Empty prompts create a stored process without parameters, saved as Sync.sp.
				Wizard("Sync", "", null, delegate { TreeMenu(form, code, "Create Stored Process..."); });
				string spFile = Path.Combine(root, "StoredProcesses/Sync.sp");

				code.SubmitString = "%put two;";
				// Writing pushes the task's current code into the .sp file.
				TreeMenu(form, code, "Write Code to Stored Processes");
				Assert.Equal("%put two;", StoredProcessDefinition.Load(spFile).Code);

				StoredProcessDefinition def = StoredProcessDefinition.Load(spFile);
				def.Code = "%put three;";
				def.Save(spFile);
				// Synchronizing pulls code edited in the file back into the task.
				TreeMenu(form, code, "Synchronize Code with Stored Processes");
				Assert.Equal("%put three;", code.SubmitString);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void WebApplicationIsCreatedFromCodeAndEdited()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				CodeTask code = NewCode(form, "%put web;");
				// Saving creates the program under the server's IntrNet folder, named after the
				// application.
				string program = Path.Combine(root, "Servers/Local/IntrNet/Shop.garretra");
				Dialog(delegate (Form f) { return f.Text == "GARRETRA/IntrNet Application"; }, delegate (Form f)
				{
					// The single-line box holds the name; on reopening, the multi-line box holds
					// the code that is saved to the same file.
					Control<TextBox>(f, delegate (TextBox t) { return !t.Multiline; }).Text = "Shop";
					ClickButton(f, "Save");
				}, delegate { TreeMenu(form, code, "Create GARRETRA/IntrNet Application..."); });
				IntrNet app = (IntrNet)Elements(form, ElementType.IntrNet)[0];
				Assert.Equal("Shop", app.Label);
				Assert.Equal("%put web;", File.ReadAllText(program));

				Dialog(delegate (Form f) { return f.Text == "GARRETRA/IntrNet Application"; }, delegate (Form f)
				{
					Control<TextBox>(f, delegate (TextBox t) { return t.Multiline; }).Text = "%put shop;";
					ClickButton(f, "Save");
				}, delegate { TreeMenu(form, app, "Open"); });
				Assert.Equal("%put shop;", File.ReadAllText(program));
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void OpenFromExchangeAddsTheMessagesOfAFolder()
		{
			// The mail root is static, so it is saved here and restored in finally for the tests
			// that follow.
			string mail = Mapi.MailStore.Root;
			Mapi.MailStore.Root = Path.Combine(root, "Mail");
			try
			{
				Mapi.MailMessage m = new Mapi.MailMessage();
				m.From = "ann@example.com";
				m.Subject = "Quarterly figures";
				m.Body = "See attached.";
				// A sent message lands in "Sent Items", which the dialog then picks, giving one
				// data row.
				Mapi.MailStore.Send(m);
				Ui.Run(delegate
				{
					MainForm form = Open();
					Dialog(delegate (Form f) { return f is ExchangeDialog; }, delegate (Form f)
					{
						MainWindowTests.Find<ListBox>(f).SelectedItem = "Sent Items";
						ClickButton(f, "OK");
					}, delegate { ClickMenu(form, "File", "Open", "From Exchange..."); });
					DataGridView grid = OpenData(form, (Element)Elements(form, ElementType.Data)[0]);
					Assert.Equal(1, grid.Rows.Count);
					CloseMainWindow(form);
				});
			}
			finally
			{
				Mapi.MailStore.Root = mail;
			}
		}

		static void Tables(string connection, string table, Action action)
		{
			Dialog(delegate (Form f) { return f is DatabaseTableDialog; }, delegate (Form f)
			{
				ListBox sources = Control<ListBox>(f, delegate (ListBox l) { return l.Items.Contains("Cars"); });
				// A null connection picks the listed source "Cars". Otherwise the first text box
				// gets the connection string and Connect lists its tables.
				if (connection == null)
					sources.SelectedItem = "Cars";
				else
				{
					Control<TextBox>(f, delegate (TextBox t) { return true; }).Text = connection;
					ClickButton(f, "Connect");
				}
				// The table list is found as the list box containing the wanted table name.
				ListBox tables = Control<ListBox>(f, delegate (ListBox l) { return l.Items.Contains(table); });
				tables.SelectedItem = table;
				ClickButton(f, "OK");
			}, action);
		}

		// A data source set up in the ODBC driver manager (unixODBC, SQLite driver) is listed,
		// picking it lists its tables, and the chosen table's rows are added.
		[Fact]
		public void OpenFromOdbcListsTheDataSourcesAndTheirTables()
		{
			string db = Path.Combine(root, "cars.sqlite");
			// ODBCINI is saved and restored in finally; the ini file written here defines DSN Cars
			// for the driver manager.
			string ini = Environment.GetEnvironmentVariable("ODBCINI");
			Environment.SetEnvironmentVariable("ODBCINI", Write("odbc.ini", "[Cars]\nDriver=SQLite3\nDatabase=" + db + "\n"));
			try
			{
				// The table is created and filled through the same DSN before the window opens, so
				// the dialog lists it.
				using (System.Data.Odbc.OdbcConnection c = new System.Data.Odbc.OdbcConnection("DSN=Cars"))
				{
					c.Open();
					foreach (string sql in new string[] { "CREATE TABLE models (name TEXT, seats INTEGER)", "INSERT INTO models VALUES ('Polo', 5)", "INSERT INTO models VALUES ('Smart', 2)" })
					{
						System.Data.Odbc.OdbcCommand cmd = c.CreateCommand();
						cmd.CommandText = sql;
						cmd.ExecuteNonQuery();
					}
				}
				Ui.Run(delegate
				{
					MainForm form = Open();
					Tables(null, "models", delegate { ClickMenu(form, "File", "Open", "From ODBC..."); });
					DataGridView grid = OpenData(form, (Element)Elements(form, ElementType.Data)[0]);
					Assert.Equal(2, grid.Rows.Count);
					Assert.Equal("Smart", grid.Rows[1].Cells[0].Value);
					CloseMainWindow(form);
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("ODBCINI", ini);
			}
		}

		// OLE DB is Windows only: its stand-in reads the multi-table file the connection string names.
		[Fact]
		public void OpenFromOleDbAddsATableOfTheDataSource()
		{
			// Two sections give two tables; orders has one data row under its header.
			string db = Write("shop.db", "[orders]\nItem$,Qty\nPen,3\n[stock]\nItem$\nPen\n");
			Ui.Run(delegate
			{
				MainForm form = Open();
				Tables("Provider=Jet;Data Source=" + db, "orders", delegate { ClickMenu(form, "File", "Open", "From OLE DB..."); });
				DataGridView grid = OpenData(form, (Element)Elements(form, ElementType.Data)[0]);
				Assert.Equal(1, grid.Rows.Count);
				CloseMainWindow(form);
			});
		}

		// The default server check before a new project: a default that is gone is replaced by the
		// local server (and saved), an empty repository or an unreadable settings file opens none.
		[Fact]
		public void NewProjectNeedsAValidDefaultServer()
		{
			Ui.Run(delegate
			{
				MainForm form = Open();
				// DefaultServer "Gone" names no server in the settings.
				EGOptionsOf(form).DefaultServer = "Gone";
				// After the No answer a project is still created, and its default server is Local.
				Message(DialogResult.No, delegate { ClickMenu(form, "File", "New", "Project"); });
				Assert.NotNull(form.project);
				Assert.Equal("Local", form.project.DefaultServer);
				CloseMainWindow(form);

				// The welcome window's new project meets the empty repository first.
				Servers("");
				Message(DialogResult.OK, delegate { form = Open(); });
				Assert.Null(form.project);
				EGOptionsOf(form).DefaultServer = "Gone";
				Message(DialogResult.OK, delegate { ClickMenu(form, "File", "New", "Project"); });
				Assert.Null(form.project);

				// Malformed XML makes the settings unreadable: an error dialog shows and no
				// project is made.
				Write("servers.xml", "<metadata");
				Dialog(delegate (Form f) { return f is GARRETRA.EG.Utilities.UtilErrorDialog; }, delegate (Form f) { f.Close(); },
					delegate { ClickMenu(form, "File", "New", "Project"); });
				Assert.Null(form.project);
				CloseMainWindow(form);
			});
		}

		static GARRETRA.EG.Utilities.EGOptions EGOptionsOf(MainForm form)
		{
			// Reads the private "options" field by reflection; renaming that field breaks these
			// tests.
			return (GARRETRA.EG.Utilities.EGOptions)typeof(MainForm).GetField("options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// A server with an account asks for the log-in before code runs there; a cancelled log-in
		// runs nothing.
		[Fact]
		public void RunningOnAServerWithAnAccountAsksForTheLogIn()
		{
			// The user attribute makes the server require a log-in before code runs.
			Servers("<server name='Local' root='Servers/Local' local='true' user='ann'/>");
			Ui.Run(delegate
			{
				MainForm form = Open();
				CodeTask code = NewCode(form, "%put logged in;");
				// The outer Dialog cancels the log-in while the inner Message answers the box that
				// follows with OK; no log is written.
				Dialog(delegate (Form f) { return f is GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog; }, delegate (Form f)
				{
					ClickButton(f, "Cancel");
				}, delegate { Message(DialogResult.OK, delegate { TreeMenu(form, code, "Run"); }); });
				Assert.Empty(Logs(form, code));

				Dialog(delegate (Form f) { return f is GARRETRA.EG.DataAccess.CredentialsViews.CredentialsDialog; }, delegate (Form f)
				{
					// The password box is found by its masking flag.
					Control<TextBox>(f, delegate (TextBox t) { return t.UseSystemPasswordChar; }).Text = "secret";
					ClickButton(f, "OK");
				}, delegate { TreeMenu(form, code, "Run"); });
				Assert.True(Ui.WaitFor(delegate { return Logs(form, code).Count == 1 && !code.IsRunning; }, 20000), "no log");
				CloseMainWindow(form);
			});
		}
	}
}
