/*
 * Drives the OLAP features of the main window against a local cube server that each test sets up
 * for itself. UseCubeServer writes a cube file and a settings file and points
 * MetadataServer.SettingsPath at them. WithCube then opens a main window with a new project, opens
 * the cube through the login dialog and the project tree, and runs the test. Afterwards it closes
 * the window, resets the settings path and deletes the folder. Crosstab turns the grid into one
 * string, so a whole layout is checked in one assertion, and SelectRow sets the current cell that
 * the cube menu items act on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GARRETRA.EG.Controls.EGProjectTreeView;
using GARRETRA.EG.DataAccess.OpenDialogs;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.SEGuide.Forms;
using Interop.GARRETRAMetadata;
using Xunit;
using static GARRETRA.EG.SEGuide.Tests.Steps;

namespace GARRETRA.EG.SEGuide.Tests
{
	public class OlapTests
	{
		/// <summary>
		/// Two dimensions and two measures over five fact rows; Geography has the levels Region
		/// then City, so East and West each have cities to drill into. Summed by Region and
		/// Product, Sales are East 10+6=16 Apples and 4 Pears, West 3 Apples (Reno) and 7 Pears
		/// (Denver), the numbers the tests expect.
		/// </summary>
		const string CubeText =
			"dimension Geography: Region, City\n" +
			"dimension Product: Product\n" +
			"measure Sales\n" +
			"measure Units\n" +
			"data\n" +
			"Region,City,Product,Sales,Units\n" +
			"East,Boston,Apples,10,4\n" +
			"East,Boston,Pears,4,2\n" +
			"East,Albany,Apples,6,4\n" +
			"West,Denver,Pears,7,7\n" +
			"West,Reno,Apples,3,3\n";

		// A server of its own (settings file and root folder) holding the cube "Sales".
		static string UseCubeServer()
		{
			// A Guid in the "N" format gives 32 hex digits without hyphens, so each run gets a
			// folder of its own and no test reads another's cube.
			string folder = Path.Combine(Path.GetTempPath(), "olap" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "Root"));
			File.WriteAllText(Path.Combine(folder, "Root", "Sales.cube"), CubeText);
			string settings = Path.Combine(folder, "servers.xml");
			// Names the server OlapSrv that the login dialog offers and sets its root to "Root",
			// the folder that holds Sales.cube.
			File.WriteAllText(settings, "<metadata repository=\"Local\"><server name=\"OlapSrv\" root=\"Root\" local=\"true\" /></metadata>");
			// SettingsPath is static, so every caller sets it back to null when done, as WithCube
			// and the login test do in their finally blocks.
			MetadataServer.SettingsPath = settings;
			return folder;
		}

		/// <summary>
		/// Collects every control of type T under parent, depth first, with each control before its
		/// own children; unlike MainWindowTests.Find it keeps all matches, not just the first.
		/// </summary>
		internal static List<T> All<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control c in parent.Controls)
			{
				if (c is T)
					found.Add((T)c);
				found.AddRange(All<T>(c));
			}
			return found;
		}

		// File > Open > OLAP Cube, pick the cube; it joins the project and opens from the tree.
		static MDDBView OpenCube(MainForm form)
		{
			// The login dialog is modal, so its answer is armed before the click that opens it;
			// the click returns only after the handler has pressed OK.
			Ui.OnNextDialog(delegate (Form f) { return f is OLAPLoginDialog; }, delegate (Form f)
			{
				ComboBox servers = MainWindowTests.Find<ComboBox>(f);
				servers.SelectedItem = "OlapSrv";
				ListBox cubes = MainWindowTests.Find<ListBox>(f);
				cubes.SelectedItem = "Sales";
				ClickButton(f, "OK");
			});
			ClickBarItem(form, "mnuFileOpenOLAPCube");
			Cube cube = null;
			// If the project held several cubes the last one listed would be taken; a new project
			// holds only this one.
			foreach (Element e in form.project.GetElementList())
				if (e is Cube)
					cube = (Cube)e;
			Assert.NotNull(cube);
			Assert.Equal("Sales(Cubes)", cube.Label);
			ProjectTreeView tree = SelectInTree(form, cube.Label);
			// OnKeyDown is protected, so reflection sends the Enter key a user would press on the
			// selected node, which opens the cube in a view.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new KeyEventArgs(Keys.Enter) });
			MDDBView view = form.ActiveMdiChild as MDDBView;
			Assert.NotNull(view);
			// Focusing the grid makes this cube view the focused one, which the OLAP menu items
			// act on and follow.
			MainWindowTests.Find<DataGridView>(view).Focus();
			return view;
		}

		// The crosstab as text: "row: cell cell" per line, the header line first.
		static string Crosstab(MDDBView view)
		{
			DataGridView grid = MainWindowTests.Find<DataGridView>(view);
			List<string> lines = new List<string>();
			List<string> head = new List<string>();
			foreach (DataGridViewColumn c in grid.Columns)
				head.Add(c.HeaderText.Trim());
			// The header line has no row label; with rows East and West and columns Apples and
			// Pears the result is "Apples Pears|East: 16 4|West: 3 7".
			lines.Add(string.Join(" ", head.ToArray()));
			foreach (DataGridViewRow r in grid.Rows)
			{
				List<string> cells = new List<string>();
				foreach (DataGridViewCell c in r.Cells)
					cells.Add(Convert.ToString(c.Value));
				// Each row line is its trimmed header cell, a colon, then its cell values in
				// column order; Convert.ToString turns an empty cell into an empty string.
				lines.Add(Convert.ToString(r.HeaderCell.Value).Trim() + ": " + string.Join(" ", cells.ToArray()));
			}
			return string.Join("|", lines.ToArray());
		}

		/// <summary>
		/// Sets the current cell to the first cell of the row whose trimmed header equals member;
		/// with no such row the current cell stays where it was, and if two rows matched the later
		/// one would win.
		/// </summary>
		static void SelectRow(MDDBView view, string member)
		{
			DataGridView grid = MainWindowTests.Find<DataGridView>(view);
			foreach (DataGridViewRow r in grid.Rows)
				if (Convert.ToString(r.HeaderCell.Value).Trim() == member)
					grid.CurrentCell = r.Cells[0];
		}

		// Runs the test on a main window with the cube open in its view.
		static void WithCube(Action<MainForm, MDDBView> test)
		{
			// The server is set up before Ui.Run and removed after it, so the cube file is in
			// place for the whole life of the window and is deleted even when the test fails.
			string folder = UseCubeServer();
			try
			{
				Ui.Run(delegate
				{
					MainForm form = OpenWithNewProject();
					try
					{
						test(form, OpenCube(form));
					}
					finally
					{
						// Closes the window even when the test throws, so a failed test does not
						// leave it open for the next one.
						CloseMainWindow(form);
					}
				});
			}
			finally
			{
				MetadataServer.SettingsPath = null;
				Directory.Delete(folder, true);
			}
		}

		// Answers the next ViewInputDialog with this caption: the value it shows comes back, and
		// the given value (null: cancel) is entered.
		static string[] AnswerInput(string caption, string value)
		{
			// The one-element array is returned before the dialog appears and the handler fills
			// shown[0] later, so callers read it only after the click that opens the dialog.
			string[] shown = new string[1];
			Ui.OnNextDialog(delegate (Form f) { return f is ViewInputDialog && f.Text == caption; }, delegate (Form f)
			{
				TextBox box = MainWindowTests.Find<TextBox>(f);
				shown[0] = box.Text;
				if (value == null)
					ClickButton(f, "Cancel");
				else
				{
					box.Text = value;
					ClickButton(f, "OK");
				}
			});
			return shown;
		}

		[Fact]
		public void DrillExpandAndCollapseShowTheLevelsBelowAMember()
		{
			WithCube(delegate (MainForm form, MDDBView view)
			{
				// At the top level East has 16 Apples (Boston 10 + Albany 6) and 4 Pears. Drilling
				// into East replaces the rows with its cities in name order; Albany has no Pears
				// fact, so its cell shows 0.
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));
				SelectRow(view, "East");
				ClickBarItem(form, "mnuCubeDrillDown");
				Assert.Equal("Apples Pears|Albany: 6 0|Boston: 10 4", Crosstab(view));
				ClickBarItem(form, "mnuCubeDrillUp");
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));

				// Expand, unlike Drill Down, keeps East and puts its cities right after it;
				// Collapse on East takes them out again.
				SelectRow(view, "East");
				ClickBarItem(form, "mnuCubeExpand");
				Assert.Equal("Apples Pears|East: 16 4|Albany: 6 0|Boston: 10 4|West: 3 7", Crosstab(view));
				SelectRow(view, "East");
				ClickBarItem(form, "mnuCubeCollapse");
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));

				// Expand All opens every region at once: Denver has only Pears (7) and Reno only
				// Apples (3).
				ClickBarItem(form, "mnuCubeExpandAll");
				Assert.Equal("Apples Pears|East: 16 4|Albany: 6 0|Boston: 10 4|West: 3 7|Denver: 0 7|Reno: 3 0", Crosstab(view));
				ClickBarItem(form, "mnuCubeCollapseAll");
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));
			});
		}

		[Fact]
		public void PivotLayoutIsolateExcludeAndFilterChangeTheAxesAndTheMdx()
		{
			WithCube(delegate (MainForm form, MDDBView view)
			{
				// View MDX shows its text in an input dialog captioned MDX; cancelling leaves the
				// view as it was, and the text shown comes back in mdx[0].
				string[] mdx = AnswerInput("MDX", null);
				ClickBarItem(form, "mnuCubeViewMDX");
				Assert.Contains("{[Product].[Apples], [Product].[Pears]} ON COLUMNS", mdx[0]);
				Assert.Contains("{[Geography].[East], [Geography].[West]} ON ROWS", mdx[0]);
				Assert.Contains("FROM [Sales]", mdx[0]);

				// Pivot swaps the axes, so the same sums appear transposed, with Product on the
				// rows and the regions as columns.
				ClickBarItem(form, "mnuCubePivot");
				Assert.Equal("East West|Apples: 16 3|Pears: 4 7", Crosstab(view));
				mdx = AnswerInput("MDX", null);
				ClickBarItem(form, "mnuCubeViewMDX");
				Assert.Contains("{[Geography].[East], [Geography].[West]} ON COLUMNS", mdx[0]);
				Assert.Contains("{[Product].[Apples], [Product].[Pears]} ON ROWS", mdx[0]);

				// The layout designer puts Geography back on the rows.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Layout"; }, delegate (Form f)
				{
					List<ComboBox> boxes = All<ComboBox>(f);
					// The box without a "(none)" entry that lists Geography gets Geography, and
					// the box offering "(none)" gets Product; after OK the grid matches the layout
					// from before the pivot.
					boxes.Find(delegate (ComboBox b) { return !b.Items.Contains("(none)") && b.Items.Contains("Geography"); }).SelectedItem = "Geography";
					boxes.Find(delegate (ComboBox b) { return b.Items.Contains("(none)"); }).SelectedItem = "Product";
					ClickButton(f, "OK");
				});
				ClickBarItem(form, "mnuCubeViewDesigner");
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));

				// Isolate on West shows only that row; a second Isolate on the same row brings the
				// other members back.
				SelectRow(view, "West");
				ClickBarItem(form, "mnuCubeIsolateMember");
				Assert.Equal("Apples Pears|West: 3 7", Crosstab(view));
				SelectRow(view, "West");
				ClickBarItem(form, "mnuCubeIsolateMember");
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));

				// Exclude takes East off the rows and also out of the generated MDX.
				SelectRow(view, "East");
				ClickBarItem(form, "mnuCubeExcludeMember");
				Assert.Equal("Apples Pears|West: 3 7", Crosstab(view));
				mdx = AnswerInput("MDX", null);
				ClickBarItem(form, "mnuCubeViewMDX");
				Assert.DoesNotContain("East", mdx[0]);

				// The filter keeps only Apples facts, and with East still excluded just West's 3
				// remains, in a single column.
				AnswerInput("Filter", "Product = 'Apples'");
				ClickBarItem(form, "mnuCubeFilter");
				Assert.Equal("Apples|West: 3", Crosstab(view));
			});
		}

		[Fact]
		public void CreateMeasureBookmarkManagerAndGraph()
		{
			WithCube(delegate (MainForm form, MDDBView view)
			{
				// The bookmark is taken before any measure is added, so it holds the plain Sales
				// layout that is restored later.
				AnswerInput("Bookmark", "Start");
				ClickBarItem(form, "mnuCubeBookmark");

				// Create Measure asks for a name, then for its expression.
				AnswerNameThenText("Create Measure", "Double", "Sales * 2");
				ClickBarItem(form, "mnuCubeCreateMeasure");
				// The new measure is shown in place of Sales: 16*2=32, 4*2=8, 3*2=6, 7*2=14.
				Assert.Equal("Apples Pears|East: 32 8|West: 6 14", Crosstab(view));
				// A ratio is worked out from the cell's sums (16 / 8), drilled or not; a cell with no facts holds 0.
				AnswerNameThenText("Create Measure", "Price", "Sales / Units");
				ClickBarItem(form, "mnuCubeCreateMeasure");
				SelectRow(view, "East");
				ClickBarItem(form, "mnuCubeExpand");
				// Price per cell: East Apples 16/8=2, East Pears 4/2=2, Albany Apples 6/4=1.5,
				// Boston Apples 10/4=2.5, Boston Pears 4/2=2, West 3/3=1 and 7/7=1.
				Assert.Equal("Apples Pears|East: 2 2|Albany: 1.5 0|Boston: 2.5 2|West: 1 1", Crosstab(view));

				// The view manager lists the bookmark; choosing it brings its view back.
				ClickBarItem(form, "mnuCubeViewManager");
				// The view manager is the list box inside the cube view, made visible by the menu
				// item.
				ListBox manager = MainWindowTests.Find<ListBox>(view);
				Assert.True(manager.Visible);
				Assert.Equal(new object[] { "Start" }, manager.Items.Cast<object>().ToArray());
				manager.SelectedIndex = 0;
				// OnDoubleClick is protected, so reflection raises the double click a user would
				// give the selected bookmark.
				typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { EventArgs.Empty });
				Assert.Equal("Apples Pears|East: 16 4|West: 3 7", Crosstab(view));

				// The graph is the first Panel found in the view; it starts hidden and the View
				// Graph item shows it.
				Panel graph = MainWindowTests.Find<Panel>(view);
				Assert.False(graph.Visible);
				ClickBarItem(form, "mnuCubeViewGraph");
				Assert.True(graph.Visible);
				// The check mark on the menu item is brought up to date on an idle pass, so Idle
				// runs before the item is read through its private field.
				Idle(form);
				Assert.True(((Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)typeof(MainForm).GetField("mnuCubeViewGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Checked);
			});
		}

		// The user's click on the item's node in the project tree.
		static ProjectTreeView SelectInTree(MainForm form, string label)
		{
			ProjectTreeView tree = MainWindowTests.Find<ProjectTreeView>(form);
			// Clearing the selection first makes the assertion fail when no node directly under
			// the project root carries the label, instead of passing on an earlier selection.
			tree.SelectedNode = null;
			foreach (TreeNode node in tree.Nodes[0].Nodes)
				if (node.Text == label)
					tree.SelectedNode = node;
			Assert.NotNull(tree.SelectedNode);
			return tree;
		}

		[Fact]
		public void ATaskOrAQueryOnTheCubeTakesASliceOfIt()
		{
			WithCube(delegate (MainForm form, MDDBView view)
			{
				string shown = null;
				// The task's dialog is cancelled after its label text is kept, yet the slice it
				// was given stays in the project.
				Ui.OnNextDialog(delegate (Form f) { return f.Text == "Summary Statistics"; }, delegate (Form f)
				{
					shown = MainWindowTests.Find<Label>(f).Text;
					ClickButton(f, "Cancel");
				});
				ClickMenu(form, "Summarize", "Summary Statistics...");
				Cube cube = (Cube)view.Element;
				// Single throws unless exactly one slice exists, so one extra slice per task run
				// would fail the test.
				CubeSlice slice = form.project.GetElementList().OfType<CubeSlice>().Single();
				Assert.Equal(cube.ID, slice.Parent);
				// The slice holds the five fact rows of CubeText, read back through its data
				// model.
				Assert.Equal(5, ((GARRETRA.EG.DataAccess.DmBridgeToCom.DmBridge)slice.DataModel).ReadTable().Rows.Count);
				Assert.Contains("OlapSrv_Sales.gds", shown);

				SelectInTree(form, cube.Label);
				List<string> tables = new List<string>(), columns = new List<string>();
				// The query builder offers the slice as its only table, with the cube's columns in
				// the order of the data header.
				Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.ProjectElements.Forms.QueryBuilder; }, delegate (Form f)
				{
					foreach (object o in MainWindowTests.Find<ListBox>(f).Items)
						tables.Add(((Element)o).Label);
					foreach (object o in MainWindowTests.Find<CheckedListBox>(f).Items)
						columns.Add((string)o);
					ClickButton(f, "Cancel");
				});
				ClickBarItem(form, "mnuQueryCreateActiveData");
				Assert.Equal(new string[] { "Sales(Cubes) slice" }, tables.ToArray());
				Assert.Equal(new string[] { "Region", "City", "Product", "Sales", "Units" }, columns.ToArray());
			});
		}

		/// <summary>
		/// Reads a private instance field of the main window by name; GetField returns null for an
		/// unknown name, so a wrong name ends in a NullReferenceException.
		/// </summary>
		static T Field<T>(MainForm form, string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// The OLAP menu follows the focused cube view: Drill Down needs a member with a level
		// below, Drill Up a drilled axis; without a cube view every item is off.
		[Fact]
		public void OlapMenuItemsFollowWhatTheFocusedCubeViewCanDo()
		{
			WithCube(delegate (MainForm form, MDDBView view)
			{
				Syncfusion.Windows.Forms.Tools.XPMenus.BarItem down = Field<Syncfusion.Windows.Forms.Tools.XPMenus.BarItem>(form, "mnuCubeDrillDown");
				Syncfusion.Windows.Forms.Tools.XPMenus.BarItem up = Field<Syncfusion.Windows.Forms.Tools.XPMenus.BarItem>(form, "mnuCubeDrillUp");
				Syncfusion.Windows.Forms.Tools.XPMenus.BarItem pivot = Field<Syncfusion.Windows.Forms.Tools.XPMenus.BarItem>(form, "mnuCubePivot");
				// East has the City level below it, so Drill Down is on, while Drill Up is off
				// because nothing is drilled yet.
				SelectRow(view, "East");
				MainWindowTests.Find<DataGridView>(view).Focus();
				Idle(form);
				Assert.True(down.Enabled);
				Assert.False(up.Enabled);
				Assert.True(pivot.Enabled);

				// After drilling into East the rows are cities, the lowest level, so Drill Down
				// turns off and Drill Up turns on.
				ClickBarItem(form, "mnuCubeDrillDown");
				SelectRow(view, "Boston");
				Idle(form);
				Assert.False(down.Enabled);
				Assert.True(up.Enabled);

				// With the only cube view closed, no item of the OLAP menu stays enabled.
				view.Close();
				Idle(form);
				Assert.False(down.Enabled || up.Enabled || pivot.Enabled);
			});
		}

		[Fact]
		public void CancelledLoginAddsNothingAndACubeGoneFromTheServerShowsTheOpenError()
		{
			// Sets up the server itself instead of using WithCube, because the login must be
			// cancelled before any cube is open.
			string folder = UseCubeServer();
			try
			{
				Ui.Run(delegate
				{
					MainForm form = OpenWithNewProject();
					Ui.OnNextDialog(delegate (Form f) { return f is OLAPLoginDialog; }, delegate (Form f) { ClickButton(f, "Cancel"); });
					ClickBarItem(form, "mnuFileOpenOLAPCube");
					Assert.Empty(form.project.GetElementList().OfType<Cube>());

					MDDBView view = OpenCube(form);
					view.Close();
					// Deleting the cube file while the project still lists the cube makes the next
					// open fail.
					File.Delete(Path.Combine(folder, "Root", "Sales.cube"));
					string shown = null;
					Ui.OnNextDialog(delegate (Form f) { return f is GARRETRA.EG.Utilities.UtilErrorDialog; }, delegate (Form f)
					{
						// The label and the text box are read together, so the two checks below
						// may match either part.
						shown = MainWindowTests.Find<Label>(f).Text + MainWindowTests.Find<TextBox>(f).Text;
						f.Close();
					});
					ProjectTreeView tree = SelectInTree(form, "Sales(Cubes)");
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new KeyEventArgs(Keys.Enter) });
					Assert.Contains("The cube Sales(Cubes) could not be opened.", shown);
					Assert.Contains("does not exist", shown);
					// A failed open leaves no cube view as the active child.
					Assert.Null(form.ActiveMdiChild);
					CloseMainWindow(form);
				});
			}
			finally
			{
				MetadataServer.SettingsPath = null;
				Directory.Delete(folder, true);
			}
		}
	}
}
