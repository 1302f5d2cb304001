/*
 * Builds an error dialog entirely in code. Each of the three constructors maps its arguments onto
 * a single Build call, which composes the details text and lays out a 460-wide window. The window
 * holds the summary, an OK or Quit button, an optional Continue button and an optional Details
 * toggle. The details box starts hidden, and OnDetails grows the window to show it. The button
 * handlers store an EDialogResult and close, and the new DialogResult property returns that value
 * in place of the Form's own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Shows an error: a summary, and on request the details and the exception. A FATAL error
	/// offers Quit (EDialogResult.OK), and Continue when the program can go on.
	/// </summary>
	public class UtilErrorDialog : Form
	{
		/// <summary>
		/// Bit flags; only MOREINFO has an effect, turning on the Details button in the third
		/// constructor.
		/// </summary>
		[Flags]
		public enum UseFlags
		{
			NONE = 0,
			MOREINFO = 1
		}

		public enum EDialogResult
		{
			OK,
			Continue
		}

		private Label summaryLabel = new Label();
		private TextBox detailsBox = new TextBox();
		private Button detailsButton = new Button();
		private Button okButton = new Button();
		private Button continueButton = new Button();
		private EDialogResult result = EDialogResult.OK;
		/// <summary>
		/// Client height before the details are shown, saved at the end of Build; OnDetails
		/// switches between this height and this height plus 190.
		/// </summary>
		private int collapsedHeight;

		/// <param name="returnCode">the server's return code when the error came from it, else 0</param>
		/// <param name="fileNotFound">the error is a missing file</param>
		/// <param name="showDetailsButton">offer the Details button</param>
		public UtilErrorDialog(string caption, string message, string details, int returnCode, bool fileNotFound,
			bool showDetailsButton, Exception exception, EExceptionType type)
		{
			// Passes type == FATAL as allowContinue, so with this constructor and the next one
			// only a FATAL error gets a Continue button.
			Build(caption, message, details, returnCode, fileNotFound, showDetailsButton, type == EExceptionType.FATAL, exception, type);
		}

		public UtilErrorDialog(string caption, string message, string details, ExceptionTypes code, bool fileNotFound,
			bool showDetailsButton, Exception exception, EExceptionType type)
		{
			// Same as the constructor above, with the enum's numeric value shown as the return
			// code; a code whose value is 0 adds no return-code line.
			Build(caption, message, details, (int)code, fileNotFound, showDetailsButton, type == EExceptionType.FATAL, exception, type);
		}

		/// <param name="allowContinue">offer Continue beside Quit, for errors the program can go on after</param>
		public UtilErrorDialog(string caption, string message, string details, UseFlags flags, bool showDetailsButton,
			bool allowContinue, Exception exception, EExceptionType type)
		{
			// No return-code or file-not-found line here; the Details button shows when either the
			// argument or the MOREINFO flag asks for it.
			Build(caption, message, details, 0, false, showDetailsButton || (flags & UseFlags.MOREINFO) != 0, allowContinue, exception, type);
		}

		private void Build(string caption, string message, string details, int returnCode, bool fileNotFound,
			bool showDetailsButton, bool allowContinue, Exception exception, EExceptionType type)
		{
			string text = details;
			// Prefixes are added in this order, so with both set the text reads "File not found.",
			// then "Return code: n", then the details. For example, code 5 and details "x" give
			// "File not found.\r\nReturn code: 5\r\nx".
			if (returnCode != 0)
			{
				text = string.Format("Return code: {0}\r\n{1}", returnCode, text);
			}
			if (fileNotFound)
			{
				text = "File not found.\r\n" + text;
			}
			// The exception chain goes below the details, after a blank line.
			if (exception != null)
			{
				text += "\r\n\r\n" + UtilityFunctions.DeepExceptionToString(exception);
			}
			// The two Replace calls first fold CRLF to LF and then expand every LF to CRLF, so
			// bare LF breaks from the details or stack traces show as separate lines in the
			// multiline TextBox.
			text = string.Format("{0}\r\nError source: {1}", text, type).Replace("\r\n", "\n").Replace("\n", "\r\n");

			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			RightToLeft = LanguageSwitcher.IsCurrentCultureRTL ? RightToLeft.Yes : RightToLeft.No;
			ClientSize = new Size(460, 130);

			summaryLabel.Text = message;
			summaryLabel.SetBounds(12, 12, 436, 70);
			// A FATAL error labels this button Quit; either way, clicking it sets
			// EDialogResult.OK.
			okButton.Text = type == EExceptionType.FATAL ? "Quit" : "OK";
			okButton.SetBounds(368, 92, 80, 26);
			okButton.Click += new EventHandler(OnOK);
			Controls.Add(summaryLabel);
			Controls.Add(okButton);
			AcceptButton = okButton;
			// Enter and Escape both choose OK, unless Continue takes over as CancelButton below.
			CancelButton = okButton;

			// Buttons fill from the right: OK at x 368, Continue at 280, and Details at 280, or at
			// 192 when Continue is present.
			int x = 280;
			if (allowContinue)
			{
				continueButton.Text = "Continue";
				continueButton.SetBounds(x, 92, 80, 26);
				continueButton.Click += new EventHandler(OnContinue);
				Controls.Add(continueButton);
				// With Continue present, Escape chooses Continue rather than Quit.
				CancelButton = continueButton;
				x -= 88;
			}
			if (showDetailsButton)
			{
				detailsButton.Text = "Details >>";
				detailsButton.SetBounds(x, 92, 80, 26);
				detailsButton.Click += new EventHandler(OnDetails);
				Controls.Add(detailsButton);
			}
			detailsBox.Multiline = true;
			detailsBox.ReadOnly = true;
			detailsBox.ScrollBars = ScrollBars.Both;
			detailsBox.WordWrap = false;
			detailsBox.Text = text;
			// Placed at y 130, just below the 130-high collapsed client area, so it stays out of
			// view until the window grows.
			detailsBox.SetBounds(12, 130, 436, 180);
			detailsBox.Visible = false;
			Controls.Add(detailsBox);
			collapsedHeight = ClientSize.Height;
		}

		/// <summary>
		/// OK, or Continue when a FATAL error was let go.
		/// </summary>
		public new EDialogResult DialogResult
		{
			// Starts as OK, so closing through the title bar also reads OK; only the Continue
			// button yields Continue.
			get
			{
				return result;
			}
		}

		private void OnOK(object sender, EventArgs e)
		{
			result = EDialogResult.OK;
			Close();
		}

		private void OnContinue(object sender, EventArgs e)
		{
			result = EDialogResult.Continue;
			Close();
		}

		private void OnDetails(object sender, EventArgs e)
		{
			detailsBox.Visible = !detailsBox.Visible;
			detailsButton.Text = detailsBox.Visible ? "Details <<" : "Details >>";
			// The expanded height is 130 + 190 = 320, enough for the box at y 130 with height 180
			// plus a 10-pixel margin.
			ClientSize = new Size(ClientSize.Width, detailsBox.Visible ? collapsedHeight + 190 : collapsedHeight);
		}
	}
}
