using System;
using System.IO;
using GARRETRA.EG.SDS.Metadata;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// The client of the metadata server (the stand-in set up by servers.xml).
	/// </summary>
	public class Broker : IDisposable
	{
		private Root root = new Root();
		private IMetadataManager metadataManager = new Manager();

		public Root Root
		{
			get { return root; }
		}

		public IMetadataManager MetadataManager
		{
			get { return metadataManager; }
		}

		/// <summary>
		/// The server marked local in servers.xml; throws when there is none.
		/// </summary>
		public Server LocalServer
		{
			get
			{
				ServerInfo info = Metadata().LocalServer;
				if (info == null)
				{
					throw new SDSException(eErrorCodes.ServerNotFound, "No local server is defined in " + MetadataServer.SettingsPath + ".");
				}
				return new Server(info);
			}
		}

		/// <summary>
		/// Every task is allowed unless servers.xml has a &lt;deny task="clsid"/&gt; line for it.
		/// </summary>
		public bool IsTaskAllowed(string clsid)
		{
			try
			{
				return !Metadata().IsTaskDenied(clsid);
			}
			catch (MetadataException)
			{
				return true;
			}
		}

		public void Dispose()
		{
			root = new Root();
		}

		public static string RepositoryName
		{
			get { return Metadata().RepositoryName; }
		}

		public static string StoredProcessRepositoryName
		{
			get { return Metadata().StoredProcessRepository; }
		}

		/// <summary>
		/// The settings of the metadata server; a settings file that cannot be read gives a
		/// MetadataException.
		/// </summary>
		internal static MetadataServer Metadata()
		{
			try
			{
				return MetadataServer.Open();
			}
			catch (MetadataServerException e)
			{
				throw new MetadataException(e.ErrorCode, MetadataServer.SettingsPath, e.Message, e);
			}
			catch (IOException e)
			{
				throw new MetadataException(3, MetadataServer.SettingsPath, e.Message, e);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new MetadataException(4, MetadataServer.SettingsPath, e.Message, e);
			}
		}

		private class Manager : IMetadataManager
		{
			public Repository.eType GetObjectMapEntry(Type modelType)
			{
				if (modelType == typeof(StoredProcess))
				{
					return Repository.eType.StoredProcess;
				}
				if (modelType == typeof(Binder))
				{
					return Repository.eType.Binder;
				}
				return Repository.eType.Server;
			}

			public IRepository GetActiveRepository(Repository.eType type)
			{
				MetadataServer md = Metadata();
				switch (type)
				{
					case Repository.eType.StoredProcess:
						return new Repository(md.StoredProcessRepository, Directory.Exists(md.StoredProcessesRoot));
					case Repository.eType.Binder:
						return new Repository(md.RepositoryName, Directory.Exists(md.BindersRoot));
					default:
						bool connected = false;
						foreach (ServerInfo s in md.Servers)
						{
							connected |= Directory.Exists(s.Root);
						}
						return new Repository(md.RepositoryName, connected);
				}
			}
		}
	}
}
