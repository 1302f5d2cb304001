using System;
using System.IO;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A file named by a local path or a server name (garretra://..., binder://...); Cache copies it into a
	/// local cache file that LocalFilePath then names.
	/// </summary>
	public class LinkedFile
	{
		private string filePath;
		private bool binaryTransfer;
		private string localFilePath;

		public string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				localFilePath = null;
			}
		}

		/// <summary>True copies the bytes as they are; false copies text, with this machine's line ends.</summary>
		public bool BinaryTransfer
		{
			get { return binaryTransfer; }
			set { binaryTransfer = value; }
		}

		public string FileNameNoExtension
		{
			get { return Path.GetFileNameWithoutExtension(filePath); }
		}

		/// <summary>The extension, with its dot.</summary>
		public string FileExtension
		{
			get { return Path.GetExtension(filePath); }
		}

		/// <summary>The cached copy, or the file itself if it was not cached.</summary>
		public string LocalFilePath
		{
			get { return localFilePath != null ? localFilePath : ToLocalPath(filePath); }
		}

		public void Cache(string extension)
		{
			string source = ToLocalPath(filePath);
			if (!File.Exists(source))
			{
				throw new FileNotFoundException("The file was not found: " + filePath, filePath);
			}
			string folder = Path.Combine(Path.GetTempPath(), "EGCache");
			Directory.CreateDirectory(folder);
			string target = Path.Combine(folder, Guid.NewGuid().ToString("N") + extension);
			if (binaryTransfer)
			{
				File.Copy(source, target, true);
			}
			else
			{
				File.WriteAllLines(target, File.ReadAllLines(source));
			}
			localFilePath = target;
		}

		public static bool FileExists(string name)
		{
			return File.Exists(ToLocalPath(name));
		}

		// A server name stands for a file of the server's folder on this machine.
		private static string ToLocalPath(string name)
		{
			if (name != null && GARRETRA.EG.SDS.Model.OpenName.IsServerName(name))
			{
				return new GARRETRA.EG.SDS.Model.OpenName(name).FileName;
			}
			return name;
		}
	}
}
