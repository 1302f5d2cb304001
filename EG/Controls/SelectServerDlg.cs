/*
 * Shows a fixed dialog listing the server names the metadata server reports, so the user can pick
 * the one to run code on. The caller may preset SelectedServer to highlight a name and reads it
 * back after the dialog returns OK. If listing the servers throws, the message appears in red
 * under an empty list and the dialog still opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.Controls
{
	/// <summary>
	/// Picks the server a code item runs on, from the servers the metadata server knows.
	/// </summary>
	public class SelectServerDlg : Form
	{
		private ListBox serverList;
		private Label errorLabel;
		private string selectedServer;

		public SelectServerDlg()
		{
			Text = "Select Server";
			ClientSize = new Size(300, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			Label label = new Label();
			label.Text = "Run the code on:";
			label.SetBounds(10, 10, 280, 18);
			serverList = new ListBox();
			serverList.SetBounds(10, 30, 280, 170);
			serverList.DoubleClick += new EventHandler(OnOk);
			errorLabel = new Label();
			errorLabel.SetBounds(10, 200, 280, 20);
			errorLabel.ForeColor = Color.Red;
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(120, 225, 80, 25);
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(210, 225, 80, 25);
			Controls.AddRange(new Control[] { label, serverList, errorLabel, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;

			// The list is filled here in the constructor, so SelectedServer only finds a match
			// when it is set after construction.
			try
			{
				foreach (ServerInfo server in MetadataServer.Open().Servers)
				{
					serverList.Items.Add(server.Name);
				}
			}
			catch (Exception ex)
			{
				errorLabel.Text = ex.Message;
			}
		}

		public string SelectedServer
		{
			get { return selectedServer; }
			// The match ignores case, and if a name repeats the last match wins. With no match, or
			// a null value, the list selection is cleared (index -1), but the stored value keeps
			// what was given.
			set
			{
				selectedServer = value;
				int index = -1;
				for (int i = 0; value != null && i < serverList.Items.Count; i++)
				{
					if (String.Compare((string)serverList.Items[i], value, true) == 0)
					{
						index = i;
					}
				}
				serverList.SelectedIndex = index;
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			// OK and double-click do nothing without a selection, so the dialog stays open; the OK
			// button has no DialogResult of its own, which lets this check run first.
			if (serverList.SelectedItem == null)
			{
				return;
			}
			selectedServer = (string)serverList.SelectedItem;
			DialogResult = DialogResult.OK;
		}
	}
}
