/*
 * Modal list of the descriptions in a file-dialog filter string. The caller sets Filter, shows the
 * form, and reads the choice back as a 1-based index or as the extension of its first pattern.
 * Double-clicking an item closes the form with OK, like the OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.ProjectElementViews
{
	// Picks one format from a file-dialog filter ("Text (*.txt)|*.txt|...").
	public class SelectFormatDialog : Form
	{
		private ListBox formats;
		private string filter = string.Empty;
		private string[] patterns = new string[0];

		public SelectFormatDialog()
		{
			this.Text = "Select Format";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, 260);

			Label label = new Label();
			label.Text = "Format:";
			label.SetBounds(12, 10, 336, 18);
			formats = new ListBox();
			formats.SetBounds(12, 30, 336, 186);
			formats.DoubleClick += new EventHandler(OnDoubleClick);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(192, 226, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(273, 226, 75, 23);

			this.Controls.AddRange(new Control[] { label, formats, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		public string Filter
		{
			get { return filter; }
			set
			{
				filter = value == null ? string.Empty : value;
				// Example: "Text (*.txt)|*.txt|CSV (*.csv)|*.csv" gives 4 parts, so 2 list items
				// and patterns {"*.txt", "*.csv"}.
				string[] parts = filter.Split('|');
				patterns = new string[parts.Length / 2];
				formats.Items.Clear();
				// The i + 1 bound drops an odd trailing part that has no pattern; an empty filter
				// gives one part and no items.
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					formats.Items.Add(parts[i]);
					patterns[i / 2] = parts[i + 1];
				}
				if (formats.Items.Count > 0)
				{
					formats.SelectedIndex = 0;
				}
			}
		}

		// 1-based, as FileDialog.FilterIndex.
		public int SelectedFilterIndex
		{
			get { return formats.SelectedIndex + 1; }
			// Setting 0 gives SelectedIndex -1, which clears the selection; a value past the list
			// makes the ListBox throw.
			set { formats.SelectedIndex = value - 1; }
		}

		// The extension of the first pattern of the chosen format, e.g. ".csv".
		public string SelectedExtension
		{
			get
			{
				if (formats.SelectedIndex < 0)
				{
					return string.Empty;
				}
				// Example: "*.htm;*.html" takes "*.htm" and returns ".htm"; "*.*" or a pattern
				// without a dot returns an empty string.
				string pattern = patterns[formats.SelectedIndex].Split(';')[0].Trim();
				int dot = pattern.LastIndexOf('.');
				return dot < 0 || pattern.EndsWith(".*") ? string.Empty : pattern.Substring(dot);
			}
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (formats.SelectedIndex >= 0)
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
