/*
 * Ties a data set that a run wrote to the element that ran, and passes data access, export and
 * sending on to its Data. It tells its Data about itself through AddOutputData when added to a
 * project, when DataSet is set inside one, and in Resolve, and removes itself with
 * RemoveOutputData. In the project file the Data's own XML is nested under DataSet.
 */
using System.Xml;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A data set a task's run wrote; a child of the task.</summary>
	public class OutputData : Element, ICanBeInputData, IExportable
	{
		private Data dataSet;

		internal OutputData() : base(ElementType.OutputData, null, null)
		{
		}

		/// <param name="parent">the element whose run wrote the data</param>
		/// <param name="openName">the data set's name or path, as the server reports it</param>
		public OutputData(Element parent, string openName) : base(ElementType.OutputData, null, parent.Container)
		{
			Parent = parent.ID;
			// A name that starts with Data.ServerPrefix, in any case, is parsed as a server name;
			// any other name is taken as a path.
			Data data = openName.StartsWith(Data.ServerPrefix, System.StringComparison.OrdinalIgnoreCase)
				? new Data(new GARRETRA.EG.SDS.Model.OpenName(openName))
				: new Data(openName, null, null, null);
			// The base constructor got no label, so the data's label is used.
			SetLabel(data.Label);
			dataSet = data;
		}

		public Data DataSet
		{
			get { return dataSet; }
			set
			{
				// The old data must drop this element before the new one takes it.
				if (dataSet != null)
				{
					dataSet.RemoveOutputData(this);
				}
				dataSet = value;
				// Outside a project the registration waits for OnAdded.
				if (dataSet != null && ProjectCollection != null)
				{
					dataSet.AddOutputData(this, ProjectCollection);
				}
				Modified();
			}
		}

		/// <summary>True once the data set exists.</summary>
		public bool IsDataCreated
		{
			get { return dataSet != null && dataSet.ProtectAccessor(); }
		}

		public bool IsSameData(ICanBeInputData other)
		{
			return dataSet != null && dataSet.IsSameData(other);
		}

		public bool ProtectAccessor()
		{
			return IsDataCreated;
		}

		public object DataModel
		{
			get { return dataSet == null ? null : dataSet.DataModel; }
		}

		public string DefaultExtension
		{
			get { return dataSet.DefaultExtension; }
		}

		public string DefaultFileName
		{
			get { return dataSet.DefaultFileName; }
		}

		public void Export(string path)
		{
			dataSet.Export(path);
		}

		protected override string GetSendFile(string folder, string host)
		{
			return dataSet.ExportCopy(folder, host);
		}

		internal override void OnAdded()
		{
			if (dataSet != null)
			{
				dataSet.AddOutputData(this, ProjectCollection);
			}
		}

		internal override void OnRemoved(ProjectCollection pc)
		{
			if (dataSet != null)
			{
				dataSet.RemoveOutputData(this);
			}
		}

		// The project may hold the same data as a data item; then that one is used.
		internal override void Resolve(ProjectCollection pc)
		{
			if (dataSet == null)
			{
				return;
			}
			// The first equal data item replaces the copy that was read; if none matches, the copy
			// is kept. Either way it is registered with the project.
			foreach (Element e in pc.GetAllElementsOfType(ElementType.Data))
			{
				if (((Data)e).IsSameData(dataSet))
				{
					dataSet = (Data)e;
					break;
				}
			}
			dataSet.AddOutputData(this, pc);
		}

		protected override void WriteProperties(XmlWriter w)
		{
			if (dataSet != null)
			{
				w.WriteStartElement("DataSet");
				dataSet.Write(w);
				w.WriteEndElement();
			}
		}

		protected override void ReadProperties(XmlElement x)
		{
			XmlElement d = x["DataSet"];
			if (d != null && d.FirstChild is XmlElement)
			{
				// Element.Create returns null for an unknown element name, and the cast gives null
				// for anything that is not Data.
				dataSet = Element.Create((XmlElement)d.FirstChild) as Data;
			}
		}
	}
}
