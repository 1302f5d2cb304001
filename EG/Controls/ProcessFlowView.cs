/*
 * Shows a project in a pane. The combo lists the project itself followed by its process flows, and
 * the list below shows the elements of the chosen entry. Both are rebuilt whenever the project
 * raises an add, delete, rename, open or input-data event. Selection, double click, keys, drops
 * and the context menu are turned into events raised through the inner ProcessView; only renaming
 * and deleting call the project directly. The suppress counter is raised around every fill or
 * selection the code makes, so the change handlers do not report those as user choices.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls
{
	/// <summary>
	/// The process-flow pane: a choice of the project's process flows and the list of the
	/// elements of the chosen one with their links. It follows the project's events.
	/// </summary>
	public class ProcessFlowView : UserControl, GARRETRA.EG.Utilities.IEditCommands
	{
		private ComboBox flowCombo;
		private ProcessView processView;
		private ImageList images;
		private ContextMenu menu;
		private MenuItem mnuOpen, mnuRun, mnuSave, mnuSaveAs, mnuExport, mnuClose, mnuProperties, mnuDelete;
		private ProjectCollection project;
		/// <summary>
		/// May point at an element that has since been disposed; the ActiveElement getter then
		/// falls back to the container.
		/// </summary>
		private Element activeElement;
		/// <summary>
		/// A nesting count rather than a flag: FillFlows calls FillElements, and each raises and
		/// lowers it, so the handlers stay quiet until the outermost call returns.
		/// </summary>
		private int suppress;
		private bool mirrored;

		public ProcessFlowView()
		{
			images = new ImageList();
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.ImageSize = new Size(16, 16);

			// The list gets the shared image list, label editing, and the handlers for selection,
			// opening, keys, renaming and drops.
			processView = new ProcessView();
			processView.Dock = DockStyle.Fill;
			processView.SmallImageList = images;
			processView.LabelEdit = true;
			processView.SelectedIndexChanged += new EventHandler(OnItemSelected);
			processView.DoubleClick += new EventHandler(OnItemActivate);
			processView.KeyDown += new KeyEventHandler(OnListKeyDown);
			processView.AfterLabelEdit += new LabelEditEventHandler(OnAfterLabelEdit);
			processView.DragEnter += new DragEventHandler(OnDragEnter);
			processView.DragDrop += new DragEventHandler(OnDragDrop);

			flowCombo = new ComboBox();
			flowCombo.Dock = DockStyle.Top;
			flowCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			flowCombo.DisplayMember = "Label";
			flowCombo.SelectedIndexChanged += new EventHandler(OnFlowSelected);

			// Open, Run, Save, Save As, Export, Close, Delete and Properties are kept in fields so
			// OnMenuPopup can enable them per selection and OnMenuCommand can tell them apart by
			// sender.
			menu = new ContextMenu();
			mnuOpen = menu.MenuItems.Add("&Open", new EventHandler(OnMenuOpen));
			mnuRun = menu.MenuItems.Add("&Run", new EventHandler(OnMenuRun));
			menu.MenuItems.Add("Run &Process Flow", new EventHandler(OnMenuRunFlow));
			menu.MenuItems.Add("-");
			mnuSave = menu.MenuItems.Add("&Save", new EventHandler(OnMenuCommand));
			mnuSaveAs = menu.MenuItems.Add("Save &As...", new EventHandler(OnMenuCommand));
			mnuExport = menu.MenuItems.Add("&Export...", new EventHandler(OnMenuCommand));
			mnuClose = menu.MenuItems.Add("&Close", new EventHandler(OnMenuCommand));
			mnuDelete = menu.MenuItems.Add("&Delete", new EventHandler(OnMenuDelete));
			mnuProperties = menu.MenuItems.Add("P&roperties", new EventHandler(OnMenuCommand));
			menu.MenuItems.Add("-");
			MenuItem mnuNew = menu.MenuItems.Add("&New");
			mnuNew.MenuItems.Add("&Code", new EventHandler(OnMenuNew));
			mnuNew.MenuItems.Add("&Data", new EventHandler(OnMenuNew));
			mnuNew.MenuItems.Add("&Note", new EventHandler(OnMenuNew));
			mnuNew.MenuItems.Add("&Process Flow", new EventHandler(OnMenuNew));
			mnuNew.MenuItems.Add("&Stored Process", new EventHandler(OnMenuNew));
			menu.MenuItems.Add("Open &File...", new EventHandler(OnMenuNew));
			menu.Popup += new EventHandler(OnMenuPopup);
			processView.ContextMenu = menu;

			Controls.Add(processView);
			// Added after the list so that, docked Top, the combo takes the top strip and the list
			// fills the rest.
			Controls.Add(flowCombo);
		}

		public ProcessView ProcessView
		{
			get { return processView; }
		}

		public bool Mirrored
		{
			get { return mirrored; }
			set
			{
				mirrored = value;
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				processView.RightToLeftLayout = value;
			}
		}

		// The view keeps no layout of its own, so there is nothing of it to save.
		public bool IsDirty
		{
			get { return false; }
		}

		// The process flow (or the project) whose elements are shown.
		public Element ActiveContainer
		{
			get { return flowCombo.SelectedItem as Element; }
		}

		public Element ActiveElement
		{
			get
			{
				// A disposed element counts as no selection, so a deleted item falls back to the
				// flow or project chosen in the combo.
				if (activeElement != null && !activeElement.IsDisposed)
				{
					return activeElement;
				}
				return ActiveContainer;
			}
			set
			{
				// Raised so that the combo and list changes made here do not re-enter
				// OnFlowSelected or OnItemSelected and report ActiveElementChanged for a change
				// the caller made itself.
				suppress++;
				try
				{
					activeElement = value;
					if (value == null || project == null)
					{
						processView.SelectedItems.Clear();
						return;
					}
					// A container is shown as itself; any other element is shown in the flow that
					// holds it, or at project level. A data item without a container is listed
					// nowhere, so the combo stays as it is.
					Element container = IsContainer(value) ? value : IsShown(value) ? ContainerOf(value) : null;
					if (container != null && flowCombo.SelectedItem != container)
					{
						flowCombo.SelectedItem = container;
						// The combo change was suppressed, so the list has to be refilled here for
						// the new container.
						FillElements();
					}
					processView.SelectedItems.Clear();
					ListViewItem item = processView.FindItem(value);
					if (item != null)
					{
						item.Selected = true;
						item.EnsureVisible();
					}
				}
				finally
				{
					suppress--;
				}
			}
		}

		public void AddProject(ProjectCollection pc)
		{
			// Unhooks and clears any project already shown, so the view never listens to two
			// projects at once.
			RemoveProject();
			project = pc;
			if (project == null)
			{
				return;
			}
			// Every change event goes to one handler that rebuilds the combo and the list. The
			// event's flag decides only whether newly added data is opened.
			project.ElementAdded += OnProjectChanged;
			project.ElementDeleted += OnProjectChanged;
			project.ElementRenamed += OnProjectChanged;
			project.ProjectOpened += OnProjectChanged;
			project.TaskInputDataChanged += OnProjectChanged;
			FillFlows();
		}

		public void RemoveProject()
		{
			if (project != null)
			{
				project.ElementAdded -= OnProjectChanged;
				project.ElementDeleted -= OnProjectChanged;
				project.ElementRenamed -= OnProjectChanged;
				project.ProjectOpened -= OnProjectChanged;
				project.TaskInputDataChanged -= OnProjectChanged;
			}
			project = null;
			activeElement = null;
			// Clearing changes the combo and list selection; the raised counter keeps that from
			// being reported as ActiveElementChanged.
			suppress++;
			flowCombo.Items.Clear();
			processView.Items.Clear();
			suppress--;
		}

		/// <summary>
		/// Runs the active element: the whole project, one process flow, or one item, in the order
		/// their links demand.
		/// </summary>
		public void Run()
		{
			Element target = ActiveElement;
			if (project == null || target == null)
			{
				return;
			}
			// A project runs all of its elements, and a flow runs those whose Container is the
			// flow's ID. Anything else runs only itself. RunOrder then drops what cannot run.
			ArrayList elements = new ArrayList();
			if (target is ProjectCollection)
			{
				elements.AddRange(project.GetElementList());
			}
			else if (target.Type == ElementType.ProcessFlow)
			{
				foreach (Element e in project.GetElementList())
				{
					if (e.Container == target.ID)
					{
						elements.Add(e);
					}
				}
			}
			else
			{
				elements.Add(target);
			}
			ArrayList processes = new ArrayList();
			foreach (Element e in RunOrder(elements))
			{
				processes.Add(new GARRETRA.EG.ProjectElements.Process(e));
			}
			// Nothing is raised when no element was runnable, for example for an empty flow.
			if (processes.Count > 0)
			{
				processView.RaiseRunEvent(processes);
			}
		}

		/// <summary>
		/// The runnable elements of the list, each after the elements it takes input from.
		/// </summary>
		public static ArrayList RunOrder(ICollection elements)
		{
			// A depth-first ordering in which only dependencies between runnable elements of the
			// list count. For example, if B's Parent is A's ID and both can run, visiting B first
			// visits A, giving [A, B]. A later visit of A finds it already ordered.
			ArrayList runnable = new ArrayList();
			foreach (Element e in elements)
			{
				if (IsRunnable(e))
				{
					runnable.Add(e);
				}
			}
			ArrayList ordered = new ArrayList();
			foreach (Element e in runnable)
			{
				// Each root gets a fresh path of the elements on the current chain, so a cycle is
				// cut where it closes. If A and B read each other, visiting A yields [B, A].
				Visit(e, runnable, ordered, new ArrayList());
			}
			return ordered;
		}

		private static bool IsRunnable(Element e)
		{
			// Only SubmitableElement and StoredProcess elements can run, and only when their
			// CanRun is true.
			if (e is SubmitableElement)
			{
				return ((SubmitableElement)e).CanRun;
			}
			if (e is GARRETRA.EG.ProjectElements.StoredProcess)
			{
				return ((GARRETRA.EG.ProjectElements.StoredProcess)e).CanRun;
			}
			return false;
		}

		private static void Visit(Element e, ArrayList runnable, ArrayList ordered, ArrayList path)
		{
			if (ordered.Contains(e) || path.Contains(e))
			{
				return;
			}
			path.Add(e);
			foreach (Element d in runnable)
			{
				if (d != e && DependsOn(e, d))
				{
					Visit(d, runnable, ordered, path);
				}
			}
			ordered.Add(e);
		}

		// True when e takes input from d: d is e's parent, or e reads d or data d wrote.
		private static bool DependsOn(Element e, Element d)
		{
			if (e.Parent == d.ID)
			{
				return true;
			}
			SubmitableElement se = e as SubmitableElement;
			if (se != null && se.InputData != null)
			{
				foreach (object o in se.InputData)
				{
					Element input = o as Element;
					if (input != null && (input == d || input.Parent == d.ID))
					{
						return true;
					}
				}
			}
			return false;
		}

		// Data items live at project level and appear in the flows through their shortcuts.
		internal static bool IsShown(Element e)
		{
			if (e is ProjectCollection)
			{
				return false;
			}
			// Every non-data element is listed, and a data item only when its Container is
			// non-empty. The project is never listed, since it heads the combo.
			return !(e is Data) || e.Container != null && e.Container.Length > 0;
		}

		private bool IsContainer(Element e)
		{
			return e is ProjectCollection || e.Type == ElementType.ProcessFlow;
		}

		private Element ContainerOf(Element e)
		{
			// An element whose Container is empty, unknown, or names something other than a
			// process flow is placed at project level.
			if (e.Container != null && e.Container.Length > 0)
			{
				Element c = project.GetElement(e.Container);
				if (c != null && c.Type == ElementType.ProcessFlow)
				{
					return c;
				}
			}
			return project;
		}

		private void FillFlows()
		{
			suppress++;
			try
			{
				// The choice is kept across rebuilds by reference, so a flow stays chosen after
				// any project change as long as it is still in the project.
				Element selected = flowCombo.SelectedItem as Element;
				flowCombo.Items.Clear();
				// The project itself is always the first entry and stands for project level; the
				// flows follow in project order.
				flowCombo.Items.Add(project);
				foreach (Element e in project.GetElementList())
				{
					if (e.Type == ElementType.ProcessFlow)
					{
						flowCombo.Items.Add(e);
					}
				}
				if (selected == null || !flowCombo.Items.Contains(selected))
				{
					// A project opens on its first process flow, if it has one.
					selected = flowCombo.Items.Count > 1 ? (Element)flowCombo.Items[1] : project;
				}
				flowCombo.SelectedItem = selected;
				FillElements();
			}
			finally
			{
				suppress--;
			}
		}

		private void FillElements()
		{
			suppress++;
			try
			{
				processView.BeginUpdate();
				processView.Items.Clear();
				Element container = ActiveContainer;
				// The list has already been emptied, so with no project or no chosen container it
				// stays empty.
				if (project == null || container == null)
				{
					return;
				}
				foreach (Element e in project.GetElementList())
				{
					// Lists the elements whose ContainerOf is the chosen entry, leaving out the
					// entry itself. With the project chosen, this includes flows at project level,
					// which can be opened to switch the combo.
					if (!IsShown(e) || e == container || ContainerOf(e) != container)
					{
						continue;
					}
					ListViewItem item = new ListViewItem(e.Label, ImageIndexOf(e));
					item.Tag = e;
					// The Type column shows the element's class name.
					item.SubItems.Add(e.GetType().Name);
					item.SubItems.Add(InputsOf(e));
					processView.Items.Add(item);
					// Re-selects the active element after a rebuild; the raised counter keeps this
					// from raising ActiveElementChanged.
					if (e == activeElement)
					{
						item.Selected = true;
					}
				}
			}
			finally
			{
				processView.EndUpdate();
				suppress--;
			}
		}

		/// <summary>
		/// Builds the Input from text: the parent's label first, then each input's label unless
		/// already present. For example, parent "Sales" with inputs Sales and Costs gives "Sales,
		/// Costs". No parent and no inputs give an empty string.
		/// </summary>
		private string InputsOf(Element e)
		{
			ArrayList labels = new ArrayList();
			Element parent = e.Parent != null ? project.GetElement(e.Parent) : null;
			if (parent != null)
			{
				labels.Add(parent.Label);
			}
			SubmitableElement se = e as SubmitableElement;
			if (se != null && se.InputData != null)
			{
				foreach (object o in se.InputData)
				{
					Element input = o as Element;
					if (input != null && !labels.Contains(input.Label))
					{
						labels.Add(input.Label);
					}
				}
			}
			return String.Join(", ", (string[])labels.ToArray(typeof(string)));
		}

		private int ImageIndexOf(Element e)
		{
			// Icons are cached in the image list keyed by element type, so each type's icon is
			// fetched once, and every later element of that type shares it.
			string key = e.Type.ToString();
			int index = images.Images.IndexOfKey(key);
			if (index < 0)
			{
				// Index -1 shows the item without an icon, so a missing or failing icon does not
				// stop the list from filling.
				try
				{
					Icon icon = e.GetIcon(new Size(16, 16));
					if (icon == null)
					{
						return -1;
					}
					images.Images.Add(key, icon);
					index = images.Images.IndexOfKey(key);
				}
				catch (Exception)
				{
					return -1;
				}
			}
			return index;
		}

		private void OnProjectChanged(object sender, ProjectCollectionEventArgs e)
		{
			// Events from another thread only post a rebuild and return; in that case newly added
			// data is not opened.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Refill));
				return;
			}
			Refill();
			// Data added with its open flag (ProjectCollection.AddData) is opened, as a double click would.
			if (e.Boolean && e.element is ShortCutToData)
			{
				processView.RaiseFlowEvent(ProcessFlowEventType.ViewOutput, e.element, null);
			}
		}

		private void Refill()
		{
			if (project != null)
			{
				FillFlows();
			}
		}

		private void OnFlowSelected(object sender, EventArgs e)
		{
			// Ignores combo changes made by the code itself.
			if (suppress > 0)
			{
				return;
			}
			// Choosing a flow makes the flow itself the active element until an item in it is
			// selected.
			activeElement = ActiveContainer;
			FillElements();
			processView.RaiseFlowEvent(ProcessFlowEventType.ActiveElementChanged, activeElement, null);
		}

		private void OnItemSelected(object sender, EventArgs e)
		{
			if (suppress > 0)
			{
				return;
			}
			Element selected = processView.SelectedElement;
			// An empty selection means the container is active, so clicking blank space reports
			// the flow or project.
			if (selected == null)
			{
				selected = ActiveContainer;
			}
			// No event is raised when the selection lands on the element already active, such as
			// after a rebuild re-selects it.
			if (selected == activeElement)
			{
				return;
			}
			activeElement = selected;
			processView.RaiseFlowEvent(ProcessFlowEventType.ActiveElementChanged, activeElement, null);
		}

		private void OnItemActivate(object sender, EventArgs e)
		{
			Element el = processView.SelectedElement;
			if (el == null)
			{
				return;
			}
			// Opening a listed flow switches the combo to it, and OnFlowSelected then refills the
			// list and reports the flow as active. Other elements are opened by the host through
			// ViewOutput.
			if (el.Type == ElementType.ProcessFlow)
			{
				flowCombo.SelectedItem = el;
			}
			else
			{
				processView.RaiseFlowEvent(ProcessFlowEventType.ViewOutput, el, null);
			}
		}

		private void OnListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				OnItemActivate(sender, e);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Delete && processView.SelectedItems.Count > 0)
			{
				OnMenuDelete(sender, e);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F2 && processView.SelectedItems.Count > 0)
			{
				// Starts an in-place rename, which OnAfterLabelEdit completes.
				processView.SelectedItems[0].BeginEdit();
			}
		}

		private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			Element el = processView.Items[e.Item].Tag as Element;
			// The list is refilled from ElementRenamed, so the edit itself is not kept.
			e.CancelEdit = true;
			// A cancelled edit gives a null Label; a null or blank label leaves the name
			// unchanged.
			if (el != null && project != null && e.Label != null && e.Label.Trim().Length > 0)
			{
				project.RenameElement(el, e.Label.Trim());
			}
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			// Accepts files, text and a Guid payload, but only while a project is shown.
			if (project != null && (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(typeof(Guid))))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			// A task dragged from the task list is started in this process flow.
			if (e.Data.GetDataPresent(typeof(Guid)))
			{
				Guid task = (Guid)e.Data.GetData(typeof(Guid));
				processView.RaiseFlowEvent(ProcessFlowEventType.InvokeTask, ActiveContainer, task.ToString());
				return;
			}
			// Each dropped file is reported separately, with the shown container as target.
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null)
			{
				foreach (string file in files)
				{
					processView.RaiseFlowEvent(ProcessFlowEventType.DragDrop, ActiveContainer, file);
				}
				return;
			}
			string text = e.Data.GetData(DataFormats.Text) as string;
			if (text != null && text.Length > 0)
			{
				processView.RaiseFlowEvent(ProcessFlowEventType.DragDrop, ActiveContainer, text);
			}
		}

		private void OnMenuPopup(object sender, EventArgs e)
		{
			Element el = processView.SelectedElement;
			bool hasElement = el != null;
			mnuOpen.Enabled = hasElement;
			// Run is offered for runnable items and for flows, matching the cases OnMenuRun
			// handles.
			mnuRun.Enabled = hasElement && (IsRunnable(el) || el.Type == ElementType.ProcessFlow);
			// With nothing selected, el is null and these type tests are false.
			mnuSave.Enabled = el is ISaveable;
			mnuSaveAs.Enabled = el is ISaveable;
			mnuExport.Enabled = el is IExportable;
			mnuClose.Enabled = hasElement;
			mnuDelete.Enabled = hasElement;
			mnuProperties.Enabled = hasElement;
		}

		private void OnMenuOpen(object sender, EventArgs e)
		{
			OnItemActivate(sender, e);
		}

		private void OnMenuRun(object sender, EventArgs e)
		{
			Element el = processView.SelectedElement;
			// Items are run by the host through events. A flow is first made active, which
			// switches the combo to it, and is then run through Run in dependency order.
			if (el is SubmitableElement)
			{
				processView.RaiseFlowEvent(ProcessFlowEventType.RunActiveElement, el, null);
			}
			else if (el is GARRETRA.EG.ProjectElements.StoredProcess)
			{
				processView.RaiseFlowEvent(ProcessFlowEventType.RunStoredProcess, el, null);
			}
			else if (el != null && el.Type == ElementType.ProcessFlow)
			{
				ActiveElement = el;
				Run();
			}
		}

		private void OnMenuRunFlow(object sender, EventArgs e)
		{
			// Sets the field rather than the property, so the combo and list stay as they are and
			// Run takes the chosen flow or project.
			activeElement = ActiveContainer;
			Run();
		}

		private void OnMenuCommand(object sender, EventArgs e)
		{
			Element el = processView.SelectedElement;
			if (el == null)
			{
				return;
			}
			ProcessFlowEventType type;
			// The menu item that sent the click picks the event type; any other sender, including
			// the Properties item, edits properties.
			if (sender == mnuSave)
				type = ProcessFlowEventType.SaveActiveElement;
			else if (sender == mnuSaveAs)
				type = ProcessFlowEventType.SaveAsActiveElement;
			else if (sender == mnuExport)
				type = ProcessFlowEventType.ExportActiveElement;
			else if (sender == mnuClose)
				type = ProcessFlowEventType.CloseActiveElement;
			else
				type = ProcessFlowEventType.EditProperties;
			processView.RaiseFlowEvent(type, el, null);
		}

		private void OnMenuDelete(object sender, EventArgs e)
		{
			Element el = processView.SelectedElement;
			if (el != null && project != null)
			{
				// The list is rebuilt from the project's ElementDeleted event.
				project.DeleteItem(el);
			}
		}

		#region IEditCommands
		// The Edit menu's Delete and File > Properties act on the selected item as its context menu does.
		public bool CanUndo { get { return false; } }
		public bool CanRedo { get { return false; } }
		public bool CanCut { get { return false; } }
		public bool CanCopy { get { return false; } }
		public bool CanPaste { get { return false; } }
		public bool CanDelete { get { return processView.SelectedElement != null; } }
		public bool CanSelectAll { get { return false; } }
		public bool CanFind { get { return false; } }
		public bool CanReplace { get { return false; } }
		public bool CanShowProperties { get { return processView.SelectedElement != null; } }

		public void Undo() { }
		public void Redo() { }
		public void Cut() { }
		public void Copy() { }
		public void Paste() { }
		public void SelectAll() { }
		public void Find() { }
		public void Replace() { }

		public void Delete()
		{
			OnMenuDelete(this, EventArgs.Empty);
		}

		public void ShowProperties()
		{
			// Passing mnuProperties as sender selects EditProperties in OnMenuCommand.
			OnMenuCommand(mnuProperties, EventArgs.Empty);
		}
		#endregion

		private void OnMenuNew(object sender, EventArgs e)
		{
			// The caption, without its access-key ampersand, picks the event, so changing a
			// caption changes what the item does. Open File and any unmatched caption open a local
			// file.
			string text = ((MenuItem)sender).Text.Replace("&", "");
			ProcessFlowEventType type;
			if (text == "Code")
				type = ProcessFlowEventType.CreateEnhancedCode;
			else if (text == "Data")
				type = ProcessFlowEventType.CreateData;
			else if (text == "Note")
				type = ProcessFlowEventType.CreateNote;
			else if (text == "Process Flow")
				type = ProcessFlowEventType.CreateProcessFlow;
			else if (text == "Stored Process")
				type = ProcessFlowEventType.CreateStoredProcess;
			else
				type = ProcessFlowEventType.FileOpenLocalFile;
			// Only a code item can seed a stored process; anything else makes an empty one.
			processView.RaiseFlowEvent(type, processView.SelectedElement as SubmitableElement, null);
		}
	}
}
