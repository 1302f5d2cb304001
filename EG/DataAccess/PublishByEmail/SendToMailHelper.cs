using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Mapi;

namespace GARRETRA.EG.DataAccess.PublishByEmail
{
	/// <summary>
	/// Sends files by mail through MAPI.
	/// </summary>
	public class SendToMailHelper
	{
		/// <summary>
		/// Sends the attachments. mainFile names the message when subject is empty; with
		/// showDialog the user completes the message first. Throws MapiException when the user
		/// cancels or the mail cannot be sent.
		/// </summary>
		public static void Send(StringCollection attachments, string mainFile, string subject, string body,
			StringCollection to, StringCollection cc, StringCollection bcc, string senderName, string senderAddress, bool showDialog)
		{
			MailMessage message = new MailMessage();
			foreach (string file in attachments)
			{
				message.Attachments.Add(file);
			}
			message.Subject = subject != null && subject.Length > 0 ? subject : Path.GetFileName(mainFile == null ? string.Empty : mainFile);
			message.Body = body == null ? string.Empty : body;
			if (senderAddress != null && senderAddress.Length > 0)
			{
				message.From = senderName != null && senderName.Length > 0 ? senderName + " <" + senderAddress + ">" : senderAddress;
			}
			Add(message.To, to);
			Add(message.Cc, cc);
			Add(message.Bcc, bcc);
			bool sent;
			try
			{
				sent = MapiSession.SendMail(Form.ActiveForm, message, showDialog);
			}
			catch (Exception e)
			{
				throw new MapiException("The mail could not be sent: " + e.Message, e);
			}
			if (!sent)
			{
				throw new MapiException("The mail was not sent.");
			}
		}

		private static void Add(System.Collections.ArrayList target, StringCollection source)
		{
			if (source != null)
			{
				foreach (string s in source)
				{
					target.Add(s);
				}
			}
		}
	}
}
