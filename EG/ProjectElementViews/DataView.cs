/*
 * Reads a DataTable through the element's DmBridge and copies it into an unbound DataGridView.
 * Each grid row keeps its DataRow in its Tag, and columns are matched by name. Edits flow back
 * through OnCellValueChanged into the table and set modified. Flush then writes the table through
 * the bridge, or re-reads it when the user drops the changes. The loading flag must be set around
 * every fill or insert done in code, so those values are not taken as edits. Hide, hold, size and
 * insert commands act on the rows and columns found from the selected cells.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElementViews
{
	// Shows the rows of a data set in a grid. The grid is filled by hand (not bound) so rows and
	// columns can be hidden, held and inserted; grid order and table order stay the same.
	public class DataView : ElementView, IDataCommands, IEditCommands
	{
		/// <summary>
		/// Source and sink of the table: ReadTable on open and on discard, WriteTable on save.
		/// </summary>
		private DmBridge bridge;
		private DataTable table;
		private DataGridView grid;
		/// <summary>
		/// True while the code itself puts values into the grid; OnCellValueChanged ignores changes
		/// then.
		/// </summary>
		private bool loading;
		/// <summary>
		/// Set by every cell edit, row insert and column insert; cleared only by Flush.
		/// </summary>
		private bool modified;
		/// <summary>
		/// Kept between Find calls as the suggested search text.
		/// </summary>
		private string lastFind = string.Empty;

		public DataView(Element element) : base(element)
		{
			ICanBeInputData data = element as ICanBeInputData;
			bridge = data == null ? null : data.DataModel as DmBridge;
			if (bridge == null)
			{
				throw new ViewException("\"" + element.Label + "\" is not a data set that can be shown.");
			}
			try
			{
				table = bridge.ReadTable();
			}
			catch (Exception e)
			{
				// Data made with File > New > Data has no rows yet: it starts as an empty table.
				if (!(element is Data && ((Data)element).IsNewData))
				{
					throw new ViewException("The data \"" + element.Label + "\" can't be read: " + e.Message, e);
				}
				table = new DataTable(element.Label);
			}

			grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			// The view opens read-only; ReadOnly() toggles it.
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			// Column reordering and sorting stay off, so grid column index equals table column
			// ordinal and grid row index equals table row index; InsertRowAt and InsertColumns
			// depend on this.
			grid.AllowUserToOrderColumns = false;
			grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
			grid.RowHeadersWidth = 60;
			// The handlers are attached before FillGrid runs, which is why FillGrid sets loading.
			grid.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
			grid.RowPostPaint += new DataGridViewRowPostPaintEventHandler(OnRowPostPaint);
			grid.DataError += new DataGridViewDataErrorEventHandler(OnDataError);
			FillGrid();

			ContextMenu menu = new ContextMenu();
			AddViewCommand(menu, "&Export...", ElementViewEventType.Export);
			AddViewCommand(menu, "Save &As...", ElementViewEventType.SaveAs);
			menu.MenuItems.Add("-");
			AddViewCommand(menu, "Send to E&xcel", ElementViewEventType.Office);
			AddViewCommand(menu, "Send to &Word", ElementViewEventType.Word);
			AddViewCommand(menu, "Send to &Mail Recipient", ElementViewEventType.Mail);
			menu.MenuItems.Add("-");
			AddViewCommand(menu, "P&roperties", ElementViewEventType.EditProperties);
			grid.ContextMenu = menu;
			this.Controls.Add(grid);
		}

		private void FillGrid()
		{
			loading = true;
			// Rows and columns are rebuilt from scratch, so hidden, held and resized rows and
			// columns go back to their defaults.
			grid.Rows.Clear();
			grid.Columns.Clear();
			foreach (DataColumn dc in table.Columns)
			{
				grid.Columns.Add(CreateColumn(dc));
			}
			foreach (DataRow row in table.Rows)
			{
				// The grid gets a copy of the row's values; the Tag keeps the DataRow itself so
				// later edits can be written back to it.
				int index = grid.Rows.Add(row.ItemArray);
				grid.Rows[index].Tag = row;
			}
			loading = false;
		}

		private DataGridViewColumn CreateColumn(DataColumn dc)
		{
			DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
			col.Name = dc.ColumnName;
			col.HeaderText = dc.Caption;
			// Giving the grid the table's type makes it parse typed cell input; text that doesn't
			// parse ends up in OnDataError.
			col.ValueType = dc.DataType;
			col.SortMode = DataGridViewColumnSortMode.NotSortable;
			if (dc.DataType != typeof(string))
			{
				col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			return col;
		}

		public int RowCount
		{
			get { return table.Rows.Count; }
		}

		public int ColumnCount
		{
			get { return table.Columns.Count; }
		}

		public DataTable Table
		{
			get { return table; }
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Negative indexes belong to header cells, which hold no table value.
			if (loading || e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			DataRow row = (DataRow)grid.Rows[e.RowIndex].Tag;
			object value = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			// The column's Name equals the DataColumn name, so the value lands in the matching
			// field; a cleared cell (null) is stored as DBNull.
			row[grid.Columns[e.ColumnIndex].Name] = value == null ? DBNull.Value : value;
			modified = true;
		}

		private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			MessageBox.Show(this, e.Exception.Message, this.Text);
			// Cancelling keeps the value that failed to parse from being committed.
			e.Cancel = true;
		}

		// Row numbers in the row headers.
		private void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			// Numbers come from the grid index, so hidden rows leave gaps: hiding the third row
			// shows 1, 2, 4.
			string number = (e.RowIndex + 1).ToString();
			// Trimming 4 pixels leaves a small margin at the right edge of the header.
			Rectangle r = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth - 4, e.RowBounds.Height);
			TextRenderer.DrawText(e.Graphics, number, grid.Font, r, grid.RowHeadersDefaultCellStyle.ForeColor,
				TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
		}

		public override bool Flush(bool promptForLinkedFiles)
		{
			// With no edits nothing is asked or written.
			if (!modified)
			{
				return true;
			}
			if (promptForLinkedFiles)
			{
				DialogResult answer = MessageBox.Show(this, "Save the changes to the data \"" + this.Element.Label + "\"?",
					this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (answer == DialogResult.Cancel)
				{
					return false;
				}
				if (answer == DialogResult.No)
				{
					// No discards the edits by reading the table again and rebuilding the grid.
					table = bridge.ReadTable();
					FillGrid();
					modified = false;
					return true;
				}
			}
			// Reached on Yes or when no prompt is wanted; AcceptChanges then marks all rows as
			// unchanged.
			bridge.WriteTable(table);
			table.AcceptChanges();
			modified = false;
			return true;
		}

		#region Selection helpers
		private int[] SelectedRows()
		{
			// The SortedList serves as a sorted set of indexes: cells (3,1), (1,0) and (3,2) give
			// [1, 3].
			SortedList rows = new SortedList();
			foreach (DataGridViewCell cell in grid.SelectedCells)
			{
				rows[cell.RowIndex] = null;
			}
			int[] result = new int[rows.Count];
			rows.Keys.CopyTo(result, 0);
			return result;
		}

		private int[] SelectedColumns()
		{
			SortedList cols = new SortedList();
			foreach (DataGridViewCell cell in grid.SelectedCells)
			{
				cols[cell.ColumnIndex] = null;
			}
			int[] result = new int[cols.Count];
			cols.Keys.CopyTo(result, 0);
			return result;
		}

		private bool HasSelection
		{
			get { return grid.SelectedCells.Count > 0; }
		}

		private bool Editable
		{
			get { return !grid.ReadOnly; }
		}
		#endregion

		#region IDataCommands
		public bool CanReadOnly(out bool isReadOnly)
		{
			isReadOnly = grid.ReadOnly;
			return true;
		}

		// Toggles read-only; edits are written back when the view goes read-only again.
		public void ReadOnly()
		{
			// Leaving edit mode first ends any open cell edit, so its value reaches the table
			// through OnCellValueChanged before Flush saves; if the user cancels the save prompt,
			// the grid stays editable.
			if (!grid.ReadOnly)
			{
				grid.EndEdit();
				if (!Flush(true))
				{
					return;
				}
			}
			grid.ReadOnly = !grid.ReadOnly;
		}

		public bool CanHideRows { get { return HasSelection; } }
		public bool CanHoldRows { get { return HasSelection; } }
		public bool CanRowHeight { get { return HasSelection; } }
		public bool CanHideColumns { get { return HasSelection; } }
		public bool CanHoldColumns { get { return HasSelection; } }
		public bool CanColumnWidth { get { return HasSelection; } }
		public bool CanAppendRow { get { return Editable; } }
		public bool CanInsertRows { get { return Editable && HasSelection; } }
		public bool CanInsertColumns { get { return Editable; } }

		public bool CanShowRows
		{
			get
			{
				foreach (DataGridViewRow row in grid.Rows)
				{
					if (!row.Visible)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool CanFreeRows
		{
			get
			{
				foreach (DataGridViewRow row in grid.Rows)
				{
					if (row.Frozen)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool CanShowColumns
		{
			get
			{
				foreach (DataGridViewColumn col in grid.Columns)
				{
					if (!col.Visible)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool CanFreeColumns
		{
			get
			{
				foreach (DataGridViewColumn col in grid.Columns)
				{
					if (col.Frozen)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void HideRows()
		{
			int[] rows = SelectedRows();
			grid.ClearSelection();
			// Selection and current cell are both moved off the rows about to be hidden, so
			// neither is left on a hidden row.
			if (grid.CurrentCell != null && Array.IndexOf(rows, grid.CurrentCell.RowIndex) >= 0)
			{
				grid.CurrentCell = null;
			}
			foreach (int i in rows)
			{
				grid.Rows[i].Visible = false;
			}
		}

		public void ShowRows()
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				row.Visible = true;
			}
		}

		// Holding keeps the rows up to the last selected one in view while scrolling.
		public void HoldRows()
		{
			int[] rows = SelectedRows();
			if (rows.Length > 0)
			{
				// Freezing a row holds all rows above it as well, so selecting rows 2 and 5 holds
				// rows 0 to 5.
				grid.Rows[rows[rows.Length - 1]].Frozen = true;
			}
		}

		public void FreeRows()
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				row.Frozen = false;
			}
		}

		public void RowHeight()
		{
			int[] rows = SelectedRows();
			if (rows.Length == 0)
			{
				return;
			}
			// The prompt starts from the first selected row's height; a result of zero or less
			// leaves all heights as they were.
			int height = ViewInputDialog.AskNumber(this, "Row Height", "Height in pixels:", grid.Rows[rows[0]].Height);
			if (height > 0)
			{
				foreach (int i in rows)
				{
					grid.Rows[i].Height = height;
				}
			}
		}

		public void AppendRow()
		{
			InsertRowAt(grid.Rows.Count);
			// Moves to the new last row at its first visible column, so typing can start there.
			grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[FirstVisibleColumn()];
		}

		// Inserts as many empty rows as are selected, before the first selected one.
		public void InsertRows()
		{
			int[] rows = SelectedRows();
			if (rows.Length == 0)
			{
				return;
			}
			for (int i = 0; i < rows.Length; i++)
			{
				// Each insert goes at the same index and pushes the earlier ones down: with rows 2
				// and 5 selected, two empty rows go in at 2, and the old rows 2 and 5 move to 4
				// and 7.
				InsertRowAt(rows[0]);
			}
		}

		private void InsertRowAt(int index)
		{
			DataRow row = table.NewRow();
			// Using the same index in table and grid keeps both orders aligned; the new DataRow
			// holds the columns' default values.
			table.Rows.InsertAt(row, index);
			// loading hides the new row's values from OnCellValueChanged.
			loading = true;
			grid.Rows.Insert(index, row.ItemArray);
			grid.Rows[index].Tag = row;
			loading = false;
			modified = true;
		}

		private int FirstVisibleColumn()
		{
			foreach (DataGridViewColumn col in grid.Columns)
			{
				if (col.Visible)
				{
					return col.Index;
				}
			}
			// Column 0 is returned when every column is hidden.
			return 0;
		}

		public void HideColumns()
		{
			int[] cols = SelectedColumns();
			grid.ClearSelection();
			if (grid.CurrentCell != null && Array.IndexOf(cols, grid.CurrentCell.ColumnIndex) >= 0)
			{
				grid.CurrentCell = null;
			}
			foreach (int i in cols)
			{
				grid.Columns[i].Visible = false;
			}
		}

		public void ShowColumns()
		{
			foreach (DataGridViewColumn col in grid.Columns)
			{
				col.Visible = true;
			}
		}

		public void HoldColumns()
		{
			int[] cols = SelectedColumns();
			if (cols.Length > 0)
			{
				// Freezing a column holds all columns to its left as well.
				grid.Columns[cols[cols.Length - 1]].Frozen = true;
			}
		}

		public void FreeColumns()
		{
			foreach (DataGridViewColumn col in grid.Columns)
			{
				col.Frozen = false;
			}
		}

		public void ColumnWidth()
		{
			int[] cols = SelectedColumns();
			if (cols.Length == 0)
			{
				return;
			}
			int width = ViewInputDialog.AskNumber(this, "Column Width", "Width in pixels:", grid.Columns[cols[0]].Width);
			if (width > 0)
			{
				foreach (int i in cols)
				{
					grid.Columns[i].Width = width;
				}
			}
		}

		// Adds a text column before the first selected column (or at the end).
		public void InsertColumns()
		{
			// The suggested name counts on from the column total: with 3 columns it is
			// "NewColumn4".
			string name = ViewInputDialog.Ask(this, "Insert Column", "Column name:", "NewColumn" + (table.Columns.Count + 1));
			if (name == null || name.Trim().Length == 0)
			{
				return;
			}
			name = name.Trim();
			// A duplicate name is refused before anything changes.
			if (table.Columns.Contains(name))
			{
				MessageBox.Show(this, "A column named \"" + name + "\" already exists.", this.Text);
				return;
			}
			int[] cols = SelectedColumns();
			// The new column goes before the first selected column, or at the end when none is
			// selected; SetOrdinal moves the table column to the same place as the grid column.
			int index = cols.Length > 0 ? cols[0] : table.Columns.Count;
			DataColumn dc = table.Columns.Add(name, typeof(string));
			dc.SetOrdinal(index);
			loading = true;
			grid.Columns.Insert(index, CreateColumn(dc));
			loading = false;
			modified = true;
		}
		#endregion

		#region IEditCommands
		public bool CanUndo { get { return false; } }
		public bool CanRedo { get { return false; } }
		public bool CanReplace { get { return false; } }
		public bool CanCopy { get { return HasSelection; } }
		public bool CanCut { get { return Editable && HasSelection; } }
		public bool CanDelete { get { return Editable && HasSelection; } }
		public bool CanPaste { get { return Editable && grid.CurrentCell != null && Clipboard.ContainsText(); } }
		public bool CanSelectAll { get { return grid.Rows.Count > 0; } }
		public bool CanFind { get { return grid.Rows.Count > 0; } }
		public bool CanShowProperties { get { return true; } }

		public void Undo() { }
		public void Redo() { }
		public void Replace() { }

		public void Copy()
		{
			// ClipboardCopyMode set in the constructor adds header text to the copy; null content
			// leaves the clipboard as it was.
			DataObject content = grid.GetClipboardContent();
			if (content != null)
			{
				Clipboard.SetDataObject(content);
			}
		}

		public void Cut()
		{
			Copy();
			Delete();
		}

		public void Delete()
		{
			foreach (DataGridViewCell cell in grid.SelectedCells)
			{
				// Setting Value raises CellValueChanged, so each cleared cell becomes DBNull in
				// its DataRow and marks the view modified.
				cell.Value = null;
			}
		}

		// Pastes tab/line separated text starting at the current cell.
		public void Paste()
		{
			string text = Clipboard.GetText();
			int startRow = grid.CurrentCell.RowIndex;
			int startCol = grid.CurrentCell.ColumnIndex;
			// Trailing line breaks are dropped, so a final newline does not count as an empty row.
			string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			// Text beyond the last row or column is cut off, since no rows or columns are added.
			// For example, "1\t2\r\n3\t4\r\n" pasted at row 0, column 1 of a two-column grid sets
			// only (0,1) to 1 and (1,1) to 3.
			for (int r = 0; r < lines.Length && startRow + r < grid.Rows.Count; r++)
			{
				string[] values = lines[r].Split('\t');
				for (int c = 0; c < values.Length && startCol + c < grid.Columns.Count; c++)
				{
					DataGridViewCell cell = grid.Rows[startRow + r].Cells[startCol + c];
					try
					{
						// An empty field clears the cell; a field that fails to parse as the
						// column type is skipped and the cell keeps its value.
						cell.Value = values[c].Length == 0 ? null : Convert.ChangeType(values[c], grid.Columns[startCol + c].ValueType);
					}
					catch (FormatException)
					{
					}
				}
			}
		}

		public void SelectAll()
		{
			grid.SelectAll();
		}

		// Finds the next cell whose text contains the value, after the current cell.
		public void Find()
		{
			string what = ViewInputDialog.Ask(this, "Find", "Find what:", lastFind);
			if (what == null || what.Length == 0)
			{
				return;
			}
			lastFind = what;
			int rows = grid.Rows.Count;
			int cols = grid.Columns.Count;
			// Cells are numbered row by row as row * cols + column; with no current cell, start is
			// -1 and the search begins at cell 0.
			int start = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex * cols + grid.CurrentCell.ColumnIndex;
			for (int n = 1; n <= rows * cols; n++)
			{
				// The position wraps around. In a 3 by 4 grid with current cell (1,2), start is 6
				// and pos runs 7 to 11, then 0 to 6, so the current cell is checked last.
				int pos = (start + n) % (rows * cols);
				DataGridViewCell cell = grid.Rows[pos / cols].Cells[pos % cols];
				// Cells in hidden rows or columns are skipped; the match is case-insensitive on
				// the displayed text.
				if (cell.Visible && cell.FormattedValue != null
					&& cell.FormattedValue.ToString().IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					grid.CurrentCell = cell;
					return;
				}
			}
			MessageBox.Show(this, "Cannot find \"" + what + "\".", this.Text);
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

		protected override string GetPrintText()
		{
			// Builds the text ElementView prints: a header line, then one line per visible row,
			// with hidden rows and columns left out and fields separated by tabs.
			StringBuilder sb = new StringBuilder();
			foreach (DataGridViewColumn col in grid.Columns)
			{
				if (col.Visible)
				{
					sb.Append(col.HeaderText).Append('\t');
				}
			}
			sb.AppendLine();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (!row.Visible)
				{
					continue;
				}
				foreach (DataGridViewColumn col in grid.Columns)
				{
					if (col.Visible)
					{
						sb.Append(row.Cells[col.Index].FormattedValue).Append('\t');
					}
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		public override bool CanSendToMailRecipient { get { return true; } }
		public override bool CanSendToExcel { get { return true; } }
		public override bool CanSendToWord { get { return true; } }
	}
}
