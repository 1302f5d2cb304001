// Stands in for the GARRETRA metadata server: servers, libraries, binders, cubes, stored processes and publishing channels, read from a settings file (servers.xml) and the folders it names.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Interop.GARRETRAMetadata
{
	/// <summary>
	/// A server's libraries are the folders directly under its root (a data set is a .gds file
	/// in one), its OLAP cubes the .cube files in its root; every file under the root is a file
	/// on the server. servers.xml is looked for beside the program, then in the application data folder
	/// (GARRETRA/servers.xml), where a default one with a "Local" server is written when missing.
	/// Relative roots are taken from the folder of the settings file.
	/// </summary>
	public class MetadataServer
	{
		public const string NamePrefix = "garretra://";
		public const string BinderPrefix = "binder://";
		public const string StoredProcessPrefix = "storedprocess://";
		public const string DataFileExtension = ".gds";
		public const string DatabaseFileExtension = ".db";
		public const string StoredProcessExtension = ".sp";
		public const string ShortcutExtension = ".shortcut";
		public const string CubeExtension = ".cube";

		private static string settingsPath;
		private static MetadataServer cached;
		private static DateTime cachedTime;
		private static object cacheLock = new object();

		private string repository = "Local";
		private string storedProcessRepository = "Local";
		private string bindersRoot;
		private string storedProcessesRoot;
		private ArrayList servers = new ArrayList();
		private ArrayList deniedTasks = new ArrayList();
		// Publishing channels: name -> the folder a package published to it is delivered to.
		private SortedList channels = new SortedList(StringComparer.OrdinalIgnoreCase);

		public static string SettingsPath
		{
			get
			{
				if (settingsPath != null)
				{
					return settingsPath;
				}
				string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servers.xml");
				if (File.Exists(beside))
				{
					return beside;
				}
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GARRETRA");
				return Path.Combine(folder, "servers.xml");
			}
			set
			{
				lock (cacheLock)
				{
					settingsPath = value;
					cached = null;
				}
			}
		}

		/// <summary>
		/// The settings as they are now; the file is read again only when it has changed.
		/// </summary>
		public static MetadataServer Open()
		{
			lock (cacheLock)
			{
				string path = SettingsPath;
				if (!File.Exists(path))
				{
					WriteDefault(path);
				}
				DateTime time = File.GetLastWriteTimeUtc(path);
				if (cached == null || time != cachedTime || cached.settingsFile != path)
				{
					cached = new MetadataServer(path);
					cachedTime = time;
				}
				return cached;
			}
		}

		private string settingsFile;

		private MetadataServer(string path)
		{
			settingsFile = path;
			string baseFolder = Path.GetDirectoryName(Path.GetFullPath(path));
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(path);
			}
			catch (XmlException e)
			{
				throw new MetadataServerException(1, "The settings file " + path + " cannot be read: " + e.Message);
			}
			XmlElement root = doc.DocumentElement;
			repository = Attr(root, "repository", repository);
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement el = node as XmlElement;
				if (el == null)
				{
					continue;
				}
				switch (el.Name)
				{
					case "server":
						servers.Add(new ServerInfo(Attr(el, "name", "Local"),
							Rooted(baseFolder, Attr(el, "root", "Servers")),
							Attr(el, "local", "false") == "true",
							Attr(el, "mvs", "false") == "true",
							Attr(el, "user", null)));
						break;
					case "binders":
						bindersRoot = Rooted(baseFolder, Attr(el, "root", "Binders"));
						break;
					case "storedprocesses":
						storedProcessesRoot = Rooted(baseFolder, Attr(el, "root", "StoredProcesses"));
						storedProcessRepository = Attr(el, "repository", repository);
						break;
					case "channel":
						string channel = Attr(el, "name", "Public");
						channels[channel] = Rooted(baseFolder, Attr(el, "root", Path.Combine("Channels", channel)));
						break;
					case "deny":
						deniedTasks.Add(Attr(el, "task", "").Trim('{', '}').ToUpperInvariant());
						break;
				}
			}
			if (bindersRoot == null)
			{
				bindersRoot = Rooted(baseFolder, "Binders");
			}
			if (storedProcessesRoot == null)
			{
				storedProcessesRoot = Rooted(baseFolder, "StoredProcesses");
			}
		}

		private static string Attr(XmlElement el, string name, string defaultValue)
		{
			return el.HasAttribute(name) ? el.GetAttribute(name) : defaultValue;
		}

		private static string Rooted(string baseFolder, string path)
		{
			return Path.IsPathRooted(path) ? path : Path.Combine(baseFolder, path);
		}

		private static void WriteDefault(string path)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("metadata");
			root.SetAttribute("repository", "Local");
			doc.AppendChild(root);
			XmlElement server = doc.CreateElement("server");
			server.SetAttribute("name", "Local");
			server.SetAttribute("root", Path.Combine("Servers", "Local"));
			server.SetAttribute("local", "true");
			root.AppendChild(server);
			XmlElement binders = doc.CreateElement("binders");
			binders.SetAttribute("root", "Binders");
			root.AppendChild(binders);
			XmlElement sps = doc.CreateElement("storedprocesses");
			sps.SetAttribute("root", "StoredProcesses");
			sps.SetAttribute("repository", "Local");
			root.AppendChild(sps);
			XmlElement channel = doc.CreateElement("channel");
			channel.SetAttribute("name", "Public");
			channel.SetAttribute("root", Path.Combine("Channels", "Public"));
			root.AppendChild(channel);
			doc.Save(path);

			Directory.CreateDirectory(Path.Combine(Path.Combine(Path.Combine(folder, "Servers"), "Local"), "WORK"));
			Directory.CreateDirectory(Path.Combine(folder, "Binders"));
			Directory.CreateDirectory(Path.Combine(folder, "StoredProcesses"));
		}

		public string RepositoryName
		{
			get { return repository; }
		}

		public string StoredProcessRepository
		{
			get { return storedProcessRepository; }
		}

		public string BindersRoot
		{
			get { return bindersRoot; }
		}

		public string StoredProcessesRoot
		{
			get { return storedProcessesRoot; }
		}

		public ServerInfo[] Servers
		{
			get { return (ServerInfo[])servers.ToArray(typeof(ServerInfo)); }
		}

		public ServerInfo FindServer(string name)
		{
			foreach (ServerInfo s in servers)
			{
				if (string.Compare(s.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return s;
				}
			}
			return null;
		}

		public ServerInfo LocalServer
		{
			get
			{
				foreach (ServerInfo s in servers)
				{
					if (s.IsLocal)
					{
						return s;
					}
				}
				return null;
			}
		}

		public string[] Channels
		{
			get
			{
				string[] names = new string[channels.Count];
				channels.Keys.CopyTo(names, 0);
				return names;
			}
		}

		public string ChannelPath(string channel)
		{
			string path = channel == null ? null : (string)channels[channel];
			if (path == null)
			{
				throw new MetadataServerException(2, "Channel " + channel + " is not defined in " + settingsFile + ".");
			}
			return path;
		}

		public bool IsTaskDenied(string clsid)
		{
			return clsid != null && deniedTasks.Contains(clsid.Trim('{', '}').ToUpperInvariant());
		}

		/// <summary>
		/// The folder of a library; an existing folder is matched without regard to case, a new
		/// one is named in capitals.
		/// </summary>
		public string LibraryPath(string server, string library)
		{
			ServerInfo s = RequireServer(server);
			string found = FindEntry(s.Root, library, true);
			return found != null ? found : Path.Combine(s.Root, library.ToUpperInvariant());
		}

		public string MemberPath(string server, string library, string member)
		{
			string libPath = LibraryPath(server, library);
			string found = FindEntry(libPath, member + DataFileExtension, false);
			return found != null ? found : Path.Combine(libPath, member.ToLowerInvariant() + DataFileExtension);
		}

		public string[] Cubes(string server)
		{
			return Names(RequireServer(server).Root, CubeExtension, false);
		}

		public string CubePath(string server, string cube)
		{
			string folder = RequireServer(server).Root;
			string found = FindEntry(folder, cube + CubeExtension, false);
			return found != null ? found : Path.Combine(folder, cube + CubeExtension);
		}

		/// <summary>
		/// The .sp file holding the stored process with this id, or null.
		/// </summary>
		public string FindStoredProcess(string id)
		{
			if (id == null || id.Length == 0 || !Directory.Exists(storedProcessesRoot))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(storedProcessesRoot, "*" + StoredProcessExtension, SearchOption.AllDirectories))
			{
				try
				{
					if (StoredProcessDefinition.Load(file).Id == id)
					{
						return file;
					}
				}
				catch (Exception)
				{
				}
			}
			return null;
		}

		public static string DataSetName(string server, string library, string member)
		{
			return NamePrefix + server + "/" + library.ToUpperInvariant() + "/" + member.ToUpperInvariant();
		}

		/// <summary>
		/// A library name (libref): a letter or underscore, then letters, digits or underscores,
		/// eight at most.
		/// </summary>
		public static bool IsLibref(string name)
		{
			if (name == null || name.Length == 0 || name.Length > 8 || !(char.IsLetter(name[0]) || name[0] == '_'))
			{
				return false;
			}
			foreach (char c in name)
			{
				if (!(char.IsLetterOrDigit(c) || c == '_') || c > 127)
				{
					return false;
				}
			}
			return true;
		}

		public ServerInfo RequireServer(string server)
		{
			ServerInfo s = FindServer(server);
			if (s == null)
			{
				throw new MetadataServerException(2, "Server " + server + " is not defined in " + settingsFile + ".");
			}
			return s;
		}

		private static string[] Names(string folder, string extension, bool directories)
		{
			ArrayList list = new ArrayList();
			if (Directory.Exists(folder))
			{
				string[] entries = directories ? Directory.GetDirectories(folder) : Directory.GetFiles(folder, "*" + extension);
				foreach (string entry in entries)
				{
					list.Add(directories ? Path.GetFileName(entry) : Path.GetFileNameWithoutExtension(entry));
				}
			}
			list.Sort(new CaseInsensitiveComparer());
			return (string[])list.ToArray(typeof(string));
		}

		public static string FindEntry(string folder, string name, bool directory)
		{
			if (!Directory.Exists(folder))
			{
				return null;
			}
			string[] entries = directory ? Directory.GetDirectories(folder) : Directory.GetFiles(folder);
			foreach (string entry in entries)
			{
				if (string.Compare(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return entry;
				}
			}
			return null;
		}
	}
}
