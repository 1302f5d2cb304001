/*
 * Refers to a file by name and reads it only when asked; edits to its text stay in memory until
 * Save, SaveAs or Export writes them. LocalFilePath maps a server-style name to a local file
 * through OpenName and throws FileNotFoundException when that file is not there, so reading,
 * sending, opening and copying can all throw. Only the file name and type go into the project
 * file, so unsaved edits are not kept with the project.
 */
using System;
using System.IO;
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A file on disk shown in the project (text, HTML, PDF, Office, script).</summary>
	public class ExternalFile : Element, ISaveable, IExportable, IFileElement, IOpenWith
	{
		private string fileName;
		private ExternalFileType fileType;
		// Edits of a text file not yet saved to it; null if none.
		private string changedText;

		internal ExternalFile() : base(ElementType.ExternalFile, null, null)
		{
		}

		public ExternalFile(string fileName, ExternalFileType type, string container)
			: base(ElementType.ExternalFile, Path.GetFileName(fileName), container)
		{
			this.fileName = fileName;
			this.fileType = type;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public ExternalFileType ExternalFileType
		{
			get { return fileType; }
		}

		public string LocalFilePath
		{
			get
			{
				// A server name is turned into its local file through OpenName; a null result is
				// treated like a missing file.
				string path = GARRETRA.EG.SDS.Model.OpenName.IsServerName(fileName) ? new GARRETRA.EG.SDS.Model.OpenName(fileName).FileName : fileName;
				if (path == null || !File.Exists(path))
				{
					throw new FileNotFoundException("The file was not found: " + fileName, fileName);
				}
				return path;
			}
		}

		/// <summary>The file's text, with the edits not yet saved.</summary>
		public string Text
		{
			// With no edits held, the disk is read on every call, so changes made to the file
			// outside the program show up.
			get { return changedText != null ? changedText : File.ReadAllText(LocalFilePath); }
			set { changedText = value; }
		}

		public override string GetText()
		{
			return Text;
		}

		protected override string GetSendFile(string folder, string host)
		{
			// With unsaved edits, a file holding them is written to the temporary folder under the
			// file's own name; otherwise the file on disk is handed over as it is.
			if (changedText != null)
			{
				string file = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(fileName));
				File.WriteAllText(file, changedText);
				return file;
			}
			return LocalFilePath;
		}

		public void OpenWithSystemViewer()
		{
			GARRETRA.EG.Utilities.UtilityFunctions.OpenWithSystemViewer(LocalFilePath);
		}

		public bool CanSave
		{
			get { return changedText != null; }
		}

		public bool Save()
		{
			if (changedText != null)
			{
				File.WriteAllText(fileName, changedText);
				// Clearing the edits makes CanSave false until the text is set again.
				changedText = null;
			}
			return true;
		}

		public bool CanSaveAs
		{
			get { return true; }
		}

		/// <summary>Writes the file to the path, which the element refers to from then on.</summary>
		public bool SaveAs(string path)
		{
			// Export runs while fileName still names the old file, so the old file can be copied
			// from.
			Export(path);
			fileName = path;
			changedText = null;
			Modified();
			return true;
		}

		public bool CanSaveInProject
		{
			get { return false; }
		}

		public void SaveInProject()
		{
			Save();
		}

		public string DefaultExtension
		{
			get { return Path.GetExtension(fileName); }
		}

		public string DefaultFileName
		{
			get { return Path.GetFileNameWithoutExtension(fileName); }
		}

		public void Export(string path)
		{
			if (changedText != null)
			{
				File.WriteAllText(path, changedText);
			}
			else if (string.Compare(Path.GetFullPath(path), Path.GetFullPath(LocalFilePath), StringComparison.OrdinalIgnoreCase) != 0)
			{
				// Copying a file onto itself is avoided: nothing is done when both full paths are
				// the same, compared without regard to case.
				File.Copy(LocalFilePath, path, true);
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "FileName", fileName);
			WriteValue(w, "FileType", fileType.ToString());
		}

		protected override void ReadProperties(XmlElement x)
		{
			fileName = ReadValue(x, "FileName");
			// The type is stored by enum name; an unknown or missing name makes Enum.Parse throw.
			fileType = (ExternalFileType)Enum.Parse(typeof(ExternalFileType), ReadValue(x, "FileType"));
		}
	}
}
