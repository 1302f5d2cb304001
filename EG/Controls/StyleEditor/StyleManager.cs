/*
 * Dialog for choosing the default style for results. The caller sets Finder to fill the list from
 * its Styles and Default to preselect an entry, then reads Default after OK. Both setters call
 * SelectDefault, so they can be set in either order and the selection still lands on the default.
 * Selecting a style loads its sheet file as read-only text into the preview pane.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GARRETRA.EG.Controls.StyleEditor
{
	/// <summary>
	/// Lets the user choose the default style for HTML results from the styles a StyleFinder found,
	/// showing the chosen style sheet.
	/// </summary>
	public class StyleManager : Form
	{
		private ListBox styleList;
		private TextBox preview;
		private Button okButton;
		private Button cancelButton;
		private StyleFinder finder;
		private StyleInfo defaultStyle;

		public StyleManager()
		{
			Text = "Style Manager";
			ClientSize = new Size(520, 340);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			Label label = new Label();
			label.Text = "Default style for results:";
			label.SetBounds(10, 10, 200, 18);

			styleList = new ListBox();
			styleList.SetBounds(10, 32, 180, 260);
			styleList.SelectedIndexChanged += new EventHandler(OnStyleSelected);
			styleList.DoubleClick += new EventHandler(OnOk);

			preview = new TextBox();
			preview.Multiline = true;
			preview.ReadOnly = true;
			preview.ScrollBars = ScrollBars.Both;
			preview.WordWrap = false;
			preview.SetBounds(200, 32, 310, 260);

			okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(340, 305, 80, 25);
			okButton.Click += new EventHandler(OnOk);

			cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(430, 305, 80, 25);

			AcceptButton = okButton;
			CancelButton = cancelButton;
			Controls.AddRange(new Control[] { label, styleList, preview, okButton, cancelButton });
		}

		public StyleInfo Default
		{
			get { return defaultStyle; }
			set
			{
				defaultStyle = value;
				SelectDefault();
			}
		}

		public StyleFinder Finder
		{
			get { return finder; }
			set
			{
				finder = value;
				styleList.Items.Clear();
				if (finder != null)
				{
					foreach (StyleInfo style in finder.Styles)
					{
						styleList.Items.Add(style);
					}
				}
				SelectDefault();
			}
		}

		/// <summary>
		/// A listed style counts as the default when its URL matches ignoring case and its category
		/// is the same. The first match is selected, and with no match the selection is left as it
		/// was. For example, a default with an empty URL and category Default matches the finder's
		/// built-in default entry.
		/// </summary>
		private void SelectDefault()
		{
			if (defaultStyle == null)
			{
				return;
			}
			foreach (StyleInfo style in styleList.Items)
			{
				if (String.Compare(style.URL, defaultStyle.URL, true) == 0 && style.Category == defaultStyle.Category)
				{
					styleList.SelectedItem = style;
					return;
				}
			}
		}

		private void OnStyleSelected(object sender, EventArgs e)
		{
			StyleInfo style = styleList.SelectedItem as StyleInfo;
			// The preview is cleared first, so the default style (empty URL) or a file that no
			// longer exists shows an empty pane.
			preview.Text = "";
			if (style != null && style.URL.Length > 0 && File.Exists(style.URL))
			{
				try
				{
					preview.Text = File.ReadAllText(style.URL);
				}
				catch (IOException ex)
				{
					preview.Text = ex.Message;
				}
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			// With nothing selected, OK keeps the previous Default and still closes the dialog
			// with OK.
			StyleInfo style = styleList.SelectedItem as StyleInfo;
			if (style != null)
			{
				defaultStyle = style;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
