using System;
using System.IO;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Checks on the paths data is exported to.
	/// </summary>
	public sealed class DataExportHelper
	{
		private DataExportHelper()
		{
		}

		// Expands environment variables (%NAME%) in a path; server names are left as they are.
		public static string ResolvePath(string path)
		{
			if (path == null || IsServerName(path))
			{
				return path;
			}
			return Environment.ExpandEnvironmentVariables(path);
		}

		// True for a path to a file on this machine (not a folder, not a server name).
		public static bool PathIsFile(string path)
		{
			if (path == null || path.Length == 0 || IsServerName(path))
			{
				return false;
			}
			try
			{
				return Path.IsPathRooted(path) && Path.GetFileName(path).Length > 0 && !Directory.Exists(path);
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		// True for a file in the product's own data format.
		public static bool PathIsGarretraDataFile(string path)
		{
			if (path == null)
			{
				return false;
			}
			try
			{
				return String.Compare(Path.GetExtension(path), MetadataServer.DataFileExtension, StringComparison.OrdinalIgnoreCase) == 0;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// A data set file name must make a valid member name: a letter or underscore, then
		/// letters, digits or underscores, at most 32 in all.
		/// </summary>
		public static bool FilePathIsValidGarretraDataFilePath(string path)
		{
			if (!PathIsGarretraDataFile(path))
			{
				return false;
			}
			string name = Path.GetFileNameWithoutExtension(path);
			if (name.Length == 0 || name.Length > 32 || !(Char.IsLetter(name[0]) || name[0] == '_'))
			{
				return false;
			}
			foreach (char c in name)
			{
				if (!(c < 128 && (Char.IsLetterOrDigit(c) || c == '_')))
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsServerName(string path)
		{
			return path.StartsWith(MetadataServer.NamePrefix, StringComparison.OrdinalIgnoreCase);
		}
	}
}
