/*
 * Drives the main window as a user would, through menus, context menus and dialogs: document
 * windows, panes, the Window, Edit and Data menus, deleting items and the viewers for HTML, PDF
 * and RTF. Each test runs on the shared UI thread through Ui.Run, opens the main window with a new
 * project using the Steps helpers, makes its own files in a new folder and closes the window at
 * the end. The helpers write data and text files, add them to the project, find tree nodes and
 * flow items by label and run context-menu commands on them. A dialog is answered by a timer armed
 * before the command that opens it, because the command waits inside that dialog's message loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using GARRETRA.EG.Utilities;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class WindowsAndEditTests
	{
		// The pane is in the window, on the selected tab of its side.
		static bool Shown(MainForm form, Control pane)
		{
			// A pane that is hidden or floated out of the main window has another form or none, so
			// it counts as not shown.
			if (pane.FindForm() != form)
				return false;
			// Checks every ancestor: a pane inside a tab page whose tab is not selected is in the
			// window but cannot be seen.
			for (Control c = pane; c != null; c = c.Parent)
				if (c is TabPage && ((TabControl)c.Parent).SelectedTab != c)
					return false;
			return true;
		}

		/// <summary>
		/// Both read the item that Steps.MenuItem finds by its caption path, such as ("Window",
		/// "Close All").
		/// </summary>
		static bool IsEnabled(MainForm form, params string[] path)
		{
			return MenuItem(form, path).Enabled;
		}

		static bool IsChecked(MainForm form, params string[] path)
		{
			return MenuItem(form, path).Checked;
		}

		static void ContextCommand(Control control, string caption)
		{
			// Only the top level of the context menu is searched, and captions are compared
			// without their mnemonic ampersands, so "&Open" matches "Open".
			foreach (MenuItem item in control.ContextMenu.MenuItems)
				if (item.Text.Replace("&", "") == caption)
				{
					// The menu is never shown, so its popup event is raised by reflection;
					// whatever the menu does when it opens then runs before Enabled is checked and
					// the item is clicked.
					control.ContextMenu.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control.ContextMenu, new object[] { EventArgs.Empty });
					Assert.True(item.Enabled, caption + " is disabled");
					item.PerformClick();
					// Lets messages that the command posted run before the caller asserts on their
					// effects.
					Application.DoEvents();
					return;
				}
			throw new Exception("no context menu item " + caption);
		}

		/// <summary>
		/// Depth-first in tree order, parent before children; with duplicate labels the first one
		/// met wins, and null means no match.
		/// </summary>
		static TreeNode NodeOf(TreeNodeCollection nodes, string label)
		{
			foreach (TreeNode n in nodes)
			{
				if (n.Text == label)
					return n;
				TreeNode found = NodeOf(n.Nodes, label);
				if (found != null)
					return found;
			}
			return null;
		}

		// Selects the item in the project tree and runs a command of its context menu.
		static void TreeCommand(MainForm form, string label, string caption)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			TreeNode node = NodeOf(tree.Nodes, label);
			Assert.True(node != null, "no tree node " + label);
			// Selecting the node first makes it the item the context-menu command acts on.
			tree.SelectedNode = node;
			ContextCommand(tree, caption);
		}

		// Shows the process flow, selects the item in it and runs a command of its context menu.
		static void FlowCommand(MainForm form, string label, string caption)
		{
			// Brings the flow pane forward so the list belongs to a pane that is shown.
			ClickMenu(form, "View", "Process Flow");
			ListView items = MainWindowTests.Find<ListView>(Field<ProcessFlowView>(form, "pcsFlowView"));
			ListViewItem found = null;
			// With duplicate labels the last item wins.
			foreach (ListViewItem item in items.Items)
				if (item.Text == label)
					found = item;
			Assert.True(found != null, "no flow item " + label);
			found.Selected = true;
			ContextCommand(items, caption);
		}

		static string DataFile(string folder, string name)
		{
			// Two columns and three rows; the tests rely on the count 3 and on "Barbara" in the
			// third row.
			DataTable table = new DataTable(name);
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Age", typeof(double));
			table.Rows.Add("Alfred", 14.0);
			table.Rows.Add("Alice", 13.0);
			table.Rows.Add("Barbara", 13.0);
			string path = Path.Combine(folder, name + ".gds");
			DmBridge bridge = new DmBridge();
			// The bridge writes to the file named by ActiveDataSource, here <folder>/<name>.gds.
			bridge.ActiveDataSource = path;
			bridge.WriteTable(table);
			return path;
		}

		static string TextFile(string folder, string name, string text)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, text);
			return path;
		}

		static Element Add(MainForm form, string path)
		{
			// The form argument is not used here; the item is added through App.Util.
			Element e = App.Util.AddExistingItem(new GARRETRA.EG.Utilities.OpenName(path), OpenAs.Auto);
			Assert.NotNull(e);
			return e;
		}

		static EnhancedEditorView NewCode(MainForm form, string text)
		{
			ClickMenu(form, "File", "New", "Code");
			EnhancedEditorView view = Assert.IsType<EnhancedEditorView>(form.ActiveMdiChild);
			RichTextBox editor = MainWindowTests.Find<RichTextBox>(view);
			// The text is set directly, then the caret goes to the start and the editor takes
			// focus so Edit-menu commands act on it.
			editor.Text = text;
			editor.Select(0, 0);
			editor.Focus();
			return view;
		}

		static DataGridView Grid(MainForm form, string dataFile)
		{
			// The tree shows a data file by its name without extension, so class.gds is found as
			// "class".
			TreeCommand(form, Path.GetFileNameWithoutExtension(dataFile), "Open");
			GARRETRA.EG.ProjectElementViews.DataView view = Assert.IsType<GARRETRA.EG.ProjectElementViews.DataView>(form.ActiveMdiChild);
			DataGridView grid = MainWindowTests.Find<DataGridView>(view);
			// Focus is on the grid so the Data and Edit menus act on it.
			grid.Focus();
			return grid;
		}

		static void Answer(string caption, Action<Form> answer)
		{
			Ui.OnNextDialog(delegate (Form f) { return f.Text == caption && f.Visible; }, answer);
		}

		// Answers the next modal window with this caption (a document or tool window may have the same one).
		static void AnswerModal(string caption, DialogResult result)
		{
			// The Modal check excludes document or tool windows that share the caption.
			Ui.OnNextDialog(delegate (Form f) { return f.Modal && f.Text == caption; }, delegate (Form f) { f.DialogResult = result; });
		}

		static void TypeAndOk(Form dialog, string value)
		{
			// Only the dialog's top-level text boxes are filled, each with the same value; setting
			// DialogResult closes the modal dialog with OK.
			foreach (Control c in dialog.Controls)
				if (c is TextBox)
					c.Text = value;
			dialog.DialogResult = DialogResult.OK;
		}


		[Fact]
		public void ItemsOpenInTheirWindowsFromTreeAndFlowAndComeToTheFront()
		{
			Ui.Run(delegate
			{
				// A new folder per test keeps its files apart from every other test's files.
				string folder = NewFolder();
				MainForm form = OpenWithNewProject();
				EnhancedEditorView code = NewCode(form, "data a; x = 1; run;");
				string data = DataFile(folder, "class");
				Add(form, data);
				Add(form, TextFile(folder, "notes.txt", "first line\nsecond line"));
				// With no windows open, each later Open must either create a window or bring an
				// existing one forward.
				ClickMenu(form, "Window", "Close All");
				Assert.Empty(form.MdiChildren);

				DataGridView grid = Grid(form, data);
				Assert.Equal(3, grid.Rows.Count);
				Assert.Equal("Barbara", grid.Rows[2].Cells[0].Value);

				// Opening from the flow must also make the item the tree's active element, and
				// opening from the tree below the flow's, so the two panes follow each other.
				FlowCommand(form, "notes.txt", "Open");
				EnhancedEditorView text = Assert.IsType<EnhancedEditorView>(form.ActiveMdiChild);
				Assert.Equal("first line\nsecond line", text.EditorText);
				Assert.Same(text.Element, Field<ProjectTreeView>(form, "prjTreeView").ActiveElement);

				TreeCommand(form, code.Element.Label, "Open");
				EnhancedEditorView codeView = Assert.IsType<EnhancedEditorView>(form.ActiveMdiChild);
				Assert.Equal("data a; x = 1; run;", codeView.EditorText);
				Assert.Same(code.Element, Field<ProcessFlowView>(form, "pcsFlowView").ActiveElement);
				Form dataView = grid.FindForm();
				// Opening the data item again brings its existing window forward: the same form is
				// active and there are still three windows.
				TreeCommand(form, Path.GetFileNameWithoutExtension(data), "Open");
				Assert.Same(dataView, form.ActiveMdiChild);
				Assert.Equal(3, form.MdiChildren.Length);

				// The task list's "Code" link is clicked by raising OnLinkClicked with its first
				// link; that should open a fourth, empty code window.
				foreach (Control c in MainWindowTests.Find<XPTaskListCtl>(Field<Control>(form, "taskListView")).Controls)
					if (c is LinkLabel && c.Text == "Code")
						typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new LinkLabelLinkClickedEventArgs(((LinkLabel)c).Links[0]) });
				Assert.Equal(4, form.MdiChildren.Length);
				Assert.Equal("", Assert.IsType<EnhancedEditorView>(form.ActiveMdiChild).EditorText);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void ViewMenuShowsEachPaneShiftEscHidesTheActiveOneAndMaximizeWorkspaceToggles()
		{
			// Declared outside Ui.Run so the key press between the two runs can reach them.
			MainForm form = null;
			ProjectTreeView tree = null;
			Ui.Run(delegate
			{
				form = OpenWithNewProject();
				// Captions and pane fields go in pairs; the list ends by showing Binder List and
				// Server List again after other panes have taken their place.
				string[] captions = { "Server List", "Binder List", "Stored Processes", "What Is", "Task Status", "Process Flow", "Project Explorer", "Task List", "Binder List", "Server List" };
				string[] fields = { "serverView", "binderView", "storedProcessView", "helpView", "taskStatusView", "pcsFlowView", "prjTreeView", "taskListView", "binderView", "serverView" };
				for (int i = 0; i < captions.Length; i++)
				{
					ClickMenu(form, "View", captions[i]);
					form.Refresh();
					Assert.True(Shown(form, Field<Control>(form, fields[i])), captions[i] + " is not shown");
				}
				Control tl = Field<Control>(form, "taskListView");

				// View > Project Explorer must also give the tree focus, since Shift+Escape acts
				// on the active pane.
				tree = Field<ProjectTreeView>(form, "prjTreeView");
				ClickMenu(form, "View", "Project Explorer");
				Assert.True(tree.ContainsFocus);
			});
			// The real key press reaches the program only while the UI thread waits in its message
			// loop, so this runs between the two Ui.Run calls; the pane counts as hidden once it
			// has no form.
			Assert.True(Ui.Press(form, "shift+Escape", delegate { return tree.FindForm() == null; }), "the pane stays");
			Ui.Run(delegate
			{
				ClickMenu(form, "View", "Project Explorer");
				Assert.True(Shown(form, tree));

				// Maximizing the workspace takes the tree and the task list out of the window; a
				// second click puts both back into the main form.
				ClickMenu(form, "View", "Maximize Workspace");
				Assert.True(IsChecked(form, "View", "Maximize Workspace"));
				Assert.Null(tree.FindForm());
				Assert.Null(Field<Control>(form, "taskListView").FindForm());
				ClickMenu(form, "View", "Maximize Workspace");
				Assert.False(IsChecked(form, "View", "Maximize Workspace"));
				Assert.Same(form, tree.FindForm());
				Assert.Same(form, Field<Control>(form, "taskListView").FindForm());
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void WindowMenuTilesCascadesAndClosesAllAndDocumentsGoTabbedAndBack()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				// The test keeps this options object and changes TabbedDocuments on it later,
				// while the window runs.
				EGOptions options = new EGOptions();
				options.TabbedDocuments = false;
				MainForm form = OpenWithNewProject(options);
				// With no documents open, Close All is disabled.
				Assert.False(IsEnabled(form, "Window", "Close All"));
				NewCode(form, "one");
				NewCode(form, "two");
				Form[] docs = form.MdiChildren;
				Assert.Equal(2, docs.Length);

				// Tiled vertically the two documents sit side by side (same top), tiled
				// horizontally one above the other (same left), and cascaded they keep one size at
				// different places.
				ClickMenu(form, "Window", "Tile Vertically");
				Assert.Equal(docs[0].Top, docs[1].Top);
				Assert.NotEqual(docs[0].Left, docs[1].Left);
				ClickMenu(form, "Window", "Tile Horizontally");
				Assert.Equal(docs[0].Left, docs[1].Left);
				Assert.NotEqual(docs[0].Top, docs[1].Top);
				ClickMenu(form, "Window", "Cascade");
				Assert.NotEqual(docs[0].Location, docs[1].Location);
				Assert.Equal(docs[0].Size, docs[1].Size);

				options.TabbedDocuments = true;
				Application.DoEvents();
				// Idle lets the menus update for tabbed documents before their items are checked.
				Idle(form);
				// Item texts still hold their ampersands, hence "&Cascade".
				foreach (ToolStripItem item in MenuItem(form, "Window").DropDownItems)
					Assert.False(item.Available && item.Text == "&Cascade", "Cascade is offered for tabbed documents");
				Assert.Equal(FormWindowState.Maximized, form.ActiveMdiChild.WindowState);
				TabControl tabs = MainWindowTests.Find<Syncfusion.Windows.Forms.Tools.MDITabPanel>(form);
				Assert.Equal(2, tabs.TabCount);

				ClickMenu(form, "Window", "Close All");
				// The documents may close only after further messages, so this waits up to five
				// seconds.
				Assert.True(Ui.WaitFor(delegate { return form.MdiChildren.Length == 0; }, 5000), "documents stay open");
				Assert.Equal(0, tabs.TabCount);
				Assert.False(IsEnabled(form, "Window", "Close All"));
				options.TabbedDocuments = false;
				Application.DoEvents();
				// Turning tabbed documents off again must remove the tab panel.
				Assert.Null(MainWindowTests.Find<Syncfusion.Windows.Forms.Tools.MDITabPanel>(form));
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void EditMenuActsOnTheEditorAndTheStatusBarShowsTheCaret()
		{
			Ui.Run(delegate
			{
				MainForm form = OpenWithNewProject();
				EnhancedEditorView view = NewCode(form, "");
				RichTextBox editor = MainWindowTests.Find<RichTextBox>(view);
				Assert.False(IsEnabled(form, "Edit", "Copy"));
				// Inserts at the caret as typing would; Undo must then empty the editor and Redo
				// bring the text back.
				editor.SelectedText = "hello world";
				Assert.True(IsEnabled(form, "Edit", "Undo"));
				ClickMenu(form, "Edit", "Undo");
				Assert.Equal("", editor.Text);
				ClickMenu(form, "Edit", "Redo");
				Assert.Equal("hello world", editor.Text);

				ClickMenu(form, "Edit", "Select All");
				// 11 is the length of "hello world".
				Assert.Equal(11, editor.SelectionLength);
				ClickMenu(form, "Edit", "Copy");
				// Pasting at the end doubles the text; cutting 0..6 removes "hello ", leaving
				// "worldhello world"; deleting 0..5 removes "world", leaving "hello world".
				editor.Select(11, 0);
				ClickMenu(form, "Edit", "Paste");
				Assert.Equal("hello worldhello world", editor.Text);
				editor.Select(0, 6);
				ClickMenu(form, "Edit", "Cut");
				Assert.Equal("worldhello world", editor.Text);
				editor.Select(0, 5);
				ClickMenu(form, "Edit", "Delete");
				Assert.Equal("hello world", editor.Text);

				editor.Select(0, 0);
				ClickMenu(form, "Edit", "Find...");
				// The find dialog is taken as the form opened last.
				FindReplaceDialog find = Assert.IsType<FindReplaceDialog>(Application.OpenForms[Application.OpenForms.Count - 1]);
				// "WORLD" matches "world" at offset 6 with length 5, so the search ignores case
				// here.
				MainWindowTests.Find<TextBox>(find).Text = "WORLD";
				ClickButton(find, "Find Next");
				Assert.Equal(6, editor.SelectionStart);
				Assert.Equal(5, editor.SelectionLength);
				find.Close();
				editor.Focus();

				ClickMenu(form, "Edit", "Replace...");
				FindReplaceDialog replace = Assert.IsType<FindReplaceDialog>(Application.OpenForms[Application.OpenForms.Count - 1]);
				List<TextBox> boxes = new List<TextBox>();
				foreach (Control c in replace.Controls)
					if (c is TextBox)
						boxes.Add((TextBox)c);
				// The first text box is taken as the search text and the second as the
				// replacement, in the order of the dialog's Controls.
				boxes[0].Text = "o";
				boxes[1].Text = "0";
				// Replace All reports in a modal box captioned "Replace"; the answer is armed
				// first because the click waits inside that box.
				AnswerModal("Replace", DialogResult.OK);
				ClickButton(replace, "Replace All");
				Assert.Equal("hell0 w0rld", editor.Text);
				replace.Close();
				editor.Focus();

				editor.Text = "abc\ndefgh";
				editor.Select(7, 0);
				Assert.Equal("Ln 2, Col 4", Field<EGStatusBar>(form, "statusBar").Caret);

				ToolStripMenuItem copy = MenuItem(form, "Edit", "Copy");
				// Raising OnMouseEnter by reflection has the same effect as pointing at Copy,
				// which should put its description in the What Is pane.
				typeof(ToolStripItem).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(copy, new object[] { EventArgs.Empty });
				Assert.Equal("Copy the selection to the clipboard.", Field<HelpView>(form, "helpView").Message);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void DeletingFromTreeOrFlowAsksFirstAndClosesTheWindow()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				MainForm form = OpenWithNewProject();
				Element notes = Add(form, TextFile(folder, "notes.txt", "some text"));
				TreeCommand(form, "notes.txt", "Open");
				Assert.Single(form.MdiChildren);

				bool asked = false;
				// The first deletion is cancelled: the element must still be in the project and
				// its window open.
				Ui.OnNextDialog(delegate (Form f) { return f is DeleteItemsDlg; }, delegate (Form f) { asked = true; f.DialogResult = DialogResult.Cancel; });
				TreeCommand(form, "notes.txt", "Delete");
				Assert.True(asked, "no prompt");
				Assert.Same(notes, form.project.GetElement(notes.ID));
				Assert.Single(form.MdiChildren);

				asked = false;
				// The second, from the flow, is confirmed: the element leaves the project and its
				// window closes, possibly after further messages.
				Ui.OnNextDialog(delegate (Form f) { return f is DeleteItemsDlg; }, delegate (Form f) { asked = true; f.DialogResult = DialogResult.OK; });
				FlowCommand(form, "notes.txt", "Delete");
				Assert.True(asked, "no prompt");
				Assert.Null(form.project.GetElement(notes.ID));
				Assert.True(Ui.WaitFor(delegate { return form.MdiChildren.Length == 0; }, 5000), "the deleted item's window stays open");
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void EditDeleteAndFilePropertiesActOnTheItemSelectedInTreeOrFlow()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				MainForm form = OpenWithNewProject();
				Element notes = Add(form, TextFile(folder, "notes.txt", "some text"));
				Element other = Add(form, TextFile(folder, "other.txt", "more text"));
				ProjectTreeView tree = Field<ProjectTreeView>(form, "prjTreeView");
				ListView items = MainWindowTests.Find<ListView>(Field<ProcessFlowView>(form, "pcsFlowView"));
				List<string> shown = new List<string>();
				Action<Form> look = delegate (Form f) { shown.Add(f.Text); f.DialogResult = DialogResult.Cancel; };
				Action<Form> delete = delegate (Form f) { shown.Add("asked to delete"); f.DialogResult = DialogResult.OK; };

				ClickMenu(form, "View", "Project Explorer");
				// With the project's root node selected, Edit > Delete must be disabled.
				tree.SelectedNode = tree.Nodes[0];
				Assert.False(IsEnabled(form, "Edit", "Delete"));
				tree.SelectedNode = NodeOf(tree.Nodes, "notes.txt");
				// Properties is answered with Cancel and its caption recorded, so the order in
				// shown proves which item each command acted on.
				Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.ProjectElements.Forms.ElementPropForm; }, look);
				ClickMenu(form, "File", "Properties");
				// Focus does not come back to the tree by itself after a dialog here: the user's click.
				tree.Focus();
				Ui.OnNextDialog(delegate (Form f) { return f is DeleteItemsDlg; }, delete);
				ClickMenu(form, "Edit", "Delete");
				Assert.Null(form.project.GetElement(notes.ID));
				Assert.Null(NodeOf(tree.Nodes, "notes.txt"));

				ClickMenu(form, "View", "Process Flow");
				// After notes.txt is deleted, the flow holds only other.txt.
				Assert.Single(items.Items);
				items.Items[0].Selected = true;
				items.Focus();
				Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.ProjectElements.Forms.ElementPropForm; }, look);
				ClickMenu(form, "File", "Properties");
				items.Focus();
				Ui.OnNextDialog(delegate (Form f) { return f is DeleteItemsDlg; }, delete);
				ClickMenu(form, "Edit", "Delete");
				Assert.Null(form.project.GetElement(other.ID));
				Assert.Empty(items.Items);
				Assert.Null(NodeOf(tree.Nodes, "other.txt"));
				Assert.Equal(new string[] { "Properties - notes.txt", "asked to delete", "Properties - other.txt", "asked to delete" }, shown.ToArray());
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void DataMenuHidesShowsInsertsAndTogglesReadOnlyOnTheGrid()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				MainForm form = OpenWithNewProject();
				string data = DataFile(folder, "class");
				Add(form, data);
				ClickMenu(form, "Window", "Close All");
				DataGridView grid = Grid(form, data);
				// Data opens read-only, no row is hidden so Show is disabled, and nothing can be
				// undone yet.
				Assert.True(IsChecked(form, "Data", "Read-only"));
				Assert.False(IsEnabled(form, "Data", "Rows", "Show"));
				Assert.False(IsEnabled(form, "Edit", "Undo"));

				grid.CurrentCell = grid.Rows[1].Cells[0];
				// Hides the current row, row 1, then shows it again.
				ClickMenu(form, "Data", "Rows", "Hide");
				Assert.False(grid.Rows[1].Visible);
				ClickMenu(form, "Data", "Rows", "Show");
				Assert.True(grid.Rows[1].Visible);

				ClickMenu(form, "Data", "Read-only");
				Assert.False(grid.ReadOnly);
				Assert.False(IsChecked(form, "Data", "Read-only"));
				grid.CurrentCell = grid.Rows[0].Cells[1];
				// The answer types "Weight"; the column goes in at the current column, index 1,
				// before Age.
				Answer("Insert Column", delegate (Form f) { TypeAndOk(f, "Weight"); });
				ClickMenu(form, "Data", "Columns", "Insert...");
				Assert.Equal("Weight", grid.Columns[1].Name);
				grid.Rows[0].Cells[1].Value = "112.5";
				// Switching back to read-only with a change asks in a modal box captioned like the
				// data window; Yes saves it.
				AnswerModal(form.ActiveMdiChild.Text, DialogResult.Yes);
				ClickMenu(form, "Data", "Read-only");
				Assert.True(grid.ReadOnly);

				// Reading the file back shows that the new column and its value were written; the
				// value is compared as the string "112.5".
				DmBridge bridge = new DmBridge();
				bridge.ActiveDataSource = data;
				DataTable saved = bridge.ReadTable();
				Assert.Equal("Weight", saved.Columns[1].ColumnName);
				Assert.Equal("112.5", saved.Rows[0][1]);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void ActiveDataListPicksTheDataTheTasksUse()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				MainForm form = OpenWithNewProject();
				Element first = Add(form, DataFile(folder, "first"));
				Element second = Add(form, DataFile(folder, "second"));
				ToolStripComboBox combo = null;
				// Searches the toolstrips one level inside the form's controls for the combo box
				// whose BarItem tag has the ID DataActiveData.
				foreach (Control c in form.Controls)
					foreach (Control strip in c.Controls)
						if (strip is ToolStrip)
							foreach (ToolStripItem item in ((ToolStrip)strip).Items)
								if (item is ToolStripComboBox && ((BarItem)item.Tag).ID == "DataActiveData")
									combo = (ToolStripComboBox)item;
				Assert.NotNull(combo);
				// Idle lets the list fill; it lists both data items by their ParentedLabel.
				Idle(form);
				Assert.Equal(2, combo.Items.Count);
				// Choosing an entry makes that item the tree's active element.
				combo.SelectedIndex = combo.Items.IndexOf(first.ParentedLabel);
				Assert.Same(first, Field<ProjectTreeView>(form, "prjTreeView").ActiveElement);
				combo.SelectedIndex = combo.Items.IndexOf(second.ParentedLabel);
				Assert.Same(second, Field<ProjectTreeView>(form, "prjTreeView").ActiveElement);
				CloseMainWindow(form);
			});
		}

		[Fact]
		public void HtmlPdfAndRtfOpenInTheViewerTheirOptionsNameAndTheSystemViewerGetsTheFile()
		{
			Ui.Run(delegate
			{
				string folder = NewFolder();
				string opened = Path.Combine(folder, "opened.txt");
				// A shell script that writes its arguments to opened.txt stands in for a viewer;
				// chmod makes it executable, and its name lets it also be found on PATH later.
				string viewer = TextFile(folder, "xdg-open", "#!/bin/sh\necho \"$@\" > '" + opened + "'\n");
				System.Diagnostics.Process.Start("chmod", "+x '" + viewer + "'").WaitForExit();
				EGOptions options = new EGOptions();
				options.PdfViewer = ViewerType.PreferredViewer;
				options.PdfPreferredViewerPath = viewer;
				MainForm form = OpenWithNewProject(options);
				Add(form, TextFile(folder, "page.html", "<html><body><p>Hello page</p></body></html>"));
				Add(form, TextFile(folder, "report.pdf", "%PDF-1.4"));

				TreeCommand(form, "page.html", "Open");
				BrowserView page = Assert.IsType<BrowserView>(form.ActiveMdiChild);
				Assert.Contains("Hello page", MainWindowTests.Find<RichTextBox>(page).Text);

				// With the preferred viewer, opening the PDF starts the script and opens no
				// window, so only the HTML window remains.
				TreeCommand(form, "report.pdf", "Open");
				Assert.True(Ui.WaitFor(delegate { return File.Exists(opened); }, 5000), "the PDF viewer was not started");
				Assert.Contains(Path.Combine(folder, "report.pdf"), File.ReadAllText(opened));
				Assert.Single(form.MdiChildren);

				// The internal viewer asks first when the PDF control's key names no file.
				string key = @"SOFTWARE\Classes\CLSID\{CA8A9780-280D-11CF-A24D-444553540000}";
				Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key + @"\InprocServer32").Close();
				// Switches the running form's own options object, held in a private field, to the
				// internal viewer.
				Field<EGOptions>(form, "options").PdfViewer = ViewerType.InternalViewer;
				bool asked = false;
				// The question carries the program's name as caption and is answered No; the key
				// is removed in finally so later tests do not see it even if Open throws.
				Answer(Field<string>(form, "appName"), delegate (Form f) { asked = true; f.DialogResult = DialogResult.No; });
				try
				{
					TreeCommand(form, "report.pdf", "Open");
				}
				finally
				{
					Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key, false);
				}
				Assert.True(asked, "no question about the missing PDF viewer");
				// Answering No opens no window.
				Assert.Single(form.MdiChildren);

				Add(form, TextFile(folder, "letter.rtf", "{\\rtf1\\ansi Hello letter\\par}"));
				TreeCommand(form, "letter.rtf", "Open");
				OfficeDocView letter = Assert.IsType<OfficeDocView>(form.ActiveMdiChild);
				Assert.Contains("Hello letter", MainWindowTests.Find<RichTextBox>(letter).Text);

				// Removing the earlier output means the wait below sees only the system viewer's
				// run.
				File.Delete(opened);
				string path = Environment.GetEnvironmentVariable("PATH");
				// Putting the folder first on PATH (Unix separator ":") makes the script the
				// xdg-open that is found; PATH is restored in finally.
				Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
				try
				{
					TreeCommand(form, "page.html", "Open With System Viewer");
					Assert.True(Ui.WaitFor(delegate { return File.Exists(opened); }, 5000), "the system viewer was not started");
					Assert.Contains(Path.Combine(folder, "page.html"), File.ReadAllText(opened));
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", path);
				}
				CloseMainWindow(form);
			});
		}
	}
}
