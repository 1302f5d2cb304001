// Stands in for a MAPI message (simple MAPI's MapiMessage): recipients, subject, text and attached files.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;

namespace Mapi
{
	public class MailMessage
	{
		public string From = string.Empty;
		public ArrayList To = new ArrayList();
		public ArrayList Cc = new ArrayList();
		public ArrayList Bcc = new ArrayList();
		public string Subject = string.Empty;
		public string Body = string.Empty;
		public DateTime Date = DateTime.Now;
		/// <summary>
		/// Paths of the attached files.
		/// </summary>
		public ArrayList Attachments = new ArrayList();

		/// <summary>
		/// The message as a text file: header lines, a blank line, the text. Attachments are
		/// named in "X-Attachment:" lines and copied beside the file.
		/// </summary>
		public void Save(string path)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("From: ").Append(From).Append("\r\n");
			sb.Append("To: ").Append(Join(To)).Append("\r\n");
			if (Cc.Count > 0)
			{
				sb.Append("Cc: ").Append(Join(Cc)).Append("\r\n");
			}
			if (Bcc.Count > 0)
			{
				sb.Append("Bcc: ").Append(Join(Bcc)).Append("\r\n");
			}
			sb.Append("Subject: ").Append(Subject).Append("\r\n");
			sb.Append("Date: ").Append(Date.ToString("r", CultureInfo.InvariantCulture)).Append("\r\n");
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			foreach (string file in Attachments)
			{
				string copy = Path.Combine(folder, Path.GetFileNameWithoutExtension(path) + "-" + Path.GetFileName(file));
				if (File.Exists(file))
				{
					File.Copy(file, copy, true);
				}
				sb.Append("X-Attachment: ").Append(Path.GetFileName(copy)).Append("\r\n");
			}
			sb.Append("\r\n").Append(Body);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		public static MailMessage Load(string path)
		{
			MailMessage m = new MailMessage();
			string[] lines = File.ReadAllLines(path);
			int i = 0;
			for (; i < lines.Length && lines[i].Length > 0; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon < 0)
				{
					continue;
				}
				string key = lines[i].Substring(0, colon).Trim().ToLowerInvariant();
				string value = lines[i].Substring(colon + 1).Trim();
				switch (key)
				{
					case "from": m.From = value; break;
					case "to": m.To.AddRange(Split(value)); break;
					case "cc": m.Cc.AddRange(Split(value)); break;
					case "bcc": m.Bcc.AddRange(Split(value)); break;
					case "subject": m.Subject = value; break;
					case "date":
						DateTime d;
						if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
						{
							m.Date = d;
						}
						break;
					case "x-attachment": m.Attachments.Add(Path.Combine(Path.GetDirectoryName(path), value)); break;
				}
			}
			m.Body = i + 1 < lines.Length ? string.Join("\r\n", lines, i + 1, lines.Length - i - 1) : string.Empty;
			return m;
		}

		public static string Join(ArrayList list)
		{
			return string.Join("; ", (string[])list.ToArray(typeof(string)));
		}

		public static string[] Split(string value)
		{
			ArrayList list = new ArrayList();
			foreach (string s in value.Split(';', ','))
			{
				if (s.Trim().Length > 0)
				{
					list.Add(s.Trim());
				}
			}
			return (string[])list.ToArray(typeof(string));
		}
	}
}
