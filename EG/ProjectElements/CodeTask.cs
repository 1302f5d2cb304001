/*
 * Holds a program either embedded as text or linked to a file on disk, with save logic that moves
 * between the two. For a linked file, SubmitString reads the file until an edit sets textChanged;
 * after that the in-memory text wins until Save writes it back or SaveAs relinks it, and
 * SaveInProject embeds the current code and drops the link. WriteProperties stores the text only
 * when it is embedded or holds unsaved edits, and ReadProperties rebuilds textChanged from whether
 * Text was stored.
 */
using System;
using System.IO;
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A program the user writes. Its code is embedded in the project, or linked to a code
	/// file (FileName) that Save writes back.
	/// </summary>
	public class CodeTask : SubmitableElement, ISaveable, IExportable, IFileElement, IOpenWith
	{
		private string text = string.Empty;
		/// <summary>
		/// Null means embedded; otherwise this is the path of the linked code file.
		/// </summary>
		private string fileName;
		// For a linked file: text holds edits not yet saved to the file.
		private bool textChanged;
		private bool isViewDirty;

		internal CodeTask() : base(TaskType.Garretra, null, null)
		{
		}

		public CodeTask(string label, string container) : base(TaskType.Garretra, label, container)
		{
		}

		public CodeTask(string path, bool embed, string container)
			: base(TaskType.Garretra, Path.GetFileNameWithoutExtension(path), container)
		{
			// Checked in both modes: embedding has to read the file, and a link has to point at an
			// existing one.
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("The code file was not found: " + path, path);
			}
			if (embed)
			{
				text = File.ReadAllText(path);
			}
			else
			{
				fileName = path;
			}
		}

		/// <summary>A program made from the code a task generates.</summary>
		public CodeTask(SubmitableElement source, string container) : base(TaskType.Garretra, "Code for " + source.Label, container)
		{
			string code = source.SubmitString;
			// Code that is only whitespace counts as none, so no empty program is made from it.
			if (code == null || code.Trim().Length == 0)
			{
				throw new ElementException(ElementExceptionType.BadSyntax, "\"" + source.Label + "\" has no code to copy.", source);
			}
			text = code;
		}

		public CodeTask(Code code, string container) : base(TaskType.Garretra, code.Label, container)
		{
			text = code.Text;
		}

		public bool Embedded
		{
			get { return fileName == null; }
		}

		public string FileName
		{
			get { return fileName; }
		}

		public override string SubmitString
		{
			get
			{
				// The file is read on every call, so changes made outside show up until the first
				// edit here.
				if (fileName != null && !textChanged)
				{
					return File.ReadAllText(fileName);
				}
				return text;
			}
			set
			{
				text = value == null ? string.Empty : value;
				if (fileName != null)
				{
					textChanged = true;
				}
				Modified();
			}
		}

		public override string GetText()
		{
			return SubmitString;
		}

		public bool IsReadOnly
		{
			// False for an embedded program or a missing file; only the file's read-only attribute
			// is checked.
			get { return fileName != null && File.Exists(fileName) && (File.GetAttributes(fileName) & FileAttributes.ReadOnly) != 0; }
		}

		/// <summary>Set by the editor while it holds edits not yet put into SubmitString.</summary>
		public bool IsViewDirty
		{
			get { return isViewDirty; }
			set { isViewDirty = value; }
		}

		public string LocalFilePath
		{
			get
			{
				if (fileName != null)
				{
					return fileName;
				}
				// An embedded program is written on each call to a temp file named from its label,
				// overwriting any earlier copy, so an outside viewer gets the current text.
				string temp = Path.Combine(Path.GetTempPath(), DefaultFileName + DefaultExtension);
				File.WriteAllText(temp, text);
				return temp;
			}
		}

		public void OpenWithSystemViewer()
		{
			GARRETRA.EG.Utilities.UtilityFunctions.OpenWithSystemViewer(LocalFilePath);
		}

		#region ISaveable, IExportable

		public bool CanSave
		{
			// Save applies only to a linked file that has edits and may be written; Save As and
			// Save in Project cover the other cases.
			get { return fileName != null && textChanged && !IsReadOnly; }
		}

		public bool Save()
		{
			// An embedded program has no file to write, so saving only calls Modified and reports
			// success.
			if (fileName == null)
			{
				Modified();
				return true;
			}
			if (IsReadOnly)
			{
				throw new UnauthorizedAccessException("The file is read-only: " + fileName);
			}
			File.WriteAllText(fileName, text);
			textChanged = false;
			isViewDirty = false;
			return true;
		}

		public bool CanSaveAs
		{
			get { return true; }
		}

		/// <summary>Writes the code to the file, which the element is linked to from then on.</summary>
		public bool SaveAs(string path)
		{
			// A path already used by another element of the project is refused; relinking this
			// element to its own file is allowed.
			if (ProjectCollection != null)
			{
				Element other = ProjectCollection.FindFileElement(path);
				if (other != null && other != this)
				{
					throw new ElementException(ElementExceptionType.FileExists, "The file is already in the project: " + path, other);
				}
			}
			// Read before fileName changes, so the current code, whether from the file or from
			// edits, is what gets written.
			string code = SubmitString;
			File.WriteAllText(path, code);
			text = code;
			fileName = path;
			textChanged = false;
			isViewDirty = false;
			Modified();
			return true;
		}

		public bool CanSaveInProject
		{
			get { return fileName != null; }
		}

		public void SaveInProject()
		{
			// Read while still linked, so an unedited link copies the file's current contents into
			// the project.
			text = SubmitString;
			fileName = null;
			textChanged = false;
			Modified();
		}

		public string DefaultExtension
		{
			get { return ".garretra"; }
		}

		public string DefaultFileName
		{
			get { return MakeFileName(Label); }
		}

		public void Export(string path)
		{
			File.WriteAllText(path, SubmitString);
		}

		#endregion

		protected override void WriteProperties(XmlWriter w)
		{
			base.WriteProperties(w);
			WriteValue(w, "FileName", fileName);
			if (fileName == null || textChanged)
			{
				WriteValue(w, "Text", text);
			}
		}

		protected override void ReadProperties(XmlElement x)
		{
			base.ReadProperties(x);
			fileName = ReadValue(x, "FileName");
			string t = ReadValue(x, "Text");
			// Example: a stored FileName together with Text means edits were unsaved, so
			// textChanged is true; with no FileName the program is embedded and textChanged stays
			// false.
			textChanged = fileName != null && t != null;
			text = t == null ? string.Empty : t;
		}
	}
}
