using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The folders and host facts the program runs with.
	/// </summary>
	public class EGEnvironment
	{
		public EGEnvironment()
		{
		}

		public string UserName
		{
			get
			{
				return Environment.UserName;
			}
		}

		/// <summary>
		/// Per-user data: options, recent files, settings, the user's add-in registry.
		/// </summary>
		public static string ApplicationDataFolder
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GARRETRA"), "SEGuide");
			}
		}

		public static string ApplicationTempFolder
		{
			get
			{
				return Path.Combine(Path.GetTempPath(), "SEGuide-" + Environment.UserName);
			}
		}

		/// <summary>
		/// The program's folder, which holds the shipped AddInRegistry.xml.
		/// </summary>
		public static string BuiltInTasksFolder
		{
			get
			{
				return AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		/// <summary>
		/// The Styles folder beside the program, or null when there is none.
		/// </summary>
		public static string BuiltInStylesFolder
		{
			get
			{
				string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles");
				return Directory.Exists(folder) ? folder : null;
			}
		}

		/// <summary>
		/// Set by LearningEdition=true in the program's configuration file.
		/// </summary>
		public static bool LearningEditionMode
		{
			get
			{
				string setting = ConfigurationManager.AppSettings["LearningEdition"];
				return setting != null && string.Compare(setting, "true", true, CultureInfo.InvariantCulture) == 0;
			}
		}

		// Send To goes to the Word, Excel and mail stand-ins in stubs/, which are always there.
		public static bool WordAvail
		{
			get
			{
				return true;
			}
		}

		public static bool ExcelAvail
		{
			get
			{
				return true;
			}
		}

		public static bool MailAvail
		{
			get
			{
				return true;
			}
		}

		public static void InitializeFolders()
		{
			Directory.CreateDirectory(ApplicationDataFolder);
			Directory.CreateDirectory(ApplicationTempFolder);
		}

		/// <summary>
		/// Deletes what earlier runs left in the temporary folder; files still in use are kept.
		/// </summary>
		public static void CleanupTempFolder()
		{
			if (!Directory.Exists(ApplicationTempFolder))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(ApplicationTempFolder))
			{
				try
				{
					File.Delete(file);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
			foreach (string dir in Directory.GetDirectories(ApplicationTempFolder))
			{
				try
				{
					Directory.Delete(dir, true);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("User: {0}\r\n", UserName);
			sb.AppendFormat("Machine: {0}\r\n", Environment.MachineName);
			sb.AppendFormat("OS: {0}\r\n", Environment.OSVersion);
			sb.AppendFormat("CLR: {0}\r\n", Environment.Version);
			sb.AppendFormat("Culture: {0} / UI {1}\r\n", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name);
			sb.AppendFormat("Program folder: {0}\r\n", BuiltInTasksFolder);
			sb.AppendFormat("Application data folder: {0}\r\n", ApplicationDataFolder);
			sb.AppendFormat("Temporary folder: {0}\r\n", ApplicationTempFolder);
			return sb.ToString();
		}
	}
}
