// Stands in for simple MAPI's MAPISendMail: with a dialog it shows the message it was handed for the user to complete and send, then files it in the mail store.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mapi
{
	public class MapiSession
	{
		/// <summary>
		/// Sends the message; with showDialog the user can change it first. False when the user
		/// cancels.
		/// </summary>
		public static bool SendMail(IWin32Window owner, MailMessage message, bool showDialog)
		{
			if (showDialog)
			{
				using (Form form = new Form())
				{
					form.Text = "New Message";
					form.ClientSize = new Size(480, 360);
					form.StartPosition = FormStartPosition.CenterParent;
					TextBox to = Row(form, "To:", MailMessage.Join(message.To), 10);
					TextBox cc = Row(form, "Cc:", MailMessage.Join(message.Cc), 40);
					TextBox subject = Row(form, "Subject:", message.Subject, 70);
					TextBox attach = Row(form, "Attached:", string.Join("; ", (string[])message.Attachments.ToArray(typeof(string))), 100);
					attach.ReadOnly = true;
					TextBox body = new TextBox();
					body.Multiline = true;
					body.ScrollBars = ScrollBars.Vertical;
					body.Text = message.Body;
					body.SetBounds(10, 130, 460, 185);
					body.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					form.Controls.Add(body);
					Button send = new Button();
					send.Text = "Send";
					send.DialogResult = DialogResult.OK;
					send.SetBounds(310, 325, 75, 25);
					send.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
					Button cancel = new Button();
					cancel.Text = "Cancel";
					cancel.DialogResult = DialogResult.Cancel;
					cancel.SetBounds(395, 325, 75, 25);
					cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
					form.Controls.Add(send);
					form.Controls.Add(cancel);
					form.CancelButton = cancel;
					if (form.ShowDialog(owner) != DialogResult.OK)
					{
						return false;
					}
					message.To.Clear();
					message.To.AddRange(MailMessage.Split(to.Text));
					message.Cc.Clear();
					message.Cc.AddRange(MailMessage.Split(cc.Text));
					message.Subject = subject.Text;
					message.Body = body.Text;
				}
			}
			if (message.From.Length == 0)
			{
				message.From = Environment.UserName;
			}
			message.Date = DateTime.Now;
			// Unlike MAPISendMail, which hands the message to the mail system for delivery, this
			// stub only writes it as an .eml file under Sent Items in the local mail store, so no
			// recipient ever receives it.
			MailStore.Send(message);
			return true;
		}

		private static TextBox Row(Form form, string caption, string text, int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, y + 3, 70, 20);
			TextBox box = new TextBox();
			box.Text = text;
			box.SetBounds(80, y, 390, 20);
			box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			form.Controls.Add(label);
			form.Controls.Add(box);
			return box;
		}
	}
}
