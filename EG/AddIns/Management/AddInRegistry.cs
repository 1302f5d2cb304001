/*
 * Keeps the registered tasks in memory as Entry wrappers around the XML Task elements, and answers
 * lookups by CLSID, category and culture. Read fills the list from the shared file first and the
 * private file second. Because ReadFile skips a CLSID that is already present, a shared task wins
 * over a private one with the same CLSID. Show edits only the private file: it reads that file
 * into its own list, lets the user add or remove assembly classes, and rewrites the file when
 * anything changed. It does not touch the in-memory list, so Read must run again before the
 * changes show in lookups.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.AddIns.Management
{
	/// <summary>
	/// The tasks the program can run, read from AddInRegistry.xml: the one shipped in SharedLocation
	/// and, with Location = Private, the user's own in the application data folder. Each Task element
	/// has Clsid, Type ("Namespace.Class, Assembly" or "Namespace.Class, path of a dll"), ProcsUsed,
	/// optional Icon (a file beside the registry) and Culture children (Name, TaskName, TaskCategory,
	/// FriendlyName).
	/// </summary>
	public class AddInRegistry
	{
		public const string RegistryFileName = "AddInRegistry.xml";
		/// <summary>
		/// The category given to tasks added by the manager, and to entries that have no Culture
		/// element at all.
		/// </summary>
		private const string AddInCategory = "Add-Ins";

		/// <summary>
		/// This field is static, so one shared folder serves every instance; Read skips the shared
		/// file while it is null.
		/// </summary>
		private static string sharedLocation;
		private Registry location = Registry.Shared;
		/// <summary>
		/// Holds Entry objects in load order, so after Read the shared entries come before the
		/// private ones.
		/// </summary>
		private ArrayList entries = new ArrayList();

		public AddInRegistry()
		{
		}

		public static string SharedLocation
		{
			get
			{
				return sharedLocation;
			}
			set
			{
				sharedLocation = value;
			}
		}

		public Registry Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}

		/// <summary>
		/// The user's registry path; Show creates the folder before the first save.
		/// </summary>
		private static string PrivateFile
		{
			get
			{
				return Path.Combine(EGEnvironment.ApplicationDataFolder, RegistryFileName);
			}
		}

		public void Clear()
		{
			entries.Clear();
		}

		/// <summary>
		/// Loads the registries. A missing shared registry is reported by an AddInException after
		/// everything else has been read.
		/// </summary>
		public void Read()
		{
			// Clearing first makes a repeated Read replace the list rather than append to it.
			entries.Clear();
			string missing = null;
			if (sharedLocation != null)
			{
				string shared = Path.Combine(sharedLocation, RegistryFileName);
				if (File.Exists(shared))
				{
					ReadFile(shared, true, entries);
				}
				else
				{
					// The throw waits until the end, so the private registry still loads when the
					// shared one is missing.
					missing = shared;
				}
			}
			if (location == Registry.Private && File.Exists(PrivateFile))
			{
				ReadFile(PrivateFile, false, entries);
			}
			if (missing != null)
			{
				throw new AddInException(string.Format("The task registry {0} was not found.", missing), ErrorType.NotRegistered);
			}
		}

		private static void ReadFile(string path, bool shared, ArrayList list)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs or entities referenced by the file are not fetched.
			doc.XmlResolver = null;
			doc.Load(path);
			// Only direct Task children of the root are read. The file's folder is kept with each
			// entry so icon paths resolve beside it.
			foreach (XmlElement task in doc.DocumentElement.SelectNodes("Task"))
			{
				Entry entry = new Entry(task, Path.GetDirectoryName(path), shared);
				// The first occurrence wins, so a duplicate CLSID in the same file, or one loaded
				// from an earlier file, is dropped.
				if (Find(list, entry.Clsid) == null)
				{
					list.Add(entry);
				}
			}
		}

		private static Entry Find(ArrayList list, string clsid)
		{
			// Braces are stripped and case is folded, so "{ab12-...}" finds "AB12-...".
			// Entry.Clsid is already brace-free, so that side only needs upper-casing.
			string id = clsid.Trim('{', '}').ToUpper();
			foreach (Entry entry in list)
			{
				if (entry.Clsid.ToUpper() == id)
				{
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// Null when the CLSID is not registered.
		/// </summary>
		public ISASAddInElementInfo ElementInfo(string clsid)
		{
			if (clsid == null)
			{
				return null;
			}
			return Find(entries, clsid);
		}

		public ISASAddInElementInfo[] ElementInfoList(string culture)
		{
			// Returns every entry; the culture argument is not used.
			return (ISASAddInElementInfo[])entries.ToArray(typeof(ISASAddInElementInfo));
		}

		public ISASAddInElementInfo[] ElementInfoList(string category, string culture)
		{
			return ElementInfoList(category, culture, true);
		}

		/// <summary>
		/// The tasks of a category, named in the given culture or in English. Without includeAddIns
		/// only the tasks shipped with the program are listed.
		/// </summary>
		public ISASAddInElementInfo[] ElementInfoList(string category, string culture, bool includeAddIns)
		{
			ArrayList list = new ArrayList();
			foreach (Entry entry in entries)
			{
				// A task matches when its category in the requested culture, or in English, equals
				// the argument ignoring case. An English category name therefore still finds a
				// task whose localized category differs.
				if ((includeAddIns || entry.Shared) &&
					(string.Compare(entry.CultureInfo(culture).TaskCategory, category, true) == 0 ||
					string.Compare(entry.CultureInfo("en").TaskCategory, category, true) == 0))
				{
					list.Add(entry);
				}
			}
			return (ISASAddInElementInfo[])list.ToArray(typeof(ISASAddInElementInfo));
		}

		public string[] Categories(string culture)
		{
			return Categories(culture, true);
		}

		public string[] Categories(string culture, bool includeAddIns)
		{
			ArrayList list = new ArrayList();
			foreach (Entry entry in entries)
			{
				// These are localized names after CultureInfo's fallback. Duplicates are removed
				// with ArrayList.Contains, which compares case-sensitively.
				string category = entry.CultureInfo(culture).TaskCategory;
				if ((includeAddIns || entry.Shared) && !list.Contains(category))
				{
					list.Add(category);
				}
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// The add-in manager: adds the IAddInTask classes of an assembly to the user's registry, or
		/// removes them. True when the registry was changed.
		/// </summary>
		public bool Show()
		{
			// The manager works on its own copy of the private file, never on entries, so shared
			// tasks can't be removed here.
			ArrayList own = new ArrayList();
			if (File.Exists(PrivateFile))
			{
				ReadFile(PrivateFile, false, own);
			}
			bool changed = false;

			using (Form form = new Form())
			{
				form.Text = "Add-In Manager";
				form.Size = new Size(560, 360);
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;

				ListView list = new ListView();
				list.View = View.Details;
				list.FullRowSelect = true;
				list.Columns.Add("Name", 160, HorizontalAlignment.Left);
				list.Columns.Add("Class", 360, HorizontalAlignment.Left);
				list.SetBounds(8, 8, 536, 270);
				list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

				Button add = new Button();
				add.Text = "Add...";
				add.SetBounds(8, 290, 90, 26);
				add.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				Button remove = new Button();
				remove.Text = "Remove";
				remove.SetBounds(106, 290, 90, 26);
				remove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				Button close = new Button();
				close.Text = "Close";
				close.DialogResult = DialogResult.OK;
				close.SetBounds(454, 290, 90, 26);
				close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				form.Controls.AddRange(new Control[] { list, add, remove, close });
				form.AcceptButton = close;
				form.CancelButton = close;

				FillList(list, own);
				// Both click handlers run while the modal dialog is open and write the captured
				// changed flag.
				add.Click += delegate(object sender, EventArgs e)
				{
					using (OpenFileDialog dlg = new OpenFileDialog())
					{
						dlg.Filter = "Add-in assemblies (*.dll)|*.dll|All files (*.*)|*.*";
						if (dlg.ShowDialog(form) != DialogResult.OK)
						{
							return;
						}
						try
						{
							// Loading the assembly can throw; the message is shown and the list is
							// refilled either way.
							int added = AddAssembly(dlg.FileName, own);
							if (added == 0)
							{
								EGMessageBox.Show(form, "The assembly has no task classes.", form.Text);
							}
							changed |= added > 0;
						}
						catch (Exception ex)
						{
							EGMessageBox.Show(form, ex.Message, form.Text);
						}
						FillList(list, own);
					}
				};
				remove.Click += delegate(object sender, EventArgs e)
				{
					foreach (ListViewItem item in list.SelectedItems)
					{
						// Only private entries are listed, so each Tag is an Entry from own.
						// changed is set once per selected item, so with nothing selected it keeps
						// its value.
						own.Remove(item.Tag);
						changed = true;
					}
					FillList(list, own);
				};
				form.ShowDialog();
			}

			if (changed)
			{
				// The file is rebuilt from scratch: each kept Task element is imported into a new
				// document under a fresh AddInRegistry root.
				XmlDocument doc = new XmlDocument();
				doc.AppendChild(doc.CreateElement("AddInRegistry"));
				foreach (Entry entry in own)
				{
					doc.DocumentElement.AppendChild(doc.ImportNode(entry.Node, true));
				}
				// CreateDirectory does nothing when the folder exists, and is needed before the
				// first save.
				Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
				doc.Save(PrivateFile);
			}
			return changed;
		}

		private static void FillList(ListView list, ArrayList own)
		{
			list.Items.Clear();
			foreach (Entry entry in own)
			{
				ListViewItem item = new ListViewItem(new string[] { entry.CultureInfo("en").TaskName, entry.TypeName });
				item.Tag = entry;
				list.Items.Add(item);
			}
		}

		private static int AddAssembly(string path, ArrayList own)
		{
			int added = 0;
			Assembly assembly = Assembly.LoadFrom(path);
			foreach (Type type in assembly.GetExportedTypes())
			{
				// A type qualifies when it is concrete, implements IAddInTask, has a public
				// parameterless constructor (which Activator.CreateInstance needs) and its GUID is
				// not in the private list yet.
				if (!type.IsAbstract && typeof(IAddInTask).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null &&
					Find(own, type.GUID.ToString()) == null)
				{
					// Each new Task element lives in its own scratch document; ImportNode copies
					// it into the saved document later.
					XmlDocument doc = new XmlDocument();
					XmlElement task = doc.CreateElement("Task");
					task.SetAttribute("Clsid", type.GUID.ToString().ToUpper());
					// The full dll path after the comma lets LoadType find the file with
					// File.Exists and load it through Assembly.LoadFrom.
					task.SetAttribute("Type", type.FullName + ", " + path);
					task.SetAttribute("ProcsUsed", string.Empty);
					XmlElement culture = doc.CreateElement("Culture");
					culture.SetAttribute("Name", "en");
					culture.SetAttribute("TaskName", type.Name);
					culture.SetAttribute("TaskCategory", AddInCategory);
					culture.SetAttribute("FriendlyName", type.Name);
					task.AppendChild(culture);
					// The dll's folder is kept as the icon folder, but no Icon attribute is
					// written, so GetIcon returns null for these entries.
					own.Add(new Entry(task, Path.GetDirectoryName(path), false));
					added++;
				}
			}
			return added;
		}

		/// <summary>
		/// A read-only view over one Task element. Each property reads the XML on every call rather
		/// than caching a value.
		/// </summary>
		private class Entry : ISASAddInElementInfo
		{
			private XmlElement node;
			private string folder;
			private bool shared;

			public Entry(XmlElement node, string folder, bool shared)
			{
				this.node = node;
				this.folder = folder;
				this.shared = shared;
			}

			public XmlElement Node
			{
				get
				{
					return node;
				}
			}

			public bool Shared
			{
				get
				{
					return shared;
				}
			}

			public string Clsid
			{
				get
				{
					// Braces are trimmed, so "{GUID}" and "GUID" in the file both compare equal in
					// Find.
					return node.GetAttribute("Clsid").Trim('{', '}');
				}
			}

			public string ProcsUsed
			{
				get
				{
					return node.GetAttribute("ProcsUsed");
				}
			}

			public string TypeName
			{
				get
				{
					return node.GetAttribute("Type");
				}
			}

			/// <summary>
			/// Tries the exact name, then its language part, then English, each ignoring case. For
			/// example, "de-CH" tries "de-CH", "de", "en", and a null name tries "en" three times.
			/// </summary>
			public ISASAddInCultureInfo CultureInfo(string cultureName)
			{
				XmlNodeList cultures = node.SelectNodes("Culture");
				string language = cultureName == null ? "en" : cultureName.Split('-')[0];
				foreach (string name in new string[] { cultureName, language, "en" })
				{
					foreach (XmlElement culture in cultures)
					{
						if (string.Compare(culture.GetAttribute("Name"), name, true) == 0)
						{
							return new Culture(culture);
						}
					}
				}
				// If nothing matches, the first Culture element is used whatever its name.
				if (cultures.Count > 0)
				{
					return new Culture((XmlElement)cultures[0]);
				}
				XmlElement empty = node.OwnerDocument.CreateElement("Culture");
				empty.SetAttribute("TaskName", Clsid);
				empty.SetAttribute("TaskCategory", AddInCategory);
				empty.SetAttribute("FriendlyName", Clsid);
				return new Culture(empty);
			}

			public Icon GetIcon(int width, int height)
			{
				string icon = node.GetAttribute("Icon");
				// The Icon path is relative to the registry's folder; an absent attribute or a
				// missing file gives null.
				if (icon.Length == 0 || !File.Exists(Path.Combine(folder, icon)))
				{
					return null;
				}
				return new Icon(Path.Combine(folder, icon), width, height);
			}
		}

		private class Culture : ISASAddInCultureInfo
		{
			private XmlElement node;

			public Culture(XmlElement node)
			{
				this.node = node;
			}

			public string TaskName
			{
				get
				{
					return node.GetAttribute("TaskName");
				}
			}

			public string TaskCategory
			{
				get
				{
					return node.GetAttribute("TaskCategory");
				}
			}

			public string FriendlyName
			{
				get
				{
					string name = node.GetAttribute("FriendlyName");
					// GetAttribute returns an empty string for an absent attribute, so a missing
					// FriendlyName falls back to TaskName.
					return name.Length > 0 ? name : TaskName;
				}
			}
		}
	}
}
