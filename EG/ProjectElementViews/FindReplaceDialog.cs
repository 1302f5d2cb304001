/*
 * A modeless dialog that searches the target text box and selects each match; in replace mode it
 * also swaps matched text for the replacement. FindNext searches forward from the end of the
 * current selection and wraps to the start, so repeated clicks walk through every match. Replace
 * and Replace All work through the same selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.ProjectElementViews
{
	// Modeless find (and replace) over the text of a TextBoxBase.
	public class FindReplaceDialog : Form
	{
		private TextBoxBase target;
		private TextBox findBox;
		private TextBox replaceBox;
		private CheckBox matchCase;

		public FindReplaceDialog(TextBoxBase target, bool replace)
		{
			this.target = target;
			this.Text = replace ? "Replace" : "Find";
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(380, replace ? 120 : 90);

			Label findLabel = new Label();
			findLabel.Text = "Find what:";
			findLabel.SetBounds(8, 12, 80, 18);
			findBox = new TextBox();
			findBox.SetBounds(90, 10, 190, 20);
			// Seeds the search with the current selection, but only when it is a single line.
			findBox.Text = target.SelectionLength > 0 && target.SelectedText.IndexOf('\n') < 0 ? target.SelectedText : string.Empty;
			this.Controls.Add(findLabel);
			this.Controls.Add(findBox);

			// Created even in find mode, where it is never shown, so the field is never null.
			replaceBox = new TextBox();
			if (replace)
			{
				Label replaceLabel = new Label();
				replaceLabel.Text = "Replace with:";
				replaceLabel.SetBounds(8, 40, 80, 18);
				replaceBox.SetBounds(90, 38, 190, 20);
				this.Controls.Add(replaceLabel);
				this.Controls.Add(replaceBox);
			}

			matchCase = new CheckBox();
			matchCase.Text = "Match case";
			matchCase.SetBounds(8, replace ? 70 : 40, 120, 20);
			this.Controls.Add(matchCase);

			AddButton("Find Next", 10, new EventHandler(OnFindNext));
			if (replace)
			{
				AddButton("Replace", 38, new EventHandler(OnReplace));
				AddButton("Replace All", 66, new EventHandler(OnReplaceAll));
			}
			Button close = AddButton("Close", replace ? 94 : 38, new EventHandler(OnClose));
			this.CancelButton = close;
		}

		private Button AddButton(string text, int top, EventHandler handler)
		{
			Button b = new Button();
			b.Text = text;
			b.SetBounds(290, top, 82, 23);
			b.Click += handler;
			this.Controls.Add(b);
			return b;
		}

		private StringComparison Comparison
		{
			get { return matchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; }
		}

		public bool FindNext()
		{
			string what = findBox.Text;
			if (what.Length == 0)
			{
				return false;
			}
			// Starting after the selection skips the match just found. If nothing lies ahead, the
			// search restarts at 0: with matches at 5 and 20 and the one at 20 selected, the next
			// find selects 5.
			int start = target.SelectionStart + target.SelectionLength;
			int index = start <= target.TextLength ? target.Text.IndexOf(what, start, Comparison) : -1;
			if (index < 0)
			{
				index = target.Text.IndexOf(what, 0, Comparison);
			}
			if (index < 0)
			{
				MessageBox.Show(this, "Cannot find \"" + what + "\".", this.Text);
				return false;
			}
			target.Select(index, what.Length);
			target.ScrollToCaret();
			return true;
		}

		private bool SelectionMatches()
		{
			return target.SelectionLength > 0 && string.Equals(target.SelectedText, findBox.Text, Comparison);
		}

		private void OnFindNext(object sender, EventArgs e)
		{
			FindNext();
		}

		private void OnReplace(object sender, EventArgs e)
		{
			// Replaces only when the selection still equals the search text, as it does after Find
			// Next, then moves on to the next match.
			if (SelectionMatches() && !target.ReadOnly)
			{
				target.SelectedText = replaceBox.Text;
			}
			FindNext();
		}

		private void OnReplaceAll(object sender, EventArgs e)
		{
			if (target.ReadOnly || findBox.Text.Length == 0)
			{
				return;
			}
			int count = 0;
			target.Select(0, 0);
			int index = target.Text.IndexOf(findBox.Text, 0, Comparison);
			while (index >= 0)
			{
				target.Select(index, findBox.Text.Length);
				target.SelectedText = replaceBox.Text;
				count++;
				// The search resumes after the inserted text, so a replacement that contains the
				// search text is not matched again: replacing a with aa in the text a gives aa
				// after one replacement.
				int next = index + replaceBox.Text.Length;
				index = next <= target.TextLength ? target.Text.IndexOf(findBox.Text, next, Comparison) : -1;
			}
			MessageBox.Show(this, count + " replacement(s) made.", this.Text);
		}

		private void OnClose(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
