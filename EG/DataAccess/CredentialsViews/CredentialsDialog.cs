/*
 * Dialog bound to one PromptEventArgs; the public constructor chosen by argument type decides
 * whether a user-name row is shown. OK writes the typed values into the request and clears Cancel.
 * Cancelling leaves the request untouched, so Cancel keeps the value the request already had.
 */
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.DataAccess.Credentials;

namespace GARRETRA.EG.DataAccess.CredentialsViews
{
	/// <summary>
	/// Asks for a user name and password (or only the password of a data set) and puts them in
	/// the request.
	/// </summary>
	public class CredentialsDialog : Form
	{
		private PromptEventArgs request;
		private TextBox userBox = new TextBox();
		private TextBox passwordBox = new TextBox();

		public CredentialsDialog(PromptEventArgs e) : this(e, false)
		{
		}

		public CredentialsDialog(DatasetPromptEventArgs e) : this(e, true)
		{
		}

		private CredentialsDialog(PromptEventArgs e, bool passwordOnly)
		{
			request = e;
			Text = passwordOnly ? "Data Set Password" : "Log In";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, passwordOnly ? 120 : 150);

			Label title = new Label();
			title.Text = passwordOnly ? "Password for data set " + e.Target + ":" : "Log in to " + e.Target + ":";
			title.SetBounds(10, 10, 320, 20);
			Controls.Add(title);
			// Rows are stacked 30 pixels apart from y = 40, and the buttons sit 40 below the last
			// row. With both rows the password is at 70 and the buttons at 110 in the 150-high
			// form; with the password only, the buttons are at 80 in the 120-high form.
			int y = 40;
			if (!passwordOnly)
			{
				AddRow("User name:", userBox, y);
				userBox.Text = e.UserName;
				y += 30;
			}
			AddRow("Password:", passwordBox, y);
			passwordBox.UseSystemPasswordChar = true;

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(170, y + 40, 75, 25);
			ok.Click += new System.EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(255, y + 40, 75, 25);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			// When a user name is already known, focus starts in the password box.
			if (!passwordOnly && e.UserName.Length > 0)
			{
				ActiveControl = passwordBox;
			}
		}

		private void AddRow(string caption, TextBox box, int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, y + 3, 90, 20);
			box.SetBounds(100, y, 230, 20);
			Controls.Add(label);
			Controls.Add(box);
		}

		private void OnOk(object sender, System.EventArgs e)
		{
			// userBox has a parent only when its row was added. A data set request therefore keeps
			// the empty UserName its constructor gave it.
			if (userBox.Parent != null)
			{
				request.UserName = userBox.Text;
			}
			request.Password = passwordBox.Text;
			request.Cancel = false;
		}
	}
}
