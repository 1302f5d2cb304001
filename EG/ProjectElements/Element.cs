using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Xml;
using GARRETRA.EG.DataAccess.PublishByEmail;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// An item of a project. Parent is the ID of the element it belongs to (a log's task, a
	/// note's element), Container the ID of the process flow (or project) it is shown in.
	/// </summary>
	public abstract class Element : IDisposable
	{
		private string id;
		private string label;
		private string container;
		private string parent;
		private ElementType type;
		private bool isDisposed;
		private bool hasError;
		private Exception errorException;
		internal ProjectCollection projectCollection;

		protected Element(ElementType type, string label, string container)
		{
			this.id = Guid.NewGuid().ToString();
			this.type = type;
			this.label = label == null ? string.Empty : label;
			this.container = container;
		}

		public string ID
		{
			get { return id; }
		}

		public string Label
		{
			get { return label; }
		}

		// Renaming goes through ProjectCollection.RenameElement so that ElementRenamed is raised.
		internal void SetLabel(string newLabel)
		{
			label = newLabel;
		}

		public ElementType Type
		{
			get { return type; }
		}

		public string Container
		{
			get { return container; }
			set
			{
				container = value;
				Modified();
			}
		}

		public string Parent
		{
			get { return parent; }
			set
			{
				parent = value;
				Modified();
			}
		}

		/// <summary>The label prefixed by the label of the element it belongs to.</summary>
		public string ParentedLabel
		{
			get
			{
				Element p = ParentElement;
				if (p == null)
				{
					return Label;
				}
				return p.Label + " - " + Label;
			}
		}

		protected Element ParentElement
		{
			get
			{
				if (parent == null || projectCollection == null)
				{
					return null;
				}
				return projectCollection.GetElement(parent);
			}
		}

		public ProjectCollection ProjectCollection
		{
			get { return projectCollection; }
		}

		public bool IsDisposed
		{
			get { return isDisposed; }
		}

		public bool HasError
		{
			get { return hasError; }
			set { hasError = value; }
		}

		public Exception ErrorException
		{
			get { return errorException; }
			set { errorException = value; }
		}

		public virtual Icon GetIcon(Size size)
		{
			return new Icon(SystemIcons.Application, size);
		}

		/// <summary>The text the element holds (code, log, note, file contents); null if none.</summary>
		public virtual string GetText()
		{
			return null;
		}

		public void SendToWord()
		{
			SendTo("Word");
		}

		public void SendToExcel()
		{
			SendTo("Excel");
		}

		public void SendToMailRecipient()
		{
			SendTo("Mail");
		}

		// Writes the element to a temporary file and hands it to the host program.
		private void SendTo(string host)
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string file = GetSendFile(folder, host);
			if (host == "Word")
			{
				Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
				word.Documents.Open(file, Label);
				word.Visible = true;
			}
			else if (host == "Excel")
			{
				Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
				excel.Workbooks.Open(file, Label);
				excel.Visible = true;
			}
			else
			{
				StringCollection attachments = new StringCollection();
				attachments.Add(file);
				StringCollection none = new StringCollection();
				SendToMailHelper.Send(attachments, Label, string.Empty, string.Empty, none, none, none, string.Empty, string.Empty, true);
			}
		}

		/// <summary>Writes the element to a file in the folder for the host (Word, Excel, Mail).</summary>
		protected virtual string GetSendFile(string folder, string host)
		{
			string text = GetText();
			if (text == null)
			{
				throw new ElementException(ElementExceptionType.Unknown, "\"" + Label + "\" has no content to send.", this);
			}
			string file = Path.Combine(folder, MakeFileName(Label) + ".txt");
			File.WriteAllText(file, text);
			return file;
		}

		internal static string MakeFileName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(c, '_');
			}
			return name;
		}

		protected void Modified()
		{
			if (projectCollection != null)
			{
				projectCollection.SetModified();
			}
		}

		/// <summary>Elements of the project whose Parent is this element.</summary>
		public ArrayList GetChildren()
		{
			ArrayList list = new ArrayList();
			if (projectCollection != null)
			{
				foreach (Element e in projectCollection.GetElementList())
				{
					if (e.parent == id)
					{
						list.Add(e);
					}
				}
			}
			return list;
		}

		// Project file: every element is one XML element whose name is its class; the common
		// values are attributes, the rest are child elements written by the subclass.
		internal void Write(XmlWriter w)
		{
			w.WriteStartElement(GetType().Name);
			w.WriteAttributeString("ID", id);
			w.WriteAttributeString("Label", label);
			if (container != null) w.WriteAttributeString("Container", container);
			if (parent != null) w.WriteAttributeString("Parent", parent);
			if (hasError) w.WriteAttributeString("HasError", "true");
			WriteProperties(w);
			w.WriteEndElement();
		}

		internal void Read(XmlElement x)
		{
			id = x.GetAttribute("ID");
			label = x.GetAttribute("Label");
			container = x.HasAttribute("Container") ? x.GetAttribute("Container") : null;
			parent = x.HasAttribute("Parent") ? x.GetAttribute("Parent") : null;
			hasError = x.GetAttribute("HasError") == "true";
			ReadProperties(x);
		}

		internal static Element Create(XmlElement x)
		{
			Type t = typeof(Element).Assembly.GetType(typeof(Element).Namespace + "." + x.Name, false);
			if (t == null || !typeof(Element).IsAssignableFrom(t) || t == typeof(ProjectCollection))
			{
				return null;
			}
			Element e = (Element)Activator.CreateInstance(t, true);
			e.Read(x);
			return e;
		}

		internal virtual void OnAdded()
		{
		}

		internal virtual void OnRemoved(ProjectCollection pc)
		{
		}

		// After a project is read: turn the IDs the element saved back into elements.
		internal virtual void Resolve(ProjectCollection pc)
		{
		}

		protected virtual void WriteProperties(XmlWriter w)
		{
		}

		protected virtual void ReadProperties(XmlElement x)
		{
		}

		// Carriage returns are written as character references; XML would read them back as bare
		// line feeds.
		protected static void WriteValue(XmlWriter w, string name, string value)
		{
			if (value == null)
			{
				return;
			}
			w.WriteStartElement(name);
			string[] parts = value.Split('\r');
			for (int i = 0; i < parts.Length; i++)
			{
				if (i > 0)
				{
					w.WriteCharEntity('\r');
				}
				w.WriteString(parts[i]);
			}
			w.WriteEndElement();
		}

		protected static string ReadValue(XmlElement x, string name)
		{
			XmlElement v = x[name];
			return v == null ? null : v.InnerText;
		}

		protected static void WriteList(XmlWriter w, string name, ArrayList values)
		{
			w.WriteStartElement(name);
			foreach (object o in values)
			{
				w.WriteElementString("Item", Convert.ToString(o));
			}
			w.WriteEndElement();
		}

		protected static ArrayList ReadList(XmlElement x, string name)
		{
			ArrayList list = new ArrayList();
			XmlElement v = x[name];
			if (v != null)
			{
				foreach (XmlNode n in v.ChildNodes)
				{
					list.Add(n.InnerText);
				}
			}
			return list;
		}

		/// <summary>A copy of this element with a new ID, not in any project.</summary>
		protected Element CopyElement()
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);
			Write(w);
			w.Flush();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sw.ToString());
			Element copy = (Element)Activator.CreateInstance(GetType(), true);
			copy.Read(doc.DocumentElement);
			copy.id = Guid.NewGuid().ToString();
			return copy;
		}

		public virtual void Dispose()
		{
			isDisposed = true;
		}
	}
}
