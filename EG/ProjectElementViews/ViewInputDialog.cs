/*
 * Small modal form with one text box. Ask shows it and returns the text on OK or null otherwise,
 * and AskNumber builds on Ask to get a positive whole number. The form is 220 pixels high in
 * multiline mode and 100 otherwise, and the buttons are placed from that height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.ProjectElementViews
{
	// Asks for one value (a row height, a column name, an abbreviation...).
	public class ViewInputDialog : Form
	{
		private TextBox valueBox;

		public ViewInputDialog(string caption, string prompt, string value, bool multiline)
		{
			this.Text = caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, multiline ? 220 : 100);

			Label label = new Label();
			label.Text = prompt;
			label.SetBounds(10, 10, 340, 18);

			valueBox = new TextBox();
			valueBox.Text = value;
			valueBox.Multiline = multiline;
			valueBox.AcceptsReturn = multiline;
			valueBox.ScrollBars = multiline ? ScrollBars.Both : ScrollBars.None;
			valueBox.SetBounds(10, 30, 340, multiline ? 150 : 20);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			// The buttons sit 32 pixels above the bottom: y is 68 for the single-line form and 188
			// for the multiline one.
			ok.SetBounds(194, this.ClientSize.Height - 32, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(275, this.ClientSize.Height - 32, 75, 23);

			this.Controls.AddRange(new Control[] { label, valueBox, ok, cancel });
			// In multiline mode Enter has to insert a new line, so there is no accept button and
			// OK must be clicked.
			this.AcceptButton = multiline ? null : ok;
			this.CancelButton = cancel;
		}

		public string Value
		{
			get { return valueBox.Text; }
		}

		// Returns null when cancelled.
		public static string Ask(IWin32Window owner, string caption, string prompt, string value)
		{
			return Ask(owner, caption, prompt, value, false);
		}

		public static string Ask(IWin32Window owner, string caption, string prompt, string value, bool multiline)
		{
			// Value is read inside the using block, before the form and its text box are disposed.
			using (ViewInputDialog dlg = new ViewInputDialog(caption, prompt, value, multiline))
			{
				if (dlg.ShowDialog(owner) == DialogResult.OK)
				{
					return dlg.Value;
				}
			}
			return null;
		}

		// Asks for a whole number; returns -1 when cancelled or not a number.
		public static int AskNumber(IWin32Window owner, string caption, string prompt, int value)
		{
			string text = Ask(owner, caption, prompt, value.ToString());
			int result;
			// Only numbers above zero count: " 12 " is trimmed and gives 12, while 0, "-3" or
			// "abc" give -1, the same result as a cancel.
			if (text != null && int.TryParse(text.Trim(), out result) && result > 0)
			{
				return result;
			}
			return -1;
		}
	}
}
