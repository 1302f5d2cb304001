using System.Collections;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// The top of the metadata server: its servers, binders and stored process folders. Each
	/// property gives the same object every time.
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
					binders = ((Folder)new OpenName(MetadataServer.BinderPrefix + Broker.Metadata().RepositoryName).SDSObject).Folders;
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
					storedProcesses = (Folder)new OpenName(MetadataServer.StoredProcessPrefix + Broker.Metadata().StoredProcessRepository).SDSObject;
				}
				return storedProcesses;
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
