using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A web application made from an element's code; a child of that element.</summary>
	public class IntrNet : Element
	{
		private string settings;
		private string fileRefType = string.Empty;

		internal IntrNet() : base(ElementType.IntrNet, null, null)
		{
		}

		public IntrNet(SubmitableElement source) : base(ElementType.IntrNet, source.Label, source.Container)
		{
			Parent = source.ID;
		}

		/// <summary>The application's settings as the IntrNet wizard serializes them.</summary>
		public string Settings
		{
			get { return settings; }
			set
			{
				settings = value;
				Modified();
			}
		}

		/// <summary>The kind of application file (its extension), which decides which code updates apply.</summary>
		public string FileRefType
		{
			get { return fileRefType; }
			set
			{
				fileRefType = value == null ? string.Empty : value;
				Modified();
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "Settings", settings);
			WriteValue(w, "FileRefType", fileRefType);
		}

		protected override void ReadProperties(XmlElement x)
		{
			settings = ReadValue(x, "Settings");
			fileRefType = ReadValue(x, "FileRefType");
			if (fileRefType == null)
			{
				fileRefType = string.Empty;
			}
		}
	}
}
