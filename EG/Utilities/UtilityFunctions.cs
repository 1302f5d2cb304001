using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace GARRETRA.EG.Utilities
{
	public class UtilityFunctions
	{
		/// <summary>
		/// The exception and all its inner exceptions, each with type, message and stack trace.
		/// </summary>
		public static string DeepExceptionToString(Exception ex)
		{
			StringBuilder sb = new StringBuilder();
			for (int depth = 0; ex != null; ex = ex.InnerException, depth++)
			{
				if (depth > 0)
				{
					sb.Append("---> Inner exception:\r\n");
				}
				sb.AppendFormat("{0}: {1}\r\n{2}\r\n", ex.GetType().FullName, ex.Message, ex.StackTrace);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The ERROR lines of a server message (a log), or the whole text when it has none.
		/// </summary>
		public static string ExtractGARRETRAMessage(string message)
		{
			if (message == null)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder();
			foreach (string line in message.Replace("\r\n", "\n").Split('\n'))
			{
				if (line.TrimStart().StartsWith("ERROR"))
				{
					sb.Append(line.Trim()).Append("\r\n");
				}
			}
			return sb.Length > 0 ? sb.ToString().TrimEnd() : message;
		}

		/// <summary>
		/// A name the code server accepts: letters, digits and underscores, not starting with a digit,
		/// at most maxLength characters.
		/// </summary>
		public static string GetValidGARRETRAName(string name, int maxLength)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in name.Trim())
			{
				sb.Append((c < 128 && char.IsLetterOrDigit(c)) || c == '_' ? c : '_');
			}
			if (sb.Length == 0 || char.IsDigit(sb[0]))
			{
				sb.Insert(0, '_');
			}
			if (sb.Length > maxLength)
			{
				sb.Length = maxLength;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Opens the file in the program the desktop associates with it (through xdg-open where the
		/// shell does not start documents). A file that no program opens is reported as not found.
		/// </summary>
		public static void OpenWithSystemViewer(string path)
		{
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("The file \"" + path + "\" can't be found.", path);
			}
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					Process.Start("xdg-open", "\"" + path + "\"");
				}
				else
				{
					Process.Start(path);
				}
			}
			catch (Win32Exception e)
			{
				throw new FileNotFoundException("No program is set up to open \"" + path + "\": " + e.Message, path, e);
			}
		}
	}
}
