using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Asks for a connection string (ODBC or OLE DB), lists the tables of that database and
	/// names the chosen ones "odbc:connection|table" (or "oledb:...").
	/// </summary>
	public class DatabaseTableDialog : Form
	{
		private bool odbc;
		private TextBox connectionBox = new TextBox();
		private ListBox tables = new ListBox();
		private UtilOpenName[] openNames;

		public DatabaseTableDialog(bool odbc, bool multiselect)
		{
			this.odbc = odbc;
			Text = odbc ? "Open from ODBC" : "Open from OLE DB";
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(440, 330);
			Label label = new Label();
			label.Text = odbc ? "Connection string (e.g. DSN=name;UID=user):" : "Connection string (e.g. Provider=...;Data Source=...):";
			label.SetBounds(10, 10, 420, 20);
			connectionBox.SetBounds(10, 32, 335, 20);
			connectionBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Button connect = new Button();
			connect.Text = "Connect";
			connect.SetBounds(355, 30, 75, 23);
			connect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			connect.Click += new EventHandler(OnConnect);
			tables.SetBounds(10, 62, 420, 220);
			tables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tables.SelectionMode = multiselect ? SelectionMode.MultiExtended : SelectionMode.One;
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(270, 295, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(355, 295, 75, 25);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { label, connectionBox, connect, tables, ok, cancel });
			CancelButton = cancel;
		}

		public UtilOpenName[] OpenNames
		{
			get { return openNames; }
		}

		private void OnConnect(object sender, EventArgs e)
		{
			tables.Items.Clear();
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				using (DbConnection conn = odbc ? (DbConnection)new OdbcConnection(connectionBox.Text) : new OleDbConnection(connectionBox.Text))
				{
					conn.Open();
					ArrayList names = new ArrayList();
					foreach (DataRow row in conn.GetSchema("Tables").Rows)
					{
						names.Add(row["TABLE_NAME"].ToString());
					}
					names.Sort();
					tables.Items.AddRange(names.ToArray());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The connection failed: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = old;
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			if (tables.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Connect and choose a table.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			openNames = new UtilOpenName[tables.SelectedItems.Count];
			for (int i = 0; i < openNames.Length; i++)
			{
				openNames[i] = new UtilOpenName((odbc ? "odbc:" : "oledb:") + connectionBox.Text + "|" + tables.SelectedItems[i]);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
