/*
 * Shows the table names read from a .db file in a list box, and on OK or a double-click turns each
 * selected table into an open name of the form "file|table". The caller reads these names from
 * OpenNames after the dialog closes. The file part of each name is the name given to the
 * constructor, which can differ from the local path the tables are read from. Multiselect switches
 * the list to extended selection; otherwise only one table can be picked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Interop.GARRETRA;
using Interop.GARRETRAMetadata;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Lists the tables of a .db file (local or on a server) to choose from; each chosen table
	/// is named "file|table".
	/// </summary>
	public class SheetSelector : Form
	{
		private string fileName;
		private ListBox tables = new ListBox();
		/// <summary>
		/// Stays empty until OK succeeds, so a cancelled dialog leaves OpenNames with no entries.
		/// </summary>
		private UtilOpenName[] openNames = new UtilOpenName[0];

		public SheetSelector(string path, string displayName) : this(path, path, displayName)
		{
		}

		public SheetSelector(GARRETRA.EG.SDS.Model.File file) : this(file.OpenName, file.FileName, file.Name)
		{
		}

		/// <summary>
		/// Only name goes into the open names; localPath is used just to read the table list. For a
		/// model file these are its OpenName and its FileName.
		/// </summary>
		private SheetSelector(string name, string localPath, string displayName)
		{
			fileName = name;
			Text = "Select Tables - " + displayName;
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 300);
			tables.SetBounds(10, 10, 300, 240);
			tables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tables.SelectionMode = SelectionMode.One;
			// A double-click on a table acts as OK.
			tables.DoubleClick += new EventHandler(OnOk);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(150, 265, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			// With DialogResult set and CancelButton assigned, the button or Esc closes the dialog
			// and leaves OpenNames empty.
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, 265, 75, 25);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { tables, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			tables.Items.AddRange(DataFile.Tables(localPath));
			// Selecting the first table lets Enter accept at once; a file with no tables leaves
			// nothing selected.
			if (tables.Items.Count > 0)
			{
				tables.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// A .db file holds several tables.
		/// </summary>
		public static bool IsDBFile(string path)
		{
			// A null path gives false, and case is ignored in the extension comparison.
			return path != null && string.Compare(Path.GetExtension(path), MetadataServer.DatabaseFileExtension, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public bool Multiselect
		{
			set { tables.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
		}

		public UtilOpenName[] OpenNames
		{
			get { return openNames; }
		}

		private void OnOk(object sender, EventArgs e)
		{
			// With nothing selected, DialogResult is not set, so the dialog stays open.
			if (tables.SelectedItems.Count == 0)
			{
				return;
			}
			openNames = new UtilOpenName[tables.SelectedItems.Count];
			for (int i = 0; i < openNames.Length; i++)
			{
				// For example, fileName "C:\data\a.db" and table "T1" give "C:\data\a.db|T1".
				openNames[i] = new UtilOpenName(fileName + "|" + tables.SelectedItems[i]);
			}
			// Setting DialogResult closes the modal dialog.
			DialogResult = DialogResult.OK;
		}
	}
}
