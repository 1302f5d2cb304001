using System.Collections;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// The top of the metadata server: its servers, binders and stored process folders. Each
	/// property gives the same object every time; the server is first asked when it is read.
	/// </summary>
	public class Root
	{
		private Collection servers;
		private Collection binders;
		private Folder storedProcesses;

		public Collection Servers
		{
			get
			{
				if (servers == null)
				{
					servers = new Collection(MetadataServer.NamePrefix, "Servers", new Collection.Loader(LoadServers));
				}
				return servers;
			}
		}

		public Collection Binders
		{
			get
			{
				if (binders == null)
				{
					binders = new Collection(MetadataServer.BinderPrefix, "Binders", new Collection.Loader(LoadBinders));
				}
				return binders;
			}
		}

		public Folder StoredProcesses
		{
			get
			{
				if (storedProcesses == null)
				{
					storedProcesses = new StoredProcessRoot();
				}
				return storedProcesses;
			}
		}

		private ArrayList LoadBinders()
		{
			return Children(MetadataServer.BinderPrefix + Broker.Metadata().RepositoryName);
		}

		private static ArrayList Children(string openName)
		{
			ArrayList list = new ArrayList();
			foreach (Base b in ((Folder)new OpenName(openName).SDSObject).Folders)
			{
				list.Add(b);
			}
			return list;
		}

		/// <summary>
		/// The top stored process folder, looked up in the repository named when it is read.
		/// </summary>
		private class StoredProcessRoot : Folder
		{
			public StoredProcessRoot() : base(MetadataServer.StoredProcessPrefix, "Stored Processes")
			{
			}

			protected override ArrayList LoadChildren()
			{
				return Children(MetadataServer.StoredProcessPrefix + Broker.Metadata().StoredProcessRepository);
			}
		}

		private ArrayList LoadServers()
		{
			ArrayList list = new ArrayList();
			foreach (ServerInfo info in Broker.Metadata().Servers)
			{
				list.Add(new Server(info));
			}
			return list;
		}
	}
}
