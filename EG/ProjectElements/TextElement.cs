/*
 * Keeps an element's text in a StringBuilder. The text is written into the project file as its
 * Text value and read back on load. Setting or appending the text marks the element modified.
 * SaveAs and Export write the text to a file, while Save and SaveInProject only mark the element
 * modified.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>An element whose content is text kept in the project (log, note, code).</summary>
	public abstract class TextElement : Element, ISaveable, IExportable
	{
		private StringBuilder text = new StringBuilder();

		protected TextElement(ElementType type, string label, string container) : base(type, label, container)
		{
		}

		public string Text
		{
			get { return text.ToString(); }
			set
			{
				// A null value becomes empty text, so Text never returns null.
				text = new StringBuilder(value == null ? string.Empty : value);
				Modified();
			}
		}

		public void AppendText(string more)
		{
			text.Append(more);
			Modified();
		}

		public override string GetText()
		{
			return Text;
		}

		public abstract string DefaultExtension { get; }

		public string DefaultFileName
		{
			get { return MakeFileName(Label); }
		}

		// The text is saved with the project.
		public bool CanSave
		{
			get { return false; }
		}

		public bool Save()
		{
			Modified();
			return true;
		}

		public bool CanSaveAs
		{
			get { return true; }
		}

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
			Modified();
		}

		public void Export(string path)
		{
			File.WriteAllText(path, Text);
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "Text", Text);
		}

		protected override void ReadProperties(XmlElement x)
		{
			string t = ReadValue(x, "Text");
			// Loading sets the text directly, without marking the element modified.
			text = new StringBuilder(t == null ? string.Empty : t);
		}
	}
}
