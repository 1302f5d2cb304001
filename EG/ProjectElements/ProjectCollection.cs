/*
 * Holds the open project's element list and carries out every change to it: adding elements,
 * adding data with its shortcuts, deleting with dependants, renaming, and reading and writing the
 * .egp file. The list is guarded by a lock, and readers work on copies from GetElementList so they
 * can loop while other threads add. AddElement and DeleteItems calls arriving on a thread other
 * than SynchronizingObject's are run on that thread, so their events fire there. Changes set the
 * dirty flag, and opening and saving clear it. After Dispose, adding, opening or saving throws
 * ProjectCollectionAlreadyEnded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using GARRETRA.EG.AddIns.Management;
using GARRETRA.EG.JobManagement;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// The open project: its elements, its events and its .egp file, an XML document:
	/// &lt;EGProject Version ID Label Repository DefaultServer StoredProcessRepository&gt;
	/// &lt;Elements&gt; one element per item, named after its class &lt;/Elements&gt;
	/// then what ProjectBeingSaved handlers write &lt;/EGProject&gt;.
	/// Data items are kept once at project level (no container) and shown in process flows
	/// through ShortCutToData items.
	/// </summary>
	public class ProjectCollection : Element
	{
		/// <summary>
		/// Written as the Version attribute on every save; OpenProject accepts any version from 1.0
		/// and returns the one it read.
		/// </summary>
		public const double CurrentVersion = 4.0;
		private const string RootTag = "EGProject";
		/// <summary>
		/// Files of 10,485,760 bytes or more need CanDownloadBigFile's consent; smaller ones are
		/// fetched without asking.
		/// </summary>
		private const long BigFileBytes = 10 * 1024 * 1024;

		/// <summary>
		/// Static, so one value is shared by every ProjectCollection; this class only stores them.
		/// </summary>
		private static IDataModelFactory dataModelFactory;
		private static AddInRegistry addInReg;
		private static EGOptions appOptions;
		private static TaskDisplay taskInfo;
		private static JobManager jobManager;
		private static ISynchronizeInvoke synchronizingObject;

		/// <summary>
		/// Every element except the project itself; each access takes the lock on this list.
		/// </summary>
		private ArrayList elements = new ArrayList();
		private string fileName = string.Empty;
		private bool isDirty;
		private bool isReadOnly;
		private string readOnlyReason = string.Empty;
		private string repository = string.Empty;
		private string defaultServer = string.Empty;
		private string storedProcessRepository = string.Empty;
		/// <summary>
		/// Set by Dispose; CheckNotEnded then rejects adding, opening and saving.
		/// </summary>
		private bool ended;

		public event ProjectCollectionEventHandler ElementAdded;
		public event ProjectCollectionEventHandler ElementDeleted;
		public event ProjectCollectionEventHandler ElementRenamed;
		public event ProjectCollectionEventHandler ProjectBeingSaved;
		public event ProjectCollectionEventHandler ProjectOpened;
		public event ProjectCollectionEventHandler ObjectDropped;
		// Raised when a task's input data changed, so views can redraw its links.
		public event ProjectCollectionEventHandler TaskInputDataChanged;
		/// <summary>
		/// Raised by DeleteItems before anything is removed; handlers see the whole set in
		/// ElementList and can set Cancel.
		/// </summary>
		public event ProjectCollectionCancelEventHandler ElementToBeDeleted;
		/// <summary>
		/// Consulted by CanDownload only for files of BigFileBytes or more.
		/// </summary>
		public event DownloadCancelEventHandler CanDownloadBigFile;

		/// <summary>
		/// Used to re-run AddElements and DeleteItems on the synchronizing object's thread.
		/// </summary>
		private delegate void ElementsHandler(ArrayList list);
		private delegate void DeleteHandler(ArrayList list, bool ask);

		public ProjectCollection() : base(ElementType.Type_Project, "Project", null)
		{
		}

		#region Static settings

		public static IDataModelFactory DataModelFactory
		{
			get { return dataModelFactory; }
			set { dataModelFactory = value; }
		}

		public static AddInRegistry AddInReg
		{
			get { return addInReg; }
			set { addInReg = value; }
		}

		public static EGOptions AppOptions
		{
			get { return appOptions; }
			set { appOptions = value; }
		}

		public static TaskDisplay TaskInfo
		{
			get { return taskInfo; }
			set { taskInfo = value; }
		}

		public static JobManager JobManager
		{
			get { return jobManager; }
			set { jobManager = value; }
		}

		// Elements may be added from a job's worker thread; the events are raised on this
		// object's thread.
		public static ISynchronizeInvoke SynchronizingObject
		{
			get { return synchronizingObject; }
			set { synchronizingObject = value; }
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return fileName; }
		}

		public bool IsReadOnly
		{
			get { return isReadOnly; }
		}

		public string ReadOnlyReason
		{
			get { return readOnlyReason; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
		}

		public bool IsLocal
		{
			// False for a project never saved (empty file name) or whose file no longer exists.
			get { return fileName.Length > 0 && File.Exists(fileName); }
		}

		public string Repository
		{
			get { return repository; }
			// Null is stored as empty, as with the two settings below, so the attribute written on
			// save is never null.
			set { repository = value == null ? string.Empty : value; }
		}

		public string DefaultServer
		{
			get { return defaultServer; }
			set { defaultServer = value == null ? string.Empty : value; }
		}

		public string StoredProcessRepository
		{
			get { return storedProcessRepository; }
			set { storedProcessRepository = value == null ? string.Empty : value; }
		}

		public void SetModified()
		{
			isDirty = true;
		}

		#endregion

		#region Finding elements

		public ArrayList GetElementList()
		{
			// Returns a copy so callers can loop while other threads add or remove elements.
			lock (elements)
			{
				return new ArrayList(elements);
			}
		}

		public Element GetElement(string id)
		{
			if (id == null)
			{
				return null;
			}
			// The project's own ID finds the project, which is not in the list.
			if (id == ID)
			{
				return this;
			}
			foreach (Element e in GetElementList())
			{
				if (e.ID == id)
				{
					return e;
				}
			}
			return null;
		}

		public bool ContainsElement(Element e)
		{
			return e == this || GetElementList().Contains(e);
		}

		public ArrayList GetAllElementsOfType(ElementType type)
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetElementList())
			{
				if (e.Type == type)
				{
					list.Add(e);
				}
			}
			return list;
		}

		public ArrayList GetAllElementsInThisPFD(string containerId)
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetElementList())
			{
				// Besides elements whose Container matches, the project's top level shows
				// uncontained elements, except project-level Data, which appears through its
				// ShortCutToData items instead.
				if (e.Container == containerId || (IsUncontained(e) && containerId == ID && !(e is Data)))
				{
					list.Add(e);
				}
			}
			return list;
		}

		private static bool IsUncontained(Element e)
		{
			return e.Container == null || e.Container.Length == 0;
		}

		/// <summary>Everything a task can take as input; project-level data counts through its shortcuts.</summary>
		public ArrayList GetAvailableInputData()
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetElementList())
			{
				// Data with a container is still listed; only Data whose Container is null or
				// empty is left out.
				if (e is ICanBeInputData && !(e is Data && IsUncontained(e)))
				{
					list.Add(e);
				}
			}
			return list;
		}

		public ICanBeInputData FindInputData(string id)
		{
			return GetElement(id) as ICanBeInputData;
		}

		public Data FindDataElement(string path, string tableName)
		{
			foreach (Element e in GetElementList())
			{
				Data d = e as Data;
				// Path and table compare case-insensitively; a null or empty tableName matches any
				// table, so the first Data with that path wins.
				if (d != null && string.Compare(d.Path, path, true, CultureInfo.InvariantCulture) == 0
					&& (tableName == null || tableName.Length == 0 || string.Compare(d.TableName, tableName, true, CultureInfo.InvariantCulture) == 0))
				{
					return d;
				}
			}
			return null;
		}

		/// <summary>The shortcut in the container to data that is the same as the given data.</summary>
		public Element FindDataElement(Data data, string container)
		{
			foreach (Element e in GetElementList())
			{
				ShortCutToData sc = e as ShortCutToData;
				// Only shortcuts in exactly this container count, compared by string equality.
				if (sc != null && sc.Container == container && sc.ReferenceElement is Data && ((Data)sc.ReferenceElement).IsSameData(data))
				{
					return sc;
				}
			}
			return null;
		}

		/// <summary>The element that stands for the file (code, external file or data), or null.</summary>
		public Element FindFileElement(string openName)
		{
			foreach (Element e in GetElementList())
			{
				string path = null;
				if (e is CodeTask)
				{
					path = ((CodeTask)e).FileName;
				}
				else if (e is ExternalFile)
				{
					path = ((ExternalFile)e).FileName;
				}
				else if (e is Data)
				{
					path = ((Data)e).Path;
				}
				if (path != null && string.Compare(path, openName, true, CultureInfo.InvariantCulture) == 0)
				{
					Data d = e as Data;
					// For data, the first shortcut is returned when there is one, so callers get
					// the item shown in a flow rather than the project-level Data.
					if (d != null && d.ShortCutElements.Count > 0)
					{
						return (Element)d.ShortCutElements[0];
					}
					return e;
				}
			}
			return null;
		}

		/// <summary>The temporary data items, and the temporary data the project's runs wrote.</summary>
		public ArrayList GetTemporaryDataList()
		{
			ArrayList list = new ArrayList();
			foreach (Element e in GetElementList())
			{
				// An OutputData counts through the data set it refers to; the Contains check keeps
				// one entry when several outputs share it.
				Data d = e is OutputData ? ((OutputData)e).DataSet : e as Data;
				if (d != null && d.IsTemporary && !list.Contains(d))
				{
					list.Add(d);
				}
			}
			return list;
		}

		public ArrayList GetStoredProcessChildren(StoredProcess storedProcess)
		{
			return storedProcess.GetChildren();
		}

		#endregion

		#region Default names

		// The base name if no element has that label, else the base name with the first free number.
		private string GetUniqueLabel(string baseName)
		{
			Hashtable used = new Hashtable();
			foreach (Element e in GetElementList())
			{
				// Labels are keyed in lower case, so the check ignores case.
				used[e.Label.ToLower(CultureInfo.InvariantCulture)] = e;
			}
			string name = baseName;
			// Example: with Code and code1 in use, the loop tries Code1, then returns Code2;
			// numbers are appended to the base name, not to the last try.
			for (int i = 1; used.ContainsKey(name.ToLower(CultureInfo.InvariantCulture)); i++)
			{
				name = baseName + i.ToString(CultureInfo.InvariantCulture);
			}
			return name;
		}

		public string GetDefaultCodeName()
		{
			return GetUniqueLabel("Code");
		}

		public string GetDefaultDataName()
		{
			return GetUniqueLabel("Data");
		}

		public string GetDefaultNoteName()
		{
			return GetUniqueLabel("Note");
		}

		public string GetDefaultStoredProcessName()
		{
			return GetUniqueLabel("Stored Process");
		}

		public string GetDefaultPFDName()
		{
			return GetUniqueLabel("Process Flow");
		}

		public string GetDefaultQueryName(string tableLabel)
		{
			if (tableLabel == null || tableLabel.Length == 0)
			{
				return GetUniqueLabel("Query");
			}
			return GetUniqueLabel("Query for " + tableLabel);
		}

		public string GetDefaultScheduleName(Element element)
		{
			return GetUniqueLabel("Schedule for " + element.Label);
		}

		internal string GetDefaultLabel(string baseName)
		{
			return GetUniqueLabel(baseName);
		}

		#endregion

		#region Changing the project

		private void CheckNotEnded()
		{
			if (ended)
			{
				throw new ElementException(ElementExceptionType.ProjectCollectionAlreadyEnded, "The project has been closed.");
			}
		}

		private bool MustMarshal
		{
			// True only when a synchronizing object is set and the caller is on another thread.
			get { return synchronizingObject != null && synchronizingObject.InvokeRequired; }
		}

		public void AddElement(Element element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (MustMarshal)
			{
				// Invoke blocks until AddElements has run on the synchronizing thread, so the
				// element is in the list when AddElement returns.
				synchronizingObject.Invoke(new ElementsHandler(AddElements), new object[] { new ArrayList(new object[] { element }) });
				return;
			}
			AddElements(new ArrayList(new object[] { element }));
		}

		private void AddElements(ArrayList list)
		{
			CheckNotEnded();
			foreach (Element element in list)
			{
				// The project itself, or an element already in the list, is skipped, so no
				// duplicate events fire.
				if (element == this || ContainsElement(element))
				{
					continue;
				}
				lock (elements)
				{
					elements.Add(element);
				}
				// Each new element gets its project reference, then OnAdded, the dirty flag and an
				// ElementAdded event, in that order.
				element.projectCollection = this;
				element.OnAdded();
				SetModified();
				Raise(ElementAdded, new ProjectCollectionEventArgs(element));
			}
		}

		/// <summary>
		/// Adds data to the project (once) and a shortcut to it in the container. Throws
		/// AlreadyMember, with the existing shortcut, when the container already shows that data.
		/// </summary>
		public ShortCutToData AddData(Data data, bool fireOpenEvent, string container)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			CheckNotEnded();
			Data existing = null;
			foreach (Element e in GetAllElementsOfType(ElementType.Data))
			{
				// The same Data object, or one IsSameData reports equal, is reused, so each data
				// source is held once at project level.
				if (e == data || ((Data)e).IsSameData(data))
				{
					existing = (Data)e;
					break;
				}
			}
			if (existing != null)
			{
				// Known data with no shortcut in this container falls through and just gets a new
				// shortcut below.
				ShortCutToData found = FindDataElement(existing, container) as ShortCutToData;
				if (found != null)
				{
					throw new ElementException(ElementExceptionType.AlreadyMember,
						string.Format("\"{0}\" is already in the project.", found.Label), found);
				}
			}
			else
			{
				existing = data;
				// New data becomes project-level by losing its Container; no OnAdded or
				// ElementAdded is raised for it, only for its shortcut.
				existing.Container = null;
				lock (elements)
				{
					elements.Add(existing);
				}
				existing.projectCollection = this;
			}
			ShortCutToData sc = new ShortCutToData(existing, container);
			existing.AddShortCut(sc, this);
			lock (elements)
			{
				elements.Add(sc);
			}
			sc.projectCollection = this;
			SetModified();
			ProjectCollectionEventArgs args = new ProjectCollectionEventArgs(sc);
			// Boolean tells the views the caller wants the new data opened.
			args.Boolean = fireOpenEvent;
			Raise(ElementAdded, args);
			return sc;
		}

		public void DeleteItem(Element element)
		{
			DeleteItems(new ArrayList(new object[] { element }));
		}

		/// <summary>
		/// Deletes the elements with everything that belongs to them (children, the items of a
		/// process flow, the shortcuts of a data item), after ElementToBeDeleted let the user cancel.
		/// </summary>
		public void DeleteItems(ArrayList list)
		{
			DeleteItems(list, true);
		}

		private void DeleteItems(ArrayList list, bool ask)
		{
			if (MustMarshal)
			{
				// Marshalled like AddElement, passing the ask flag along.
				synchronizingObject.Invoke(new DeleteHandler(DeleteItems), new object[] { list, ask });
				return;
			}
			// Keyed by ID, so an element reached through several paths is collected once; removal
			// follows the ID sort order, not the order of the list.
			SortedList toDelete = new SortedList();
			foreach (Element e in list)
			{
				CollectForDelete(e, toDelete);
			}
			if (toDelete.Count == 0)
			{
				return;
			}
			ProjectCollectionEventArgs args = new ProjectCollectionEventArgs((Element)list[0]);
			args.ElementList = toDelete;
			// With ask false, as from DeleteSubmitableElementChildren, no handler sees or cancels
			// the deletion.
			if (ask && ElementToBeDeleted != null)
			{
				ElementToBeDeleted(this, ref args);
				if (args.Cancel)
				{
					return;
				}
			}
			ArrayList removed = new ArrayList(toDelete.Values);
			foreach (Element e in removed)
			{
				RemoveOne(e);
			}
			// Data left with no shortcut and no output pointing at it goes too.
			foreach (Element e in removed)
			{
				Data d = null;
				if (e is ShortCutToData)
				{
					d = ((ShortCutToData)e).ReferenceElement as Data;
				}
				else if (e is OutputData)
				{
					d = ((OutputData)e).DataSet;
				}
				// Checked only after every selected element is removed; ContainsElement skips data
				// already removed in this batch.
				if (d != null && ContainsElement(d) && d.ShortCutElements.Count == 0 && d.OutputData.Count == 0)
				{
					RemoveOne(d);
				}
			}
		}

		private void CollectForDelete(Element e, SortedList toDelete)
		{
			// Data only a run's outputs hold goes with those outputs.
			if (e is Data && !ContainsElement(e))
			{
				// Such data is not in the list itself, so each output ID it records is collected
				// instead; an unknown ID gives null, which the next call ignores.
				foreach (string id in new ArrayList(((Data)e).OutputData))
				{
					CollectForDelete(GetElement(id), toDelete);
				}
				return;
			}
			// Null, the project, elements already collected and elements outside the project stop
			// the recursion, which also ends any cycle.
			if (e == null || e == this || toDelete.ContainsKey(e.ID) || !ContainsElement(e))
			{
				return;
			}
			toDelete.Add(e.ID, e);
			foreach (Element other in GetElementList())
			{
				// Pulls in children by Parent, every item of a deleted process flow and every
				// shortcut to the element, each with its own dependants.
				if (other.Parent == e.ID || (e is PFD && other.Container == e.ID)
					|| (other is ShortCutToElement && ((ShortCutToElement)other).ReferenceElement == e))
				{
					CollectForDelete(other, toDelete);
				}
			}
		}

		private void RemoveOne(Element e)
		{
			lock (elements)
			{
				// An element already removed is skipped, so a Data reached twice is removed once.
				if (!elements.Contains(e))
				{
					return;
				}
				elements.Remove(e);
			}
			e.OnRemoved(this);
			SetModified();
			Raise(ElementDeleted, new ProjectCollectionEventArgs(e));
			// The project reference is cleared only after the ElementDeleted handlers ran, and the
			// element is then disposed.
			e.projectCollection = null;
			e.Dispose();
		}

		/// <summary>Deletes the results of a task's last run (its logs, output data, results and code)
		/// without the delete prompt: every caller has already asked whether they go.</summary>
		public void DeleteSubmitableElementChildren(SubmitableElement element)
		{
			ArrayList results = element.GetResults();
			if (results.Count > 0)
			{
				// Passing false skips ElementToBeDeleted, so the user is not asked again.
				DeleteItems(results, false);
			}
		}

		/// <summary>Drops input data the project no longer holds and tells the views the links changed.</summary>
		public void ChangeTaskInputData(SubmitableElement element)
		{
			// Loops over a copy because entries are removed from InputData inside the loop.
			foreach (Element e in new ArrayList(element.InputData))
			{
				if (!ContainsElement(e))
				{
					element.InputData.Remove(e);
				}
			}
			SetModified();
			Raise(TaskInputDataChanged, new ProjectCollectionEventArgs(element));
		}

		public void RenameElement(Element element, string newLabel)
		{
			if (newLabel == null || newLabel.Trim().Length == 0)
			{
				throw new ArgumentException("The name cannot be empty.", "newLabel");
			}
			// Same label: no change, no dirty flag, no event; labels already used by other
			// elements are not rejected.
			if (element.Label == newLabel)
			{
				return;
			}
			element.SetLabel(newLabel);
			SetModified();
			Raise(ElementRenamed, new ProjectCollectionEventArgs(element));
		}

		/// <summary>Points the data item (and so its shortcuts) at the location of newData.</summary>
		public void ChangeDataPath(Data oldData, Data newData, string container)
		{
			oldData.SetLocation(newData);
			SetModified();
			Raise(ElementRenamed, new ProjectCollectionEventArgs(oldData));
			// The shortcuts share the Data and are only announced again: a null container
			// announces all of them, otherwise only those in that container.
			foreach (Element sc in oldData.ShortCutElements)
			{
				if (container == null || sc.Container == container)
				{
					Raise(ElementRenamed, new ProjectCollectionEventArgs(sc));
				}
			}
		}

		/// <summary>Data models pick up changed options when they are next opened.</summary>
		public void SetDataModelOptions()
		{
			foreach (Element e in GetAllElementsOfType(ElementType.Data))
			{
				((Data)e).CloseAccessor();
			}
		}

		/// <summary>Called by a view when a file or a server item is dropped on an element.</summary>
		public void DropObject(Element dropTo, string info, bool isLocalFile)
		{
			ProjectCollectionEventArgs args = new ProjectCollectionEventArgs(dropTo);
			args.Info = info;
			args.Boolean = isLocalFile;
			Raise(ObjectDropped, args);
		}

		/// <summary>Asks the user (through CanDownloadBigFile) before a big file is fetched.</summary>
		internal bool CanDownload(long bytes)
		{
			// With no handler attached, even big files are allowed.
			if (bytes < BigFileBytes || CanDownloadBigFile == null)
			{
				return true;
			}
			DownloadCancelEventArgs args = new DownloadCancelEventArgs(bytes);
			CanDownloadBigFile(this, args);
			return !args.Cancel;
		}

		private void Raise(ProjectCollectionEventHandler handler, ProjectCollectionEventArgs args)
		{
			if (handler != null)
			{
				handler(this, args);
			}
		}

		#endregion

		#region File

		/// <summary>Reads the project file and returns the version it was written with.</summary>
		public double OpenProject(string path)
		{
			CheckNotEnded();
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("The project file was not found: " + path, path);
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(path);
			}
			catch (XmlException ex)
			{
				throw new ElementException(ElementExceptionType.InvalidProjectFile, "Not a project file: " + path, null, ex);
			}
			XmlElement root = doc.DocumentElement;
			double version;
			if (root == null || root.Name != RootTag
				|| !double.TryParse(root.GetAttribute("Version"), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
			{
				throw new ElementException(ElementExceptionType.InvalidProjectFile, "Not a project file: " + path);
			}
			// Versions above CurrentVersion are not rejected here; the version read is returned
			// for the caller to judge.
			if (version < 1.0)
			{
				throw new ElementException(ElementExceptionType.MigrationVersionTooLow, "The project file is too old: " + path);
			}

			Read(root);
			// A missing attribute reads as an empty string, matching the setters' empty default.
			repository = root.GetAttribute("Repository");
			defaultServer = root.GetAttribute("DefaultServer");
			storedProcessRepository = root.GetAttribute("StoredProcessRepository");

			ArrayList loaded = new ArrayList();
			try
			{
				XmlElement list = root["Elements"];
				if (list != null)
				{
					foreach (XmlNode n in list.ChildNodes)
					{
						XmlElement x = n as XmlElement;
						// Non-element nodes such as comments are skipped, and a null from Create
						// is dropped.
						Element e = x == null ? null : Element.Create(x);
						if (e != null)
						{
							e.projectCollection = this;
							loaded.Add(e);
						}
					}
				}
				lock (elements)
				{
					// All elements go into the list before any Resolve, so an element can find
					// others by ID whatever their order in the file.
					elements.AddRange(loaded);
				}
				foreach (Element e in loaded)
				{
					e.Resolve(this);
				}
			}
			catch (Exception ex) when (!(ex is ElementException))
			{
				lock (elements)
				{
					elements.Clear();
				}
				throw new ElementException(ElementExceptionType.OpenProjectFailed, "The project could not be read: " + ex.Message, null, ex);
			}

			fileName = path;
			SetLabel(Path.GetFileNameWithoutExtension(path));
			// A read-only file makes Save throw until SaveAs writes elsewhere.
			isReadOnly = (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
			readOnlyReason = isReadOnly ? "The file is marked read-only." : string.Empty;

			foreach (Element e in loaded)
			{
				// Project-level data is shown through its shortcuts, as after AddData.
				if (!(e is Data && IsUncontained(e)))
				{
					// ElementAdded fires only now, after every element is loaded, resolved and the
					// file name set.
					Raise(ElementAdded, new ProjectCollectionEventArgs(e));
				}
			}
			Raise(ElementRenamed, new ProjectCollectionEventArgs(this));
			ProjectCollectionEventArgs args = new ProjectCollectionEventArgs(this);
			args.xNode = root;
			Raise(ProjectOpened, args);
			// Cleared after all the events, so changes made by their handlers don't leave the
			// freshly opened project dirty.
			isDirty = false;
			return version;
		}

		public bool Save()
		{
			if (fileName.Length == 0)
			{
				// A project never saved has no file name; the caller must use SaveAs.
				return false;
			}
			if (isReadOnly)
			{
				throw new UnauthorizedAccessException(readOnlyReason);
			}
			Write(fileName);
			return true;
		}

		public bool SaveAs(string path)
		{
			string oldLabel = Label;
			// The label follows the new file name before writing, so the file stores it; fileName
			// changes only if Write succeeds.
			SetLabel(Path.GetFileNameWithoutExtension(path));
			Write(path);
			fileName = path;
			isReadOnly = false;
			readOnlyReason = string.Empty;
			if (Label != oldLabel)
			{
				Raise(ElementRenamed, new ProjectCollectionEventArgs(this));
			}
			return true;
		}

		private void Write(string path)
		{
			CheckNotEnded();
			// A server or binder name stands for a file of its folder on this machine.
			LinkedFile target = new LinkedFile();
			target.FilePath = path;
			path = target.LocalFilePath;
			// Writes to path.tmp and replaces the target only after the writer closes, so a failed
			// write leaves the old file as it was.
			string temp = path + ".tmp";
			XmlTextWriter w = new XmlTextWriter(temp, System.Text.Encoding.UTF8);
			try
			{
				w.Formatting = Formatting.Indented;
				w.WriteStartDocument();
				w.WriteStartElement(RootTag);
				w.WriteAttributeString("Version", CurrentVersion.ToString(CultureInfo.InvariantCulture));
				w.WriteAttributeString("ID", ID);
				w.WriteAttributeString("Label", Label);
				w.WriteAttributeString("Repository", repository);
				w.WriteAttributeString("DefaultServer", defaultServer);
				w.WriteAttributeString("StoredProcessRepository", storedProcessRepository);
				w.WriteStartElement("Elements");
				foreach (Element e in GetElementList())
				{
					e.Write(w);
				}
				w.WriteEndElement();
				ProjectCollectionEventArgs args = new ProjectCollectionEventArgs(this);
				args.xWriter = w;
				// Handlers append their own sections after Elements, inside the root, which
				// OpenProject later hands back as xNode.
				Raise(ProjectBeingSaved, args);
				w.WriteEndElement();
				w.WriteEndDocument();
			}
			finally
			{
				w.Close();
			}
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			// The old file is deleted first because File.Move fails when the target exists.
			File.Move(temp, path);
			isDirty = false;
		}

		#endregion

		public override void Dispose()
		{
			// Set first so nothing can be added while the elements are disposed; no ElementDeleted
			// events are raised for them.
			ended = true;
			foreach (Element e in GetElementList())
			{
				e.Dispose();
			}
			lock (elements)
			{
				elements.Clear();
			}
			base.Dispose();
		}
	}
}
