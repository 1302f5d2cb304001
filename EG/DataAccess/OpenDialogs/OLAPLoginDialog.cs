using System;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.OLAP;
using Interop.GARRETRAMetadata;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Chooses an OLAP server and its cubes; each is named "cube://Server/Catalog/Cube".
	/// </summary>
	public class OLAPLoginDialog : Form
	{
		private ComboBox servers = new ComboBox();
		private ListBox cubes = new ListBox();
		/// <summary>
		/// Starts as an empty array rather than null, so OpenNames is never null, even after
		/// cancel.
		/// </summary>
		private UtilOpenName[] openNames = new UtilOpenName[0];

		public OLAPLoginDialog()
		{
			Text = "Open OLAP Cube";
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 320);
			Label serverLabel = new Label();
			serverLabel.Text = "Server:";
			serverLabel.SetBounds(10, 13, 60, 20);
			servers.DropDownStyle = ComboBoxStyle.DropDownList;
			servers.SetBounds(75, 10, 255, 21);
			servers.SelectedIndexChanged += new EventHandler(OnServerChanged);
			Label cubeLabel = new Label();
			cubeLabel.Text = "Cubes:";
			cubeLabel.SetBounds(10, 42, 320, 20);
			cubes.SetBounds(10, 62, 320, 210);
			cubes.SelectionMode = SelectionMode.MultiExtended;
			cubes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			cubes.DoubleClick += new EventHandler(OnOk);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(170, 285, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(255, 285, 75, 25);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { serverLabel, servers, cubeLabel, cubes, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			try
			{
				foreach (ServerInfo s in MetadataServer.Open().Servers)
				{
					servers.Items.Add(s.Name);
				}
			}
			catch (Exception e)
			{
				// A failure to list the servers shows up as a text item in the cube list; with no
				// server selected, OnOk ignores it.
				cubes.Items.Add(e.Message);
			}
			if (servers.Items.Count > 0)
			{
				servers.SelectedIndex = 0;
			}
		}

		public UtilOpenName[] OpenNames
		{
			get { return openNames; }
		}

		private void OnServerChanged(object sender, EventArgs e)
		{
			// The list is cleared first, so a failing server leaves an empty list rather than the
			// previous server's cubes.
			cubes.Items.Clear();
			try
			{
				cubes.Items.AddRange(OlapCube.List((string)servers.SelectedItem));
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			if (servers.SelectedItem == null || cubes.SelectedItems.Count == 0)
			{
				return;
			}
			openNames = new UtilOpenName[cubes.SelectedItems.Count];
			for (int i = 0; i < openNames.Length; i++)
			{
				openNames[i] = new UtilOpenName("cube://" + servers.SelectedItem + "/" + OlapCube.Catalog + "/" + cubes.SelectedItems[i]);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
