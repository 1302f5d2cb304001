namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// An object listed by the metadata server. Folders hold other objects; items can be added
	/// to a project.
	/// </summary>
	public class Base
	{
		public enum eNodeType
		{
			Folder,
			Item
		}

		private string openName;
		private string name;
		private eNodeType nodeType;

		protected Base(string openName, string name, eNodeType nodeType)
		{
			this.openName = openName;
			this.name = name;
			this.nodeType = nodeType;
		}

		public string Name
		{
			get { return name; }
		}

		public string OpenName
		{
			get { return openName; }
		}

		public eNodeType NodeType
		{
			get { return nodeType; }
		}

		public string Repository
		{
			get { return Broker.Metadata().RepositoryName; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
