// Stands in for a stored process definition kept by the GARRETRA metadata server (one .sp file: name, description, prompts and code).
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Interop.GARRETRAMetadata
{
	public class StoredProcessDefinition
	{
		public class Parameter
		{
			public string Name;
			public string Label;
			public string DefaultValue;

			public Parameter(string name, string label, string defaultValue)
			{
				Name = name;
				Label = label;
				DefaultValue = defaultValue;
			}
		}

		public string Id = Guid.NewGuid().ToString();
		public string Name = "";
		public string Description = "";
		public string Code = "";
		public ArrayList Parameters = new ArrayList();

		public static StoredProcessDefinition Load(string path)
		{
			return FromXml(File.ReadAllText(path, Encoding.UTF8));
		}

		public void Save(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, ToXml(), new UTF8Encoding(false));
		}

		public string ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("storedprocess");
			root.SetAttribute("id", Id);
			root.SetAttribute("name", Name);
			doc.AppendChild(root);
			XmlElement desc = doc.CreateElement("description");
			desc.InnerText = Description;
			root.AppendChild(desc);
			foreach (Parameter p in Parameters)
			{
				XmlElement pe = doc.CreateElement("parameter");
				pe.SetAttribute("name", p.Name);
				pe.SetAttribute("label", p.Label);
				pe.SetAttribute("default", p.DefaultValue);
				root.AppendChild(pe);
			}
			XmlElement code = doc.CreateElement("code");
			code.AppendChild(doc.CreateCDataSection(Code));
			root.AppendChild(code);
			return doc.OuterXml;
		}

		public static StoredProcessDefinition FromXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;
			StoredProcessDefinition d = new StoredProcessDefinition();
			d.Id = root.GetAttribute("id");
			d.Name = root.GetAttribute("name");
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement el = node as XmlElement;
				if (el == null)
				{
					continue;
				}
				if (el.Name == "description")
				{
					d.Description = el.InnerText;
				}
				else if (el.Name == "code")
				{
					d.Code = el.InnerText;
				}
				else if (el.Name == "parameter")
				{
					d.Parameters.Add(new Parameter(el.GetAttribute("name"), el.GetAttribute("label"), el.GetAttribute("default")));
				}
			}
			return d;
		}
	}
}
