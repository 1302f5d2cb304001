using System;
using System.IO;
using Interop.GARRETRA;
using Interop.GARRETRAMetadata;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// The name of an object on the metadata server:
	/// garretra://Server[/LIB[/MEMBER]] (a server, a library, a data set), garretra://Server/path/file
	/// (a file on the server), binder://Repository/Binder/path (a binder and its files),
	/// storedprocess://Repository/folder/name (a stored process); "|table" after a .db file names
	/// a table in it. Any other string is kept as it is (a local file).
	/// </summary>
	public class OpenName
	{
		private string name;
		private string scheme;
		private string[] parts = new string[0];
		private string table;

		public OpenName(string name)
		{
			this.name = name == null ? string.Empty : name;
			foreach (string prefix in new string[] { MetadataServer.NamePrefix, MetadataServer.BinderPrefix, MetadataServer.StoredProcessPrefix })
			{
				if (this.name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				{
					scheme = prefix;
					string rest = this.name.Substring(prefix.Length);
					int bar = rest.IndexOf('|');
					if (bar >= 0)
					{
						table = rest.Substring(bar + 1);
						rest = rest.Substring(0, bar);
					}
					parts = rest.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
					break;
				}
			}
		}

		public static bool IsServerName(string name)
		{
			return new OpenName(name).scheme != null;
		}

		public override string ToString()
		{
			return name;
		}

		public UtilOpenName.eNamespace Namespace
		{
			get { return UtilOpenName.GetNamespace(name); }
		}

		/// <summary>
		/// The server of a garretra:// name; null for every other name.
		/// </summary>
		public string ServerName
		{
			get { return scheme == MetadataServer.NamePrefix && parts.Length > 0 ? parts[0] : null; }
		}

		public string TableName
		{
			get { return table; }
		}

		public string DisplayName
		{
			get
			{
				if (table != null)
				{
					return table;
				}
				if (scheme == null)
				{
					int sep = name.LastIndexOfAny(new char[] { '/', '\\' });
					return name.Substring(sep + 1);
				}
				return parts.Length > 0 ? parts[parts.Length - 1] : name;
			}
		}

		public string DatasetName
		{
			get { return Type == typeof(Dataset) ? parts[2] : DisplayName; }
		}

		public string BoundDatasetName
		{
			get { return DatasetName; }
		}

		public string ShortcutName
		{
			get { return Path.GetFileNameWithoutExtension(DisplayName); }
		}

		/// <summary>
		/// The local file or folder that holds the object (for a .db table, the .db file).
		/// </summary>
		public string FileName
		{
			get
			{
				string path = LocalPath(true);
				if (path != null && scheme != null && Type == typeof(Dataset))
				{
					path = Broker.Metadata().MemberPath(parts[0], parts[1], parts[2]);
				}
				else if (path != null && Type == typeof(StoredProcess))
				{
					path += MetadataServer.StoredProcessExtension;
				}
				return path;
			}
		}

		internal string Scheme
		{
			get { return scheme; }
		}

		internal string[] Parts
		{
			get { return parts; }
		}

		/// <summary>
		/// The folder path the name points to, without the extension a data set or stored process
		/// file adds; throws for an unknown server when required.
		/// </summary>
		private string LocalPath(bool required)
		{
			if (scheme == null)
			{
				return name;
			}
			MetadataServer md = Broker.Metadata();
			string path;
			int first;
			if (scheme == MetadataServer.NamePrefix)
			{
				if (parts.Length == 0)
				{
					return null;
				}
				ServerInfo server = md.FindServer(parts[0]);
				if (server == null)
				{
					if (required)
					{
						throw new SDSException(eErrorCodes.ServerNotFound, "Server " + parts[0] + " is not defined in " + MetadataServer.SettingsPath + ".");
					}
					return null;
				}
				path = server.Root;
				first = 1;
			}
			else if (scheme == MetadataServer.BinderPrefix)
			{
				path = md.BindersRoot;
				first = 1;
			}
			else
			{
				path = md.StoredProcessesRoot;
				first = 1;
			}
			for (int i = first; i < parts.Length; i++)
			{
				if (parts[i] == ".." || parts[i] == ".")
				{
					throw new SDSException(eErrorCodes.ObjectNotFound, "Invalid name " + name + ".");
				}
				string found = MetadataServer.FindEntry(path, parts[i], true);
				if (found == null)
				{
					found = MetadataServer.FindEntry(path, parts[i], false);
				}
				path = found != null ? found : Path.Combine(path, parts[i]);
			}
			return path;
		}

		/// <summary>
		/// The model class of the object; null for a name that is not a server name.
		/// </summary>
		public Type Type
		{
			get
			{
				if (scheme == null)
				{
					return null;
				}
				string path = LocalPath(false);
				bool isDir = path != null && Directory.Exists(path);
				if (scheme == MetadataServer.StoredProcessPrefix)
				{
					return parts.Length <= 1 || isDir ? typeof(Folder) : typeof(StoredProcess);
				}
				if (scheme == MetadataServer.NamePrefix)
				{
					if (parts.Length == 0)
					{
						return null;
					}
					if (parts.Length == 1)
					{
						return typeof(Server);
					}
					if (table == null && parts.Length == 2 && MetadataServer.IsLibref(parts[1]) && (isDir || path == null))
					{
						return typeof(Library);
					}
					if (table == null && parts.Length == 3 && MetadataServer.IsLibref(parts[1]) && parts[2].IndexOf('.') < 0 && !isDir)
					{
						return typeof(Dataset);
					}
				}
				else if (parts.Length <= 1)
				{
					return typeof(Folder);
				}
				else if (parts.Length == 2 && table == null && (isDir || Path.GetExtension(parts[1]).Length == 0))
				{
					return typeof(Binder);
				}
				if (table != null)
				{
					return typeof(Table);
				}
				if (isDir)
				{
					return typeof(Folder);
				}
				if (string.Compare(Path.GetExtension(parts[parts.Length - 1]), MetadataServer.ShortcutExtension, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return typeof(Shortcut);
				}
				return typeof(File);
			}
		}

		/// <summary>
		/// The object itself, or null when it does not exist on the server.
		/// </summary>
		public Base SDSObject
		{
			get
			{
				Type t = Type;
				if (t == null)
				{
					return null;
				}
				if (t == typeof(Server))
				{
					ServerInfo info = Broker.Metadata().FindServer(parts[0]);
					return info == null ? null : new Server(info);
				}
				string path = FileName;
				if (path == null)
				{
					return null;
				}
				if (t == typeof(Folder) || t == typeof(Library) || t == typeof(Binder))
				{
					if (parts.Length <= 1 && scheme != MetadataServer.NamePrefix)
					{
						Directory.CreateDirectory(path);
						return new Folder(name, scheme == MetadataServer.BinderPrefix ? "Binders" : "Stored Processes");
					}
					if (!Directory.Exists(path))
					{
						return null;
					}
					if (t == typeof(Library))
					{
						return new Library(name, DisplayName);
					}
					if (t == typeof(Binder))
					{
						return new Binder(name, DisplayName);
					}
					return new Folder(name, DisplayName);
				}
				if (!System.IO.File.Exists(path))
				{
					return null;
				}
				if (t == typeof(Dataset))
				{
					return new Dataset(this);
				}
				if (t == typeof(Table))
				{
					foreach (string tableName in DataFile.Tables(path))
					{
						if (string.Compare(tableName, table, StringComparison.OrdinalIgnoreCase) == 0)
						{
							return new Table(this);
						}
					}
					return null;
				}
				if (t == typeof(Shortcut))
				{
					return new Shortcut(this);
				}
				if (t == typeof(StoredProcess))
				{
					return new StoredProcess(this);
				}
				return new File(this);
			}
		}
	}
}
