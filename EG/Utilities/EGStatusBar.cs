/*
 * A status strip with a stretching message label and an auto-sized caret label. Each new instance
 * becomes the target of the static Message setter. Disposing a bar clears that target only if no
 * newer bar has taken over.
 */
using System;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The main window's status bar: a message (the default one when empty) and the editor's caret
	/// position. The static Message goes to the last status bar created, from any thread.
	/// </summary>
	public class EGStatusBar : StatusStrip
	{
		private static EGStatusBar current;

		private ToolStripStatusLabel messageLabel = new ToolStripStatusLabel();
		private ToolStripStatusLabel caretLabel = new ToolStripStatusLabel();
		private string defaultMessage = string.Empty;
		private bool mirrored;

		private delegate void SetTextDelegate(string text);

		public EGStatusBar()
		{
			messageLabel.Spring = true;
			messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			caretLabel.AutoSize = true;
			Items.Add(messageLabel);
			Items.Add(caretLabel);
			current = this;
		}

		public static string Message
		{
			set
			{
				// The field is read once into a local, so the check and the call use the same bar
				// even if another thread replaces it.
				EGStatusBar bar = current;
				if (bar == null || bar.IsDisposed)
				{
					return;
				}
				if (bar.InvokeRequired)
				{
					// From another thread the text is posted to the UI thread, and the setter
					// returns without waiting.
					bar.BeginInvoke(new SetTextDelegate(bar.SetMessage), new object[] { value });
				}
				else
				{
					bar.SetMessage(value);
				}
			}
		}

		private void SetMessage(string text)
		{
			messageLabel.Text = (text == null || text.Length == 0) ? defaultMessage : text;
			// Update repaints at once, so the message shows even while the UI thread is busy.
			Update();
		}

		public string DefaultMessage
		{
			get
			{
				return defaultMessage;
			}
			set
			{
				// The label follows a new default only when it was showing the old one, which is
				// also the case before any message is set; a specific message stays.
				bool showingDefault = messageLabel.Text == defaultMessage;
				defaultMessage = value == null ? string.Empty : value;
				if (showingDefault)
				{
					messageLabel.Text = defaultMessage;
				}
			}
		}

		public string Caret
		{
			get
			{
				return caretLabel.Text;
			}
			set
			{
				caretLabel.Text = value;
			}
		}

		public bool Mirrored
		{
			get
			{
				return mirrored;
			}
			set
			{
				mirrored = value;
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (current == this)
			{
				current = null;
			}
			base.Dispose(disposing);
		}
	}
}
