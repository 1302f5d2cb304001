/*
 * Collects a connection string, lists the tables of that database and turns the selection into
 * open names of the form "odbc:connection|table" or "oledb:connection|table". In ODBC mode a list
 * of the driver manager's data sources sits above the other controls. Picking a data source writes
 * "DSN=name" into the connection box and connects at once. OnConnect fills the table list through
 * ODBCDialog.Tables or OleDb.DataSource.Tables. OnOk reads the selection, fills OpenNames and
 * closes with OK, and the ODBCDialog and OLEDBDialog wrappers return OpenNames, or null on cancel.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Asks for a connection string (ODBC or OLE DB), lists the tables of that database and
	/// names the chosen ones "odbc:connection|table" (or "oledb:..."). For ODBC it also lists the
	/// data sources of the driver manager; picking one connects to it.
	/// </summary>
	public class DatabaseTableDialog : Form
	{
		/// <summary>
		/// True for ODBC and false for OLE DB; it chooses the table source in OnConnect and the
		/// name prefix in OnOk.
		/// </summary>
		private bool odbc;
		private TextBox connectionBox = new TextBox();
		private ListBox sources = new ListBox();
		private ListBox tables = new ListBox();
		/// <summary>
		/// Stays null until OnOk accepts a selection.
		/// </summary>
		private UtilOpenName[] openNames;

		public DatabaseTableDialog(bool odbc, bool multiselect)
		{
			this.odbc = odbc;
			Text = odbc ? "Open from ODBC" : "Open from OLE DB";
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			// ODBC mode reserves 110 pixels at the top for the data-source list and shifts every
			// later control down by that amount; OLE DB uses 0.
			int top = odbc ? 110 : 0;
			ClientSize = new Size(440, 330 + top);
			if (odbc)
			{
				Label sourcesLabel = new Label();
				sourcesLabel.Text = "Data sources:";
				sourcesLabel.SetBounds(10, 10, 420, 20);
				sources.SetBounds(10, 32, 420, 75);
				sources.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				// If the data sources cannot be listed, the error goes into the label and the list
				// stays empty, but the dialog still opens.
				try
				{
					sources.Items.AddRange(ODBCDialog.DataSources());
				}
				catch (Exception e)
				{
					sourcesLabel.Text = "Data sources: none (" + e.Message + ")";
				}
				sources.SelectedIndexChanged += new EventHandler(OnSourceChosen);
				Controls.AddRange(new Control[] { sourcesLabel, sources });
			}
			Label label = new Label();
			label.Text = odbc ? "Connection string (e.g. DSN=name;UID=user):" : "Connection string (e.g. Provider=...;Data Source=...):";
			label.SetBounds(10, 10 + top, 420, 20);
			connectionBox.SetBounds(10, 32 + top, 335, 20);
			connectionBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Button connect = new Button();
			connect.Text = "Connect";
			connect.SetBounds(355, 30 + top, 75, 23);
			connect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			connect.Click += new EventHandler(OnConnect);
			tables.SetBounds(10, 62 + top, 420, 220);
			tables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// With multiselect on, several tables can be chosen, and OnOk gives them all the same
			// connection string.
			tables.SelectionMode = multiselect ? SelectionMode.MultiExtended : SelectionMode.One;
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(270, 295 + top, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// OK has no DialogResult of its own; OnOk sets it only once a table is chosen, so an
			// empty choice keeps the dialog open.
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(355, 295 + top, 75, 25);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { label, connectionBox, connect, tables, ok, cancel });
			CancelButton = cancel;
		}

		public UtilOpenName[] OpenNames
		{
			get { return openNames; }
		}

		private void OnSourceChosen(object sender, EventArgs e)
		{
			if (sources.SelectedItem != null)
			{
				connectionBox.Text = "DSN=" + sources.SelectedItem;
				OnConnect(sender, e);
			}
		}

		private void OnConnect(object sender, EventArgs e)
		{
			// The list is cleared first so that a failed connection leaves no tables from the
			// previous connection.
			tables.Items.Clear();
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ArrayList names = new ArrayList();
				if (odbc)
				{
					// opened first for the driver's own message when it fails
					using (OdbcConnection conn = new OdbcConnection(connectionBox.Text))
					{
						conn.Open();
					}
					names.AddRange(ODBCDialog.Tables(connectionBox.Text));
				}
				else
				{
					names.AddRange(OleDb.DataSource.Tables(connectionBox.Text));
				}
				// Table names are sorted here whichever source produced them.
				names.Sort();
				tables.Items.AddRange(names.ToArray());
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
				// For example, connection "DSN=Sales" and table "ORDERS" give
				// "odbc:DSN=Sales|ORDERS". The connection text is read at OK time, so editing the
				// box after connecting changes the prefix of every name.
				openNames[i] = new UtilOpenName((odbc ? "odbc:" : "oledb:") + connectionBox.Text + "|" + tables.SelectedItems[i]);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
