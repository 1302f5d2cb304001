/*
 * Asks whether a data file should be opened as it is or imported into a data set, with a check box
 * to stop asking. The caller reads Mode and PromptAgain after ShowDialog. OK and Cancel close the
 * dialog through their DialogResult, with no handler involved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Asks whether a data file is opened as it is or imported into a data set.
	/// </summary>
	public class OpenOrImportDataDialog : Form
	{
		/// <summary>
		/// Ask is a member of the enum, but Mode never returns it; Mode yields only Link or Import.
		/// </summary>
		public enum WayOfOpening
		{
			Ask,
			Link,
			Import
		}

		private RadioButton openButton = new RadioButton();
		private RadioButton importButton = new RadioButton();
		private CheckBox dontAsk = new CheckBox();

		public OpenOrImportDataDialog(string name)
		{
			Text = "Open Data";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(380, 170);

			Label question = new Label();
			question.Text = "How do you want to use " + name + "?";
			question.SetBounds(10, 10, 360, 30);
			openButton.Text = "Open it as it is";
			// Opening the file as it is is the default choice, so OK without a change gives Link.
			openButton.Checked = true;
			openButton.SetBounds(20, 45, 340, 20);
			importButton.Text = "Import it into a data set";
			importButton.SetBounds(20, 70, 340, 20);
			dontAsk.Text = "Do not ask me again";
			dontAsk.SetBounds(10, 105, 360, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(210, 135, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(295, 135, 75, 25);
			Controls.AddRange(new Control[] { question, openButton, importButton, dontAsk, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public WayOfOpening Mode
		{
			get { return importButton.Checked ? WayOfOpening.Import : WayOfOpening.Link; }
		}

		/// <summary>
		/// True when the user asked not to be asked again.
		/// </summary>
		public bool PromptAgain
		{
			get { return dontAsk.Checked; }
		}
	}
}
