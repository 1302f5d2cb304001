/*
 * Lists the mail folders from MailStore. On OK it writes the chosen folder's messages to a
 * temporary .gds table with one row per message and returns that file's path as the open name. The
 * table is built in memory with fixed columns and saved with DataFile.Write. If anything fails,
 * the error is shown and the dialog stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Interop.GARRETRA;
using Mapi;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Chooses a mail folder; its messages become a table (a .gds file in the temporary folder)
	/// with one row per message.
	/// </summary>
	public class ExchangeDialog : Form
	{
		private ListBox folders = new ListBox();
		private UtilOpenName openName;

		public ExchangeDialog()
		{
			Text = "Open from Exchange";
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 300);
			Label label = new Label();
			label.Text = "Mail folder:";
			label.SetBounds(10, 10, 300, 20);
			folders.SetBounds(10, 32, 300, 220);
			folders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The folders are filled in the constructor outside any try, so a failure from
			// MailStore.Folders propagates to whoever creates the dialog.
			folders.Items.AddRange(MailStore.Folders());
			// A double-click accepts the folder just as OK does.
			folders.DoubleClick += new EventHandler(OnOk);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(150, 265, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, 265, 75, 25);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { label, folders, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			// The first folder is preselected so that OK works at once whenever any folder exists.
			if (folders.Items.Count > 0)
			{
				folders.SelectedIndex = 0;
			}
		}

		public UtilOpenName OpenName
		{
			get { return openName; }
		}

		private void OnOk(object sender, EventArgs e)
		{
			if (folders.SelectedItem == null)
			{
				return;
			}
			string folder = (string)folders.SelectedItem;
			try
			{
				openName = new UtilOpenName(WriteTable(folder));
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static string WriteTable(string folder)
		{
			DataTable table = new DataTable(folder);
			table.Columns.Add("From", typeof(string));
			table.Columns.Add("To", typeof(string));
			table.Columns.Add("Cc", typeof(string));
			table.Columns.Add("Subject", typeof(string));
			// Dates are stored as invariant text in year-month-day order, so they sort
			// chronologically as strings.
			table.Columns.Add("Date", typeof(string));
			table.Columns.Add("Attachments", typeof(double));
			table.Columns.Add("Body", typeof(string));
			foreach (MailMessage m in MailStore.Messages(folder))
			{
				table.Rows.Add(new object[] { m.From, MailMessage.Join(m.To), MailMessage.Join(m.Cc), m.Subject,
					m.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), (double)m.Attachments.Count, m.Body });
			}
			string dir = Path.Combine(Path.GetTempPath(), "GARRETRA");
			Directory.CreateDirectory(dir);
			// The file name comes from the folder name through SDSDialog.MakeFilenameString, so a
			// given folder, such as "Inbox", always maps to the same path, "Inbox.gds", in the
			// same temporary subfolder.
			string path = Path.Combine(dir, SDSDialog.MakeFilenameString(folder) + ".gds");
			DataFile.Write(path, table);
			return path;
		}
	}
}
