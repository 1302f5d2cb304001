/*
 * Dialog that builds a query from input tables, checked columns and a filter, and writes generated
 * PROC SQL code into it. Adding or removing tables changes the query at once and rebuilds both
 * lists. Checking a column or editing the filter regenerates the read-only code preview. Apply
 * stores the columns, filter and code in the query. Save and Run both close with OK, and the
 * caller tells them apart by RunNow.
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

namespace GARRETRA.EG.ProjectElements.Forms
{
	// Builds a query: its input tables, the columns to keep and a filter. The query code is made
	// from them and stored in the query.
	public class QueryBuilder : Form
	{
		/// <summary>
		/// Passed by ref to AddDataHandler, and this form always starts it at Prompt.
		/// </summary>
		public enum AddDataHow
		{
			Prompt,
			OpenExisting,
			Fod,
			Project,
			Exchange,
			ODBC,
			OLEDB
		}

		// The main window lets the user pick data from wherever it can come from.
		public delegate ICanBeInputData[] AddDataHandler(Form owner, bool multiselect, bool addProjectObject, bool addResultToProject, ref AddDataHow how);

		/// <summary>
		/// AddInputData and RemoveInputData change this at once, while Filter, SelectedColumns and
		/// SubmitString are written only by Apply.
		/// </summary>
		private Query query;
		private AddDataHandler addData;
		private EGOptions options;
		private CanICloseNow canICloseNowCallback;
		private bool runNow;
		/// <summary>
		/// True while FillColumns rebuilds the list, so OnItemCheck does not regenerate code for
		/// each added row; FillColumns regenerates it once at the end.
		/// </summary>
		private bool filling;

		private ListBox tables;
		private CheckedListBox columns;
		private TextBox filter;
		private TextBox code;

		public QueryBuilder(Query query, AddDataHandler addData, EGOptions options)
		{
			this.query = query;
			this.addData = addData;
			this.options = options;
			this.Text = "Query Builder - " + query.Label;
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(620, 480);
			this.MinimumSize = new Size(500, 400);

			Label tablesLabel = NewLabel("Tables:", 12, 10);
			tables = new ListBox();
			tables.SetBounds(12, 30, 200, 150);
			tables.DisplayMember = "Label";
			Button add = NewButton("Add...", 12, 186, new EventHandler(OnAddTable));
			Button remove = NewButton("Remove", 98, 186, new EventHandler(OnRemoveTable));

			Label columnsLabel = NewLabel("Columns (none checked = all):", 224, 10);
			columns = new CheckedListBox();
			columns.CheckOnClick = true;
			columns.SetBounds(224, 30, 384, 180);
			columns.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			columns.ItemCheck += new ItemCheckEventHandler(OnItemCheck);

			Label filterLabel = NewLabel("Filter (WHERE):", 12, 220);
			filter = new TextBox();
			filter.SetBounds(12, 240, 596, 20);
			filter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			filter.Text = query.Filter == null ? string.Empty : query.Filter;
			filter.TextChanged += new EventHandler(OnChanged);

			Label codeLabel = NewLabel("Query code:", 12, 270);
			code = new TextBox();
			code.Multiline = true;
			code.ReadOnly = true;
			code.ScrollBars = ScrollBars.Both;
			code.WordWrap = false;
			code.Font = new Font(FontFamily.GenericMonospace, 9f);
			code.SetBounds(12, 290, 596, 146);
			code.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			Button run = NewButton("Run", 365, 446, new EventHandler(OnRun));
			Button ok = NewButton("Save", 446, 446, new EventHandler(OnOK));
			Button cancel = NewButton("Cancel", 527, 446, null);
			cancel.DialogResult = DialogResult.Cancel;
			run.Anchor = ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			this.Controls.AddRange(new Control[] { tablesLabel, tables, add, remove, columnsLabel, columns,
				filterLabel, filter, codeLabel, code, run, ok, cancel });
			this.CancelButton = cancel;

			FillTables();
			// Restores the saved checks by matching the saved strings against the new item
			// strings.
			FillColumns(query.SelectedColumns);
		}

		private Label NewLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(x, y, 260, 18);
			return label;
		}

		private Button NewButton(string text, int x, int y, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.SetBounds(x, y, 80, 24);
			if (click != null)
			{
				b.Click += click;
			}
			return b;
		}

		public Query Query
		{
			get { return query; }
		}

		public CanICloseNow CanICloseNowCallback
		{
			get { return canICloseNowCallback; }
			set { canICloseNowCallback = value; }
		}

		// True when the dialog was closed with Run.
		public bool RunNow
		{
			get { return runNow; }
		}

		private void FillTables()
		{
			tables.Items.Clear();
			foreach (object input in query.InputData)
			{
				tables.Items.Add(input);
			}
		}

		// Table alias in the code: t1, t2, ... in the order of the input data.
		private string Alias(int index)
		{
			// Example: index 0 gives "t1" and index 2 gives "t3", matching the aliases BuildCode
			// writes in FROM.
			return "t" + (index + 1);
		}

		private void FillColumns(ArrayList selected)
		{
			filling = true;
			columns.Items.Clear();
			// With more than one table, names are qualified, for example "t2.AGE". The item string
			// is what is saved and matched, so checks saved unqualified do not match once a second
			// table is added.
			bool qualify = query.InputData.Count > 1;
			for (int i = 0; i < query.InputData.Count; i++)
			{
				foreach (string name in ColumnNames((ICanBeInputData)query.InputData[i]))
				{
					string item = qualify ? Alias(i) + "." + name : name;
					columns.Items.Add(item, selected != null && selected.Contains(item));
				}
			}
			filling = false;
			UpdateCode();
		}

		private static ArrayList ColumnNames(ICanBeInputData data)
		{
			ArrayList names = new ArrayList();
			// Data whose model is not a DmBridge offers no columns.
			DmBridge bridge = data.DataModel as DmBridge;
			if (bridge != null)
			{
				try
				{
					// ReadTable is called only to learn the column names.
					foreach (DataColumn column in bridge.ReadTable().Columns)
					{
						names.Add(column.ColumnName);
					}
				}
				catch (Exception)
				{
					// unreadable data: no columns offered, SELECT * is used
				}
			}
			return names;
		}

		private ArrayList CheckedColumns(int changedIndex, CheckState changedState)
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < columns.Items.Count; i++)
			{
				// ItemCheck fires before the state changes, so the changed row takes its new state
				// from the arguments. Passing -1 matches no row and reads current states.
				bool isChecked = i == changedIndex ? changedState == CheckState.Checked : columns.GetItemChecked(i);
				if (isChecked)
				{
					list.Add(columns.Items[i]);
				}
			}
			return list;
		}

		private string BuildCode(ArrayList selected)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("PROC SQL;").Append(Environment.NewLine);
			sb.Append("\tCREATE TABLE ").Append(query.OutputName).Append(" AS").Append(Environment.NewLine);
			// No checks gives "*"; for example {"t1.A", "t2.B"} gives "SELECT t1.A, t2.B".
			sb.Append("\tSELECT ").Append(selected.Count == 0 ? "*" : string.Join(", ", (string[])selected.ToArray(typeof(string))));
			sb.Append(Environment.NewLine).Append("\tFROM ");
			for (int i = 0; i < query.InputData.Count; i++)
			{
				if (i > 0)
				{
					// Tables are listed comma-separated with no join, so any join condition has to
					// come from the filter.
					sb.Append(", ");
				}
				sb.Append(SubmitableElement.InputName((ICanBeInputData)query.InputData[i]));
				if (query.InputData.Count > 1)
				{
					sb.Append(' ').Append(Alias(i));
				}
			}
			string where = filter.Text.Trim();
			// A blank filter after trimming leaves out the WHERE clause.
			if (where.Length > 0)
			{
				sb.Append(Environment.NewLine).Append("\tWHERE ").Append(where);
			}
			sb.Append(';').Append(Environment.NewLine).Append("QUIT;").Append(Environment.NewLine);
			return sb.ToString();
		}

		private void UpdateCode()
		{
			// With no input tables the preview is empty rather than a query with an empty FROM.
			code.Text = query.InputData.Count == 0 ? string.Empty : BuildCode(CheckedColumns(-1, CheckState.Unchecked));
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck comes before the item changes, so the new state is passed along.
			if (!filling && query.InputData.Count > 0)
			{
				code.Text = BuildCode(CheckedColumns(e.Index, e.NewValue));
			}
		}

		private void OnChanged(object sender, EventArgs e)
		{
			UpdateCode();
		}

		private void OnAddTable(object sender, EventArgs e)
		{
			if (addData == null)
			{
				return;
			}
			AddDataHow how = AddDataHow.Prompt;
			ICanBeInputData[] added = addData(this, true, true, true, ref how);
			if (added == null)
			{
				return;
			}
			// Captured before FillColumns clears the list, then used to restore the checks
			// afterwards.
			ArrayList selected = CheckedColumns(-1, CheckState.Unchecked);
			foreach (ICanBeInputData data in added)
			{
				if (data != null)
				{
					// Each table is added on its own, so one rejected table shows its error and
					// the others are still added.
					try
					{
						query.AddInputData(data);
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			FillTables();
			FillColumns(selected);
		}

		private void OnRemoveTable(object sender, EventArgs e)
		{
			ICanBeInputData data = tables.SelectedItem as ICanBeInputData;
			if (data != null)
			{
				query.RemoveInputData(data);
				FillTables();
				// Passing null clears every check, since aliases may have shifted.
				FillColumns(null);
			}
		}

		private bool Apply()
		{
			// Refuses to save a query with no tables, leaving the query untouched.
			if (query.InputData.Count == 0)
			{
				MessageBox.Show(this, "Add at least one table to the query.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			ArrayList selected = CheckedColumns(-1, CheckState.Unchecked);
			query.SelectedColumns = selected;
			query.Filter = filter.Text.Trim();
			// Built from the same selection just stored, so SubmitString agrees with
			// SelectedColumns and Filter.
			query.SubmitString = BuildCode(selected);
			return true;
		}

		private void OnOK(object sender, EventArgs e)
		{
			if (Apply())
			{
				// Save also closes with OK, and RunNow is what tells it apart from Run.
				runNow = false;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void OnRun(object sender, EventArgs e)
		{
			if (!Apply())
			{
				return;
			}
			// Apply has already written to the query, so a veto here keeps those changes while the
			// dialog stays open.
			if (canICloseNowCallback != null && !canICloseNowCallback(query, this))
			{
				return;
			}
			runNow = true;
			this.DialogResult = DialogResult.OK;
		}
	}
}
