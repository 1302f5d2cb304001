/*
 * Wraps MessageBox.Show so every box follows the UI culture's reading direction, and builds a
 * custom dialog whose answer can be remembered. Each Show overload fills in defaults and passes
 * them to the six-argument one. DoNotShowAgain keeps the suppressed keys as lines of a text file
 * in the application data folder. It reads that file on every call and rewrites it whole when a
 * key is added.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// MessageBox that reads right to left in right-to-left cultures, and a box the user can
	/// switch off for good.
	/// </summary>
	public class EGMessageBox
	{
		private const string DontShowFile = "dontshowagain.txt";

		public static DialogResult Show(string text)
		{
			return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption)
		{
			return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text)
		{
			return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// MessageBoxOptions has no None member, so 0 stands for the plain left-to-right
			// layout.
			MessageBoxOptions options = LanguageSwitcher.IsCurrentCultureRTL ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0;
			if (owner == null)
			{
				return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
			}
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
		}

		/// <summary>
		/// Shows the message with a "Do not show this message again" box. Once the user has ticked it
		/// (and not cancelled), the message under this key is no longer shown and the first button's
		/// answer is returned at once.
		/// </summary>
		public static DialogResult DoNotShowAgain(string key, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			DialogResult[] answers = Answers(buttons);
			// Keys are stored one per line, so line breaks in a key become spaces; "a\nb" and "a
			// b" therefore count as the same key.
			string line = key.Replace("\r", " ").Replace("\n", " ");
			string file = Path.Combine(EGEnvironment.ApplicationDataFolder, DontShowFile);
			// The file is read fresh on each call, so a key saved by an earlier call is seen at
			// once; matching is exact and case-sensitive.
			ArrayList keys = new ArrayList();
			if (File.Exists(file))
			{
				keys.AddRange(File.ReadAllLines(file));
			}
			if (keys.Contains(line))
			{
				// A suppressed box answers with its first button: OK, Yes, Retry or Abort,
				// depending on the button set.
				return answers[0];
			}

			using (Form form = new Form())
			{
				form.Text = caption;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;
				form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
				form.RightToLeft = LanguageSwitcher.IsCurrentCultureRTL ? RightToLeft.Yes : RightToLeft.No;

				Label label = new Label();
				label.Text = text;
				label.Location = new Point(12, 12);
				label.MaximumSize = new Size(400, 0);
				label.AutoSize = true;
				form.Controls.Add(label);
				// The check box goes 24 pixels below the label, which counts as at least 20 pixels
				// high even when the text is empty.
				int y = Math.Max(label.PreferredSize.Height, 20) + 24;

				CheckBox check = new CheckBox();
				check.Text = "Do not show this message again";
				check.Location = new Point(12, y);
				check.AutoSize = true;
				form.Controls.Add(check);
				y += 32;

				int x = 12;
				for (int i = 0; i < answers.Length; i++)
				{
					Button button = new Button();
					button.Text = answers[i].ToString();
					button.DialogResult = answers[i];
					button.SetBounds(x, y, 80, 26);
					form.Controls.Add(button);
					if (i == 0)
					{
						form.AcceptButton = button;
					}
					// Escape maps to the last Cancel or No button, or to the only button. For
					// YesNoCancel, No is set first and is then replaced by Cancel.
					// AbortRetryIgnore gets no cancel button, so Escape does nothing there.
					if (answers[i] == DialogResult.Cancel || answers[i] == DialogResult.No || answers.Length == 1)
					{
						form.CancelButton = button;
					}
					x += 88;
				}
				// The width fits the widest of the label, 230 pixels and the button row, plus a
				// 12-pixel margin: three buttons end at x = 12 + 3*88 = 276, giving at least 288.
				// The height fits the 26-pixel buttons and a 12-pixel margin below them.
				form.ClientSize = new Size(Math.Max(Math.Max(label.PreferredSize.Width, 230), x) + 12, y + 38);

				DialogResult result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
				// Closing the window with its close box also yields Cancel, so the tick is
				// remembered only when an answer other than Cancel was given.
				if (check.Checked && result != DialogResult.Cancel)
				{
					keys.Add(line);
					Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
					File.WriteAllLines(file, (string[])keys.ToArray(typeof(string)));
				}
				return result;
			}
		}

		/// <summary>
		/// Maps the button set to its answers in display order; OK and any other set fall to a
		/// single OK button.
		/// </summary>
		private static DialogResult[] Answers(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.YesNo:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.YesNoCancel:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.RetryCancel:
					return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore:
					return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				default:
					return new DialogResult[] { DialogResult.OK };
			}
		}
	}
}
