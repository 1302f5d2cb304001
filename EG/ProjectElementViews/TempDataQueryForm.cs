/*
 * Modal prompt for one temporary data set, with Save, Discard, Ignore and Cancel buttons and an
 * apply-to-all check box. Each button's Tag holds its answer, which the click handler copies into
 * Answer before the form closes. The caller sets the caption through Name, the text through
 * TextMessage and the icon through IconImage, then reads Answer and ApplyToAll after ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.ProjectElementViews
{
	// Asks what to do with one temporary data set when the project is closed.
	public class TempDataQueryForm : Form
	{
		public enum TempDataAnswer
		{
			Cancel,
			Save,
			Discard,
			Ignore
		}

		private PictureBox picture;
		private Label message;
		private CheckBox applyToAll;
		/// <summary>
		/// Also the answer when the form is closed by Escape or the close box, since no button
		/// click sets it then.
		/// </summary>
		private TempDataAnswer answer = TempDataAnswer.Cancel;

		public TempDataQueryForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(440, 150);

			picture = new PictureBox();
			picture.SetBounds(12, 12, 32, 32);
			message = new Label();
			message.SetBounds(56, 12, 372, 64);

			applyToAll = new CheckBox();
			applyToAll.Text = "Do this for all remaining temporary data";
			applyToAll.SetBounds(56, 80, 372, 20);

			this.Controls.AddRange(new Control[] { picture, message, applyToAll });
			AddButton("Save...", TempDataAnswer.Save, 110);
			AddButton("Discard", TempDataAnswer.Discard, 191);
			AddButton("Ignore", TempDataAnswer.Ignore, 272);
			this.CancelButton = AddButton("Cancel", TempDataAnswer.Cancel, 353);
		}

		private Button AddButton(string text, TempDataAnswer value, int left)
		{
			Button b = new Button();
			b.Text = text;
			b.Tag = value;
			// Only Cancel gives DialogResult.Cancel; the other three all close with OK and are
			// told apart only by Answer.
			b.DialogResult = value == TempDataAnswer.Cancel ? DialogResult.Cancel : DialogResult.OK;
			b.SetBounds(left, 116, 75, 23);
			b.Click += new EventHandler(OnAnswer);
			this.Controls.Add(b);
			return b;
		}

		private void OnAnswer(object sender, EventArgs e)
		{
			answer = (TempDataAnswer)((Button)sender).Tag;
		}

		// The dialog is shown once per temporary data set; each showing starts unanswered.
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				// The caller gives the caption through Name.
				this.Text = this.Name;
				answer = TempDataAnswer.Cancel;
			}
		}

		public Image IconImage
		{
			get { return picture.Image; }
			set { picture.Image = value; }
		}

		public string TextMessage
		{
			get { return message.Text; }
			set { message.Text = value; }
		}

		public TempDataAnswer Answer
		{
			get { return answer; }
		}

		public bool ApplyToAll
		{
			get { return applyToAll.Checked; }
		}
	}
}
