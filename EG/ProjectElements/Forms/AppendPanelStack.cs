/*
 * Dialog that edits which tables an append task combines and in what order. The caller sets
 * AppendTable before showing the form, and may also set AddDataCallBack and CanICloseNowCallBack.
 * The list is always rebuilt from the task's InputData, so the task itself holds the selection.
 * Add and Remove change the task at once. Run and Save both require at least two tables, and only
 * Run asks the close callback. The caller tells Run, Save and Cancel apart by the DialogResult:
 * OK, Ignore or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	// Edits an append task: the tables whose rows are appended, in order. Run closes with OK,
	// Save with Ignore (kept without running), Cancel drops the edits.
	public class AppendPanelStack : Form
	{
		/// <summary>
		/// Must be set through AppendTable before any button is used, since every handler reads it
		/// without a null check.
		/// </summary>
		private AppendTask appendTable;
		private CanICloseNow canICloseNowCallBack;
		private QueryBuilder.AddDataHandler addDataCallBack;
		private ListBox tables;

		public AppendPanelStack()
		{
			this.Text = "Append Table";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 300);

			Label label = new Label();
			label.Text = "Tables to append (the rows of each are added in this order):";
			label.SetBounds(12, 10, 396, 18);
			tables = new ListBox();
			// Items are the InputData objects themselves, shown by their Label property, so
			// OnRemove can cast SelectedItem straight back.
			tables.DisplayMember = "Label";
			tables.SetBounds(12, 30, 300, 220);

			AddButton("Add...", 324, 30, new EventHandler(OnAdd));
			AddButton("Remove", 324, 60, new EventHandler(OnRemove));
			AddButton("Run", 162, 264, new EventHandler(OnRun));
			AddButton("Save", 245, 264, new EventHandler(OnSave));
			// Has no click handler: its Cancel DialogResult alone closes the modal form.
			Button cancel = AddButton("Cancel", 328, 264, null);
			cancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = cancel;
			this.Controls.Add(label);
			this.Controls.Add(tables);
		}

		private Button AddButton(string text, int x, int y, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.SetBounds(x, y, 80, 24);
			if (click != null)
			{
				b.Click += click;
			}
			this.Controls.Add(b);
			return b;
		}

		public AppendTask AppendTable
		{
			get { return appendTable; }
			set
			{
				appendTable = value;
				// value is dereferenced here, so assigning null throws.
				this.Text = "Append Table - " + value.Label;
				FillTables();
			}
		}

		public CanICloseNow CanICloseNowCallBack
		{
			get { return canICloseNowCallBack; }
			set { canICloseNowCallBack = value; }
		}

		public QueryBuilder.AddDataHandler AddDataCallBack
		{
			get { return addDataCallBack; }
			set { addDataCallBack = value; }
		}

		private void FillTables()
		{
			tables.Items.Clear();
			foreach (object input in appendTable.InputData)
			{
				tables.Items.Add(input);
			}
		}

		private void OnAdd(object sender, EventArgs e)
		{
			if (addDataCallBack == null)
			{
				return;
			}
			QueryBuilder.AddDataHow how = QueryBuilder.AddDataHow.Prompt;
			// Returns null when the user picks nothing, which leaves the task unchanged.
			ICanBeInputData[] added = addDataCallBack(this, true, true, true, ref how);
			if (added == null)
			{
				return;
			}
			foreach (ICanBeInputData data in added)
			{
				if (data != null)
				{
					// Each table is added on its own, so one rejected table shows its error and
					// the rest are still added.
					try
					{
						appendTable.AddTable(data);
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			// Refilled from the task, so the list shows only what AddTable accepted.
			FillTables();
		}

		private void OnRemove(object sender, EventArgs e)
		{
			// SelectedItem is null with no selection, which makes the click do nothing.
			ICanBeInputData data = tables.SelectedItem as ICanBeInputData;
			if (data != null)
			{
				appendTable.RemoveInputData(data);
				FillTables();
			}
		}

		private bool CheckTables()
		{
			if (appendTable.InputData.Count < 2)
			{
				MessageBox.Show(this, "Choose at least two tables to append.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void OnRun(object sender, EventArgs e)
		{
			if (!CheckTables())
			{
				return;
			}
			if (canICloseNowCallBack != null && !canICloseNowCallBack(appendTable, this))
			{
				return;
			}
			// Setting DialogResult on a modal form closes it; a null callback lets it close
			// without asking.
			this.DialogResult = DialogResult.OK;
		}

		private void OnSave(object sender, EventArgs e)
		{
			if (CheckTables())
			{
				this.DialogResult = DialogResult.Ignore;
			}
		}
	}
}
