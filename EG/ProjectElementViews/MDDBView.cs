/*
 * Copies an OLAP cube's fact rows into a DataTable and shows them as a crosstab. Each cell totals
 * a measure over the facts that match both its row member path and its column member path. Every
 * command updates the view state and then calls Rebuild, which refilters the facts, rebuilds both
 * axes' items and recreates the grid. Member paths are string arrays, and their Sep-joined keys
 * fill each axis's Expanded and Excluded sets. Computed measures are worked out by a one-row
 * DataTable from the summed cube measures.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using GARRETRA.EG.OLAP;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// A crosstab of an OLAP cube: one dimension down the rows, one across the columns, one
	// measure summed in the cells. Members can be drilled into, expanded, isolated or excluded.
	public class MDDBView : ElementView, IMDDBCommands, ICodeCommands, IEditCommands
	{
		/// <summary>
		/// Separator for Key: a path's key is its members joined with this character.
		/// </summary>
		private const char Sep = '\u0001';

		// One axis of the crosstab.
		private class Axis
		{
			/// <summary>
			/// Index into the cube's dimensions. -1 means no dimension; the axis then has one empty
			/// item, shown with the measure's name.
			/// </summary>
			public int Dim = -1;
			/// <summary>
			/// The members drilled into; only members below this path are listed.
			/// </summary>
			public ArrayList Path = new ArrayList();
			/// <summary>
			/// Keys of members whose children are listed beneath them. Values are unused; these
			/// tables act as sets.
			/// </summary>
			public Hashtable Expanded = new Hashtable();
			public Hashtable Excluded = new Hashtable();
			/// <summary>
			/// Key of the one member shown together with its ancestors and descendants, or null to
			/// show all members.
			/// </summary>
			public string Isolated;
			/// <summary>
			/// Rebuilt by every Rebuild; each entry is a string[] member path, in display order.
			/// </summary>
			public ArrayList Items = new ArrayList();

			public Axis(int dim)
			{
				Dim = dim;
			}

			/// <summary>
			/// Copies the view state but not Items, which Rebuild recomputes. Bookmarks rely on
			/// these copies, so later changes to an axis do not reach a stored one.
			/// </summary>
			public Axis Clone()
			{
				Axis a = new Axis(Dim);
				a.Path = (ArrayList)Path.Clone();
				a.Expanded = (Hashtable)Expanded.Clone();
				a.Excluded = (Hashtable)Excluded.Clone();
				a.Isolated = Isolated;
				return a;
			}
		}

		private OlapCube cube;
		/// <summary>
		/// A copy of the cube's facts, so created measures add columns here without changing the
		/// cube's own table.
		/// </summary>
		private DataTable facts;
		/// <summary>
		/// Cube measures come first, then created ones in order. The list only grows, so a stored
		/// index stays valid.
		/// </summary>
		private ArrayList measures = new ArrayList();
		// One row: a cell's sums of the cube's measures, and the computed measures worked out from them.
		private DataTable cell = new DataTable();
		/// <summary>
		/// Index into measures; at or past cube.Measures.Length it names a computed measure.
		/// </summary>
		private int measure;
		/// <summary>
		/// A DataTable.Select expression; empty means all facts.
		/// </summary>
		private string filter = string.Empty;
		private Axis rows;
		private Axis cols;
		/// <summary>
		/// True only during ExpandAll's Rebuild; it makes AddMembers mark every member that has a
		/// lower level as expanded.
		/// </summary>
		private bool expandingAll;
		private bool hasHighlight;
		private double highlight;
		private SortedList bookmarks = new SortedList();
		/// <summary>
		/// Which axis the member commands act on; focusColumn is the clicked column's index, or -1.
		/// </summary>
		private bool focusOnColumns;
		private int focusColumn = -1;

		private DataGridView grid;
		private Panel graph;
		private ListBox manager;

		public MDDBView(Element element, EGOptions options) : base(element)
		{
			ProjectElements.Cube cubeElement = element as ProjectElements.Cube;
			if (cubeElement == null)
			{
				throw new ViewException("\"" + element.Label + "\" is not an OLAP cube.");
			}
			try
			{
				cube = OlapCube.Open(cubeElement.Server, cubeElement.CubeName);
			}
			catch (Exception e)
			{
				throw new ViewException(e.Message, e);
			}
			// Without at least one dimension and one measure there is nothing to cross-tabulate.
			if (cube.Dimensions.Length == 0 || cube.Measures.Length == 0)
			{
				throw new ViewException("The cube \"" + cube.Name + "\" has no dimensions or no measures.");
			}
			facts = cube.Facts.Copy();
			measures.AddRange(cube.Measures);
			foreach (string m in cube.Measures)
			{
				cell.Columns.Add(m, typeof(double));
			}
			// The single row that computed-measure expressions read from.
			cell.Rows.Add(cell.NewRow());
			rows = new Axis(0);
			// A cube with one dimension gets rows only; the column axis then shows just the
			// measure.
			cols = new Axis(cube.Dimensions.Length > 1 ? 1 : -1);

			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersWidth = 220;
			grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			grid.CellClick += new DataGridViewCellEventHandler(OnCellClick);
			grid.RowHeaderMouseClick += new DataGridViewCellMouseEventHandler(OnRowHeaderClick);
			grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(OnColumnHeaderClick);
			grid.CellDoubleClick += new DataGridViewCellEventHandler(OnCellDoubleClick);

			graph = new Panel();
			graph.Dock = DockStyle.Bottom;
			graph.Height = 160;
			graph.BackColor = Color.White;
			graph.Visible = false;
			graph.Paint += new PaintEventHandler(OnGraphPaint);

			manager = new ListBox();
			manager.Dock = DockStyle.Right;
			manager.Width = 150;
			manager.Visible = false;
			manager.DoubleClick += new EventHandler(OnBookmarkChosen);

			this.Controls.Add(grid);
			this.Controls.Add(graph);
			this.Controls.Add(manager);
			Rebuild();
		}

		#region Building the crosstab
		private string[] Levels(int dim)
		{
			return cube.Dimensions[dim].Levels;
		}

		private static string Key(string[] members)
		{
			return string.Join(Sep.ToString(), members);
		}

		/// <summary>
		/// True when one key equals the other or lies above or below it. With Europe/France
		/// isolated, Europe and Europe/France/Paris are related but Europe/Spain is not. Appending
		/// Sep keeps Euro from matching Europe.
		/// </summary>
		private static bool Related(string key, string other)
		{
			return key == other || key.StartsWith(other + Sep) || other.StartsWith(key + Sep);
		}

		/// <summary>
		/// Compares only the first members.Length levels, as invariant strings, so an empty path
		/// matches every row.
		/// </summary>
		private static bool Matches(DataRow row, string[] levels, string[] members)
		{
			for (int i = 0; i < members.Length; i++)
			{
				if (Convert.ToString(row[levels[i]], CultureInfo.InvariantCulture) != members[i])
				{
					return false;
				}
			}
			return true;
		}

		private void BuildItems(Axis axis, DataRow[] data)
		{
			axis.Items.Clear();
			// An axis with no dimension still yields one item, so the grid gets one column or row.
			if (axis.Dim < 0)
			{
				axis.Items.Add(new string[0]);
				return;
			}
			AddMembers(axis, data, Levels(axis.Dim), (string[])axis.Path.ToArray(typeof(string)));
		}

		/// <summary>
		/// Lists, in sorted order, the distinct members at the level below prefix among the facts
		/// that match prefix. Each path is added unless it is excluded or outside the isolated
		/// branch. An expanded member's children follow it at once, so Items come out depth-first;
		/// an excluded member is skipped before the recursion, which hides its children too.
		/// Example: with members Asia and Europe and Europe expanded, the items are Asia, Europe,
		/// Europe/France, Europe/Spain.
		/// </summary>
		private void AddMembers(Axis axis, DataRow[] data, string[] levels, string[] prefix)
		{
			int level = prefix.Length;
			if (level >= levels.Length)
			{
				return;
			}
			SortedList members = new SortedList();
			foreach (DataRow row in data)
			{
				if (Matches(row, levels, prefix))
				{
					members[Convert.ToString(row[levels[level]], CultureInfo.InvariantCulture)] = null;
				}
			}
			foreach (string member in members.Keys)
			{
				string[] path = new string[level + 1];
				prefix.CopyTo(path, 0);
				path[level] = member;
				string key = Key(path);
				if (axis.Excluded.ContainsKey(key) || (axis.Isolated != null && !Related(key, axis.Isolated)))
				{
					continue;
				}
				axis.Items.Add(path);
				// Expand All leaves its marks in Expanded, so the tree stays open after the flag
				// is cleared. The last level is never marked, since it has no children.
				if (expandingAll && level + 1 < levels.Length)
				{
					axis.Expanded[key] = null;
				}
				if (axis.Expanded.ContainsKey(key))
				{
					AddMembers(axis, data, levels, path);
				}
			}
		}

		private string MeasureName
		{
			get { return (string)measures[measure]; }
		}

		// The cube's measures are summed over the cell's facts; a computed measure is worked out
		// from those sums. A cell with no facts holds 0.
		private double Sum(DataRow[] data, string[] rowPath, string[] colPath)
		{
			// Sums every cube measure in the same order as the cell table's first columns, so
			// index m lines up with cell column m.
			double[] sums = new double[cube.Measures.Length];
			bool any = false;
			string[] rowLevels = rows.Dim < 0 ? null : Levels(rows.Dim);
			string[] colLevels = cols.Dim < 0 ? null : Levels(cols.Dim);
			foreach (DataRow row in data)
			{
				// A null level list means the axis has no dimension and puts no condition on the
				// facts.
				if ((rowLevels == null || Matches(row, rowLevels, rowPath)) && (colLevels == null || Matches(row, colLevels, colPath)))
				{
					any = true;
					for (int m = 0; m < sums.Length; m++)
					{
						object v = row[cube.Measures[m]];
						if (v != DBNull.Value)
						{
							sums[m] += Convert.ToDouble(v, CultureInfo.InvariantCulture);
						}
					}
				}
			}
			// A cube measure is returned directly. A computed one is read from the cell row after
			// the sums are written in, so ratios are taken of the sums. For Revenue / Units over
			// facts (100, 10) and (300, 20), the cell shows 400 / 30 = 13.33, not 10 + 15 = 25.
			if (measure < sums.Length)
			{
				return sums[measure];
			}
			if (!any)
			{
				return 0;
			}
			for (int m = 0; m < sums.Length; m++)
			{
				cell.Rows[0][m] = sums[m];
			}
			return Convert.ToDouble(cell.Rows[0][MeasureName], CultureInfo.InvariantCulture);
		}

		private DataRow[] FilteredFacts()
		{
			return filter.Length > 0 ? facts.Select(filter) : facts.Select();
		}

		private static string Label(string[] path)
		{
			return path.Length == 0 ? string.Empty : path[path.Length - 1];
		}

		private void Rebuild()
		{
			DataRow[] data = FilteredFacts();
			BuildItems(rows, data);
			BuildItems(cols, data);
			grid.Rows.Clear();
			grid.Columns.Clear();
			// Headers are indented two spaces per level below the drilled path. With rows drilled
			// into Europe, France has no indent and its expanded child Paris has two spaces.
			int fixedCols = cols.Path.Count;
			foreach (string[] colPath in cols.Items)
			{
				DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
				column.HeaderText = colPath.Length == 0 ? MeasureName
					: new string(' ', 2 * (colPath.Length - 1 - fixedCols)) + Label(colPath);
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
				column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				column.DefaultCellStyle.Format = "#,##0.##";
				grid.Columns.Add(column);
			}
			int fixedRows = rows.Path.Count;
			foreach (string[] rowPath in rows.Items)
			{
				object[] values = new object[cols.Items.Count];
				for (int c = 0; c < values.Length; c++)
				{
					// Every cell rescans all of the filtered facts.
					values[c] = Sum(data, rowPath, (string[])cols.Items[c]);
				}
				int index = grid.Rows.Add(values);
				DataGridViewRow row = grid.Rows[index];
				row.HeaderCell.Value = rowPath.Length == 0 ? MeasureName
					: new string(' ', 2 * (rowPath.Length - 1 - fixedRows)) + Label(rowPath);
				if (hasHighlight)
				{
					foreach (DataGridViewCell cell in row.Cells)
					{
						// Cell values are the doubles that Sum returned, so the cast holds.
						if ((double)cell.Value > highlight)
						{
							cell.Style.BackColor = Color.MistyRose;
						}
					}
				}
			}
			string title = cube.Name + " - " + MeasureName;
			if (rows.Path.Count > 0)
			{
				title += " - " + string.Join(" / ", (string[])rows.Path.ToArray(typeof(string)));
			}
			grid.TopLeftHeaderCell.Value = title;
			// Old column indexes may not exist in the new grid, so focus goes back to the row
			// axis.
			focusOnColumns = false;
			focusColumn = -1;
			graph.Invalidate();
		}
		#endregion

		#region Focus
		/// <summary>
		/// Clicks decide the focus axis. A cell or row header picks rows, through the current cell;
		/// a column header picks columns and remembers that column.
		/// </summary>
		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			focusOnColumns = false;
		}

		private void OnRowHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			focusOnColumns = false;
		}

		private void OnColumnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			focusOnColumns = true;
			focusColumn = e.ColumnIndex;
		}

		// Double-clicking a member drills into it.
		private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A row-header double-click makes that row current so FocusItem finds it, and a column
			// header focuses its column. A data cell leaves focus on the current cell's row.
			if (e.ColumnIndex < 0 && e.RowIndex >= 0)
			{
				focusOnColumns = false;
				grid.CurrentCell = grid.Rows[e.RowIndex].Cells[0];
			}
			else if (e.RowIndex < 0 && e.ColumnIndex >= 0)
			{
				focusOnColumns = true;
				focusColumn = e.ColumnIndex;
			}
			if (CanDrillDown)
			{
				DrillDown();
			}
		}

		private Axis FocusAxis
		{
			get { return focusOnColumns ? cols : rows; }
		}

		// The member the commands act on: the clicked column, or the row of the current cell.
		private string[] FocusItem
		{
			get
			{
				if (focusOnColumns)
				{
					return focusColumn >= 0 && focusColumn < cols.Items.Count ? (string[])cols.Items[focusColumn] : null;
				}
				// Null when there is no current cell or when it lies past the items.
				if (grid.CurrentCell == null || grid.CurrentCell.RowIndex >= rows.Items.Count)
				{
					return null;
				}
				return (string[])rows.Items[grid.CurrentCell.RowIndex];
			}
		}

		/// <summary>
		/// True for a real member that is not on the dimension's last level. With levels Region,
		/// Country, City, a Country path of length 2 has children and a City path does not. The
		/// empty item of an axis without a dimension never has children.
		/// </summary>
		private bool HasChildren(Axis axis, string[] item)
		{
			return item != null && axis.Dim >= 0 && item.Length > 0 && item.Length < Levels(axis.Dim).Length;
		}
		#endregion

		#region IMDDBCommands
		public bool CanDrillDown
		{
			get { return HasChildren(FocusAxis, FocusItem); }
		}

		public bool CanDrillUp
		{
			get { return FocusAxis.Path.Count > 0; }
		}

		public bool CanExpand
		{
			get
			{
				string[] item = FocusItem;
				return HasChildren(FocusAxis, item) && !FocusAxis.Expanded.ContainsKey(Key(item));
			}
		}

		public bool CanCollapse
		{
			get
			{
				string[] item = FocusItem;
				return item != null && item.Length > 0 && FocusAxis.Expanded.ContainsKey(Key(item));
			}
		}

		public bool CanLayout { get { return true; } }
		public bool CanCreateMeasure { get { return true; } }
		public bool CanPivot { get { return true; } }
		public bool CanFilter { get { return true; } }
		public bool CanBookMark { get { return true; } }
		public bool CanViewMDX { get { return true; } }

		public bool CanViewGraph(out bool isChecked)
		{
			isChecked = graph.Visible;
			return true;
		}

		public bool CanViewCubeViewManager(out bool isChecked)
		{
			isChecked = manager.Visible;
			return true;
		}

		// Shows the children of the member in its place.
		public void DrillDown()
		{
			string[] item = FocusItem;
			Axis axis = FocusAxis;
			if (HasChildren(axis, item))
			{
				// The path becomes the member's whole path, so drilling from an expanded child
				// skips its parent. Isolation is dropped, but Expanded and Excluded stay.
				axis.Path = new ArrayList(item);
				axis.Isolated = null;
				Rebuild();
			}
		}

		public void DrillUp()
		{
			Axis axis = FocusAxis;
			if (axis.Path.Count > 0)
			{
				// Goes up one level only; the axis's other state is kept.
				axis.Path.RemoveAt(axis.Path.Count - 1);
				Rebuild();
			}
		}

		// Shows the children of the member below it.
		public void Expand()
		{
			if (CanExpand)
			{
				FocusAxis.Expanded[Key(FocusItem)] = null;
				Rebuild();
			}
		}

		public void Collapse()
		{
			string[] item = FocusItem;
			if (item == null)
			{
				return;
			}
			string key = Key(item);
			Axis axis = FocusAxis;
			// Removes the member's key and every key below it, so expanding it again opens only
			// one level. The keys are copied first because a Hashtable cannot change while it is
			// being enumerated.
			foreach (string k in new ArrayList(axis.Expanded.Keys))
			{
				if (k == key || k.StartsWith(key + Sep))
				{
					axis.Expanded.Remove(k);
				}
			}
			Rebuild();
		}

		public void BookMark()
		{
			string name = ViewInputDialog.Ask(this, "Bookmark", "Name of this view:", "View " + (bookmarks.Count + 1));
			if (name == null || name.Trim().Length == 0)
			{
				return;
			}
			// Clones are stored so later changes to the live axes leave the bookmark unchanged. An
			// existing name is replaced, and the list is refilled in sorted order.
			bookmarks[name.Trim()] = new object[] { rows.Clone(), cols.Clone(), measure, filter };
			manager.Items.Clear();
			foreach (string key in bookmarks.Keys)
			{
				manager.Items.Add(key);
			}
		}

		private void OnBookmarkChosen(object sender, EventArgs e)
		{
			if (manager.SelectedItem == null)
			{
				return;
			}
			object[] view = (object[])bookmarks[manager.SelectedItem];
			// Cloned again, so edits made after restoring leave the bookmark as it was saved.
			rows = ((Axis)view[0]).Clone();
			cols = ((Axis)view[1]).Clone();
			measure = (int)view[2];
			filter = (string)view[3];
			Rebuild();
		}

		// Colours the cells above a value the user gives; an empty value turns it off.
		public void ExceptionHilights()
		{
			string value = ViewInputDialog.Ask(this, "Exception Highlighting", "Highlight cells with values greater than (empty for none):",
				hasHighlight ? highlight.ToString(CultureInfo.CurrentCulture) : string.Empty);
			if (value == null)
			{
				return;
			}
			// Text that does not parse in the current culture also turns highlighting off; 1,5
			// reads as one and a half only where the comma is the decimal separator.
			hasHighlight = double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out highlight);
			Rebuild();
		}

		public void Pivot()
		{
			// Swaps the axes with all their state, so drill paths and expansions move with their
			// dimension.
			Axis a = rows;
			rows = cols;
			cols = a;
			Rebuild();
		}

		public void Layout()
		{
			using (Form dlg = new Form())
			{
				dlg.Text = "Layout";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(320, 140);
				// Rows cannot be none, so when the row axis has no dimension this box shows the
				// column axis's dimension.
				ComboBox rowBox = LayoutCombo(dlg, "Rows:", 10, false, rows.Dim >= 0 ? rows.Dim : cols.Dim);
				ComboBox colBox = LayoutCombo(dlg, "Columns:", 40, true, cols.Dim);
				// Built as a dimension combo, then refilled with the measures.
				ComboBox measureBox = LayoutCombo(dlg, "Measure:", 70, false, -1);
				measureBox.Items.Clear();
				measureBox.Items.AddRange(measures.ToArray());
				measureBox.SelectedIndex = measure;
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(154, 106, 75, 23);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(235, 106, 75, 23);
				dlg.Controls.Add(ok);
				dlg.Controls.Add(cancel);
				dlg.AcceptButton = ok;
				dlg.CancelButton = cancel;
				if (dlg.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				int rowDim = rowBox.SelectedIndex;
				// The columns box starts with (none), so its index minus one gives -1 for none or
				// else the dimension index: the second dimension, at index 2, gives 1.
				int colDim = colBox.SelectedIndex - 1;
				if (colDim == rowDim)
				{
					MessageBox.Show(this, "Rows and columns need different dimensions.", this.Text);
					return;
				}
				// An axis keeps its drill path, expansions, exclusions and isolation when its
				// dimension is unchanged; otherwise it starts fresh.
				if (rowDim != rows.Dim)
				{
					rows = new Axis(rowDim);
				}
				if (colDim != cols.Dim)
				{
					cols = new Axis(colDim);
				}
				measure = measureBox.SelectedIndex;
				Rebuild();
			}
		}

		private ComboBox LayoutCombo(Form dlg, string text, int top, bool withNone, int selected)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 3, 70, 18);
			ComboBox box = new ComboBox();
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.SetBounds(84, top, 226, 21);
			if (withNone)
			{
				box.Items.Add("(none)");
			}
			foreach (OlapDimension d in cube.Dimensions)
			{
				box.Items.Add(d.Name);
			}
			// With (none) first, dimension d sits at d + 1 and -1 maps to (none). Without it, -1
			// falls back to the first dimension.
			box.SelectedIndex = withNone ? selected + 1 : Math.Max(selected, 0);
			dlg.Controls.Add(label);
			dlg.Controls.Add(box);
			return box;
		}

		// Shows only the chosen member (and what is below it); choosing it again shows all.
		public void IsolateMember()
		{
			string[] item = FocusItem;
			Axis axis = FocusAxis;
			// Choosing nothing, or the member already isolated, clears the isolation and every
			// exclusion on the axis.
			if (item == null || item.Length == 0 || axis.Isolated == Key(item))
			{
				axis.Isolated = null;
				axis.Excluded.Clear();
			}
			else
			{
				axis.Isolated = Key(item);
			}
			Rebuild();
		}

		public void ExcludeMember()
		{
			string[] item = FocusItem;
			if (item != null && item.Length > 0)
			{
				FocusAxis.Excluded[Key(item)] = null;
				Rebuild();
			}
		}

		// A filter on the cube's rows, e.g. Year = '2004' AND Sales > 100.
		public void Filter()
		{
			string value = ViewInputDialog.Ask(this, "Filter", "Keep the cube rows where (empty for all):", filter);
			if (value == null)
			{
				return;
			}
			try
			{
				if (value.Trim().Length > 0)
				{
					// Running the filter once checks it. A bad expression is reported and the
					// previous filter stays.
					facts.Select(value.Trim());
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "Filter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			filter = value.Trim();
			Rebuild();
		}

		/// <summary>
		/// Writes an axis as an MDX set of its items, e.g. {[Region].[Europe],
		/// [Region].[Europe].[France]}. Without a dimension, the set is just the measure.
		/// </summary>
		private string MemberList(Axis axis)
		{
			if (axis.Dim < 0)
			{
				return "{[Measures].[" + MeasureName + "]}";
			}
			StringBuilder sb = new StringBuilder("{");
			for (int i = 0; i < axis.Items.Count; i++)
			{
				sb.Append(i > 0 ? ", " : string.Empty).Append('[').Append(cube.Dimensions[axis.Dim].Name).Append(']');
				foreach (string member in (string[])axis.Items[i])
				{
					sb.Append(".[").Append(member).Append(']');
				}
			}
			return sb.Append('}').ToString();
		}

		public string Mdx
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("SELECT").Append(Environment.NewLine);
				sb.Append("  ").Append(MemberList(cols)).Append(" ON COLUMNS,").Append(Environment.NewLine);
				sb.Append("  ").Append(MemberList(rows)).Append(" ON ROWS").Append(Environment.NewLine);
				sb.Append("FROM [").Append(cube.Name).Append(']');
				// The measure goes in WHERE only when both axes show dimensions; otherwise
				// MemberList has already put it on an axis.
				if (cols.Dim >= 0 && rows.Dim >= 0)
				{
					sb.Append(Environment.NewLine).Append("WHERE ([Measures].[").Append(MeasureName).Append("])");
				}
				if (filter.Length > 0)
				{
					// The filter is a DataTable expression, not MDX, so it is only shown as a
					// comment.
					sb.Append(Environment.NewLine).Append("/* rows of the cube where ").Append(filter).Append(" */");
				}
				return sb.ToString();
			}
		}

		public void ViewMDX()
		{
			ViewInputDialog.Ask(this, "MDX", "The query for this view:", Mdx, true);
		}

		// A measure computed from the others, e.g. Sales - Cost or Revenue / Units.
		public void CreateMeasure()
		{
			string name = ViewInputDialog.Ask(this, "Create Measure", "Name of the new measure:", "Measure" + (measures.Count + 1));
			if (name == null || name.Trim().Length == 0)
			{
				return;
			}
			name = name.Trim();
			// Checks the facts' columns, which hold the cube's columns and every measure created
			// so far.
			if (facts.Columns.Contains(name))
			{
				MessageBox.Show(this, "\"" + name + "\" already exists.", "Create Measure");
				return;
			}
			string expression = ViewInputDialog.Ask(this, "Create Measure", "Expression (for example Sales - Cost):", string.Empty);
			if (expression == null || expression.Trim().Length == 0)
			{
				return;
			}
			try
			{
				// The cell column computes the measure from summed values for display; the facts
				// column lets filters name it. If either add throws, the error is shown and the
				// measure is neither listed nor chosen.
				cell.Columns.Add(name, typeof(double), expression.Trim());
				facts.Columns.Add(name, typeof(double), expression.Trim());
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "Create Measure", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			measures.Add(name);
			measure = measures.Count - 1;
			Rebuild();
		}

		public void ViewGraph()
		{
			graph.Visible = !graph.Visible;
		}

		public void ViewCubeViewManager()
		{
			manager.Visible = !manager.Visible;
		}

		// A bar for each row: the sum over the columns.
		private void OnGraphPaint(object sender, PaintEventArgs e)
		{
			// Bars are scaled to the largest absolute row total: totals 50 and -100 give a half
			// bar and a full bar, with the negative one in red. Nothing is drawn when every total
			// is 0, and each bar slot is at least 4 pixels wide.
			int n = grid.Rows.Count;
			if (n == 0)
			{
				return;
			}
			double[] totals = new double[n];
			double max = 0;
			for (int r = 0; r < n; r++)
			{
				foreach (DataGridViewCell cell in grid.Rows[r].Cells)
				{
					totals[r] += (double)cell.Value;
				}
				max = Math.Max(max, Math.Abs(totals[r]));
			}
			if (max == 0)
			{
				return;
			}
			int width = Math.Max(4, (graph.ClientSize.Width - 20) / n);
			int height = graph.ClientSize.Height - 24;
			using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
			{
				for (int r = 0; r < n; r++)
				{
					int h = (int)(Math.Abs(totals[r]) / max * (height - 4));
					Rectangle bar = new Rectangle(10 + r * width + 2, height - h, width - 4, h);
					e.Graphics.FillRectangle(totals[r] < 0 ? Brushes.IndianRed : Brushes.SteelBlue, bar);
					// The header text is trimmed to drop the level indent.
					e.Graphics.DrawString(Convert.ToString(grid.Rows[r].HeaderCell.Value).Trim(), font, Brushes.Black,
						new RectangleF(10 + r * width, height + 2, width, 20));
				}
			}
		}
		#endregion

		#region ICodeCommands (the cube menu's Expand All / Collapse All come through it)
		public bool CanAddAbbreviation { get { return false; } }
		public bool CanRecordNewMacro { get { return false; } }
		public bool CanStopRecordingMacro { get { return false; } }
		public bool CanRunMacro { get { return false; } }
		public bool CanShowMacros { get { return false; } }
		public bool CanRunSelection { get { return false; } }

		public string RunSelection
		{
			get { return string.Empty; }
		}

		public void AddAbbreviation() { }
		public void RecordNewMacro() { }
		public void StopRecordingMacro() { }
		public void RunMacro() { }
		public void ShowMacros() { }

		public void ExpandAll()
		{
			// The expanding happens inside Rebuild, through expandingAll; the finally clears the
			// flag even if Rebuild throws.
			expandingAll = true;
			try
			{
				Rebuild();
			}
			finally
			{
				expandingAll = false;
			}
		}

		public void CollapseAll()
		{
			rows.Expanded.Clear();
			cols.Expanded.Clear();
			Rebuild();
		}
		#endregion

		#region IEditCommands
		public bool CanUndo { get { return false; } }
		public bool CanRedo { get { return false; } }
		public bool CanCut { get { return false; } }
		public bool CanPaste { get { return false; } }
		public bool CanDelete { get { return false; } }
		public bool CanFind { get { return false; } }
		public bool CanReplace { get { return false; } }
		public bool CanCopy { get { return grid.SelectedCells.Count > 0; } }
		public bool CanSelectAll { get { return grid.Rows.Count > 0; } }
		public bool CanShowProperties { get { return true; } }

		public void Undo() { }
		public void Redo() { }
		public void Cut() { }
		public void Paste() { }
		public void Delete() { }
		public void Find() { }
		public void Replace() { }

		public void Copy()
		{
			// The grid's own clipboard content for the selected cells; nothing is set when it
			// returns null.
			DataObject content = grid.GetClipboardContent();
			if (content != null)
			{
				Clipboard.SetDataObject(content);
			}
		}

		public void SelectAll()
		{
			grid.SelectAll();
		}

		public void ShowProperties()
		{
			RaiseElementViewEvent(ElementViewEventType.EditProperties);
		}
		#endregion

		protected override bool Printable
		{
			get { return true; }
		}

		/// <summary>
		/// Tab-separated: first the title and column headers, then each row's header and formatted
		/// cells. Only the column headers are trimmed of their level indent.
		/// </summary>
		protected override string GetPrintText()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(grid.TopLeftHeaderCell.Value).Append('\t');
			foreach (DataGridViewColumn column in grid.Columns)
			{
				sb.Append(column.HeaderText.Trim()).Append('\t');
			}
			sb.AppendLine();
			foreach (DataGridViewRow row in grid.Rows)
			{
				sb.Append(row.HeaderCell.Value).Append('\t');
				foreach (DataGridViewCell cell in row.Cells)
				{
					sb.Append(cell.FormattedValue).Append('\t');
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
	}
}
