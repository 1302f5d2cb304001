// Stands in for the mail system behind MAPI (the user's message store): a folder per mail folder under <ApplicationData>/GARRETRA/Mail, one .eml text file per message; sent mail goes to "Sent Items".
using System;
using System.Collections;
using System.IO;

namespace Mapi
{
	public class MailStore
	{
		public const string SentItems = "Sent Items";

		private static string root;

		/// <summary>
		/// The folder that holds the mail folders (settable for tests).
		/// </summary>
		public static string Root
		{
			get
			{
				if (root == null)
				{
					root = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GARRETRA"), "Mail");
				}
				return root;
			}
			set { root = value; }
		}

		public static string[] Folders()
		{
			Directory.CreateDirectory(Path.Combine(Root, "Inbox"));
			Directory.CreateDirectory(Path.Combine(Root, SentItems));
			ArrayList list = new ArrayList();
			foreach (string dir in Directory.GetDirectories(Root))
			{
				list.Add(Path.GetFileName(dir));
			}
			list.Sort();
			return (string[])list.ToArray(typeof(string));
		}

		public static MailMessage[] Messages(string folder)
		{
			ArrayList list = new ArrayList();
			string dir = Path.Combine(Root, Path.GetFileName(folder));
			if (Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*.eml");
				Array.Sort(files);
				foreach (string file in files)
				{
					list.Add(MailMessage.Load(file));
				}
			}
			return (MailMessage[])list.ToArray(typeof(MailMessage));
		}

		/// <summary>
		/// Files the message under Sent Items and returns its path.
		/// </summary>
		public static string Send(MailMessage message)
		{
			string dir = Path.Combine(Root, SentItems);
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".eml");
			message.Save(path);
			return path;
		}
	}
}
