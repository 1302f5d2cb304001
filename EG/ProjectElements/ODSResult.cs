/*
 * Wraps a result file written by a run, recorded by its path and result type and persisted as the
 * FileName and ResultType properties. Reading, sending, opening and exporting the file all go
 * through LocalFilePath. LocalFilePath checks that the file exists and, through the project's
 * CanDownload, asks before a big file is fetched.
 */
using System;
using System.IO;
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A result file (HTML, RTF, PDF, listing, XML) a run produced; a child of the element that ran.</summary>
	public class ODSResult : Element, IFileElement, IOpenWith, ISaveable, IExportable
	{
		public enum ODSResultTypes
		{
			Html,
			Text,
			Pdf,
			Rtf,
			Xml
		}

		private string fileName;
		private ODSResultTypes resultType;

		internal ODSResult() : base(ElementType.ODSResult, null, null)
		{
		}

		/// <summary>
		/// The label is the type name in upper case, so Html gives HTML; the result sits in the
		/// parent's container, and Parent makes it go when the parent is deleted.
		/// </summary>
		public ODSResult(Element parent, string fileName, ODSResultTypes resultType)
			: base(ElementType.ODSResult, resultType.ToString().ToUpper(), parent.Container)
		{
			Parent = parent.ID;
			this.fileName = fileName;
			this.resultType = resultType;
		}

		public ODSResultTypes ResultType
		{
			get { return resultType; }
		}

		/// <summary>The result file; a big file is fetched only if the user agrees.</summary>
		public string LocalFilePath
		{
			get
			{
				if (!File.Exists(fileName))
				{
					throw new FileNotFoundException("The result file was not found: " + fileName, fileName);
				}
				// CanDownload allows anything under 10 MB, or any size when no handler is
				// attached; a refused fetch also surfaces as FileNotFoundException.
				if (ProjectCollection != null && !ProjectCollection.CanDownload(new FileInfo(fileName).Length))
				{
					throw new FileNotFoundException("The result file was not fetched: " + fileName, fileName);
				}
				return fileName;
			}
		}

		public override string GetText()
		{
			// PDF results give null rather than text; the other types are read whole and can throw
			// as LocalFilePath does.
			return resultType == ODSResultTypes.Pdf ? null : File.ReadAllText(LocalFilePath);
		}

		protected override string GetSendFile(string folder, string host)
		{
			return LocalFilePath;
		}

		public void OpenWithSystemViewer()
		{
			GARRETRA.EG.Utilities.UtilityFunctions.OpenWithSystemViewer(LocalFilePath);
		}

		public bool CanSave
		{
			get { return false; }
		}

		/// <summary>
		/// Reports success without writing, since CanSave is false and the file leaves only through
		/// SaveAs or Export.
		/// </summary>
		public bool Save()
		{
			return true;
		}

		public bool CanSaveAs
		{
			get { return true; }
		}

		/// <summary>
		/// Copies the file over path, replacing any file there; it returns true or throws.
		/// </summary>
		public bool SaveAs(string path)
		{
			Export(path);
			return true;
		}

		public bool CanSaveInProject
		{
			get { return false; }
		}

		public void SaveInProject()
		{
		}

		public string DefaultExtension
		{
			// Extension of the stored file name with its dot, e.g. .html.
			get { return Path.GetExtension(fileName); }
		}

		public string DefaultFileName
		{
			get { return MakeFileName(ParentedLabel); }
		}

		public void Export(string path)
		{
			File.Copy(LocalFilePath, path, true);
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "FileName", fileName);
			WriteValue(w, "ResultType", resultType.ToString());
		}

		protected override void ReadProperties(XmlElement x)
		{
			fileName = ReadValue(x, "FileName");
			// Enum.Parse throws unless the stored value is a name or number of ODSResultTypes.
			resultType = (ODSResultTypes)Enum.Parse(typeof(ODSResultTypes), ReadValue(x, "ResultType"));
		}
	}
}
