using System.Data;
using System.IO;
using System.Xml;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>An OLAP cube on a server. Tasks and exports use a slice of it: its facts as a table.</summary>
	public class Cube : Element, ICanBeInputData, IExportable
	{
		private string server;
		private string cubeName;

		internal Cube() : base(ElementType.Cube, null, null)
		{
		}

		/// <param name="reserved">not used; callers pass an empty string</param>
		public Cube(string name, GARRETRA.EG.Utilities.OpenName openName, string reserved, string container)
			: base(ElementType.Cube, name, container)
		{
			server = openName.ServerName;
			cubeName = openName.CubeName;
		}

		public string Server
		{
			get { return server; }
		}

		public string CubeName
		{
			get { return cubeName; }
		}

		public Element CreateSlice()
		{
			return CreateSlice(true);
		}

		/// <summary>Writes the cube's facts to a data file and returns it as a slice, added to the project if asked.</summary>
		public CubeSlice CreateSlice(bool addToProject)
		{
			DataTable facts = GARRETRA.EG.OLAP.OlapCube.Open(server, cubeName).Facts;
			Directory.CreateDirectory(EGEnvironment.ApplicationTempFolder);
			string path = Path.Combine(EGEnvironment.ApplicationTempFolder, MakeFileName(server + "_" + cubeName) + ".gds");
			DmBridge dm = ProjectCollection.DataModelFactory != null ? ProjectCollection.DataModelFactory.CreateDataModel() : new DmBridge();
			dm.ActiveDataSource = path;
			dm.WriteTable(facts);
			CubeSlice slice = new CubeSlice(this, path);
			if (addToProject && ProjectCollection != null)
			{
				ProjectCollection.AddElement(slice);
			}
			return slice;
		}

		public bool IsSameData(ICanBeInputData other)
		{
			Cube c = other as Cube;
			return c != null && c.server == server && c.cubeName == cubeName;
		}

		public bool ProtectAccessor()
		{
			return true;
		}

		// A cube has no table model; its slices have.
		public object DataModel
		{
			get { return null; }
		}

		public string DefaultExtension
		{
			get { return ".gds"; }
		}

		public string DefaultFileName
		{
			get { return MakeFileName(Label); }
		}

		public void Export(string path)
		{
			CreateSlice(false).Export(path);
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "Server", server);
			WriteValue(w, "CubeName", cubeName);
		}

		protected override void ReadProperties(XmlElement x)
		{
			server = ReadValue(x, "Server");
			cubeName = ReadValue(x, "CubeName");
		}
	}
}
