/*
 * Shows a project as a tree and turns user actions into TreeViewEvent requests for the host.
 * Renames, deletes and file or text drops are the exception: they go straight to the project.
 * AddProject subscribes to the project's change events, and each event triggers a full Rebuild
 * that recreates every node and refills the element-to-node map. Selection changed by code is kept
 * silent through the suppress counter, so only a user's selection raises ActiveElementChanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.Controls.EGProjectTreeView
{
	/// <summary>
	/// The project tree: the project, its process flows and items, each result under the item
	/// that made it. It is rebuilt from the project's events and raises TreeViewEvent.
	/// </summary>
	public class ProjectTreeView : TreeView, IEditCommands
	{
		/// <summary>
		/// The args are passed by reference, and Raise reads Boolean from whatever args holds after
		/// the handlers return.
		/// </summary>
		public delegate void TreeViewEventHandler(object sender, ref EGTreeViewEventArgs args);

		public event TreeViewEventHandler TreeViewEvent;

		private ProjectCollection project;
		private Element activeElement;
		private ICanBeInputData activeData;
		/// <summary>
		/// Maps each Element to its TreeNode. Rebuild refills it, and selection, bolding and parent
		/// lookup all use it.
		/// </summary>
		private Hashtable nodes = new Hashtable();
		private ImageList images;
		private ContextMenu menu;
		private MenuItem mnuOpen, mnuRun, mnuSave, mnuSaveAs, mnuExport, mnuPublish, mnuProperties, mnuDelete, mnuRunProject, mnuCloseProject, mnuCodeTemplate;
		private MenuItem mnuCreateStoredProcess, mnuCreateIntrNet, mnuWriteStoredProcessCode, mnuSyncStoredProcessCode, mnuOpenWith;
		/// <summary>
		/// Greater than zero while code changes the tree; OnAfterSelect raises nothing during that
		/// time.
		/// </summary>
		private int suppress;
		private bool mirrored;

		public ProjectTreeView()
		{
			images = new ImageList();
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.ImageSize = new Size(16, 16);
			ImageList = images;
			HideSelection = false;
			LabelEdit = true;
			AllowDrop = true;

			menu = new ContextMenu();
			mnuOpen = menu.MenuItems.Add("&Open", new EventHandler(OnMenuCommand));
			mnuOpenWith = menu.MenuItems.Add("Open &With System Viewer", new EventHandler(OnMenuCommand));
			mnuRun = menu.MenuItems.Add("&Run", new EventHandler(OnMenuCommand));
			menu.MenuItems.Add("-");
			mnuSave = menu.MenuItems.Add("&Save", new EventHandler(OnMenuCommand));
			mnuSaveAs = menu.MenuItems.Add("Save &As...", new EventHandler(OnMenuCommand));
			mnuExport = menu.MenuItems.Add("&Export...", new EventHandler(OnMenuCommand));
			mnuPublish = menu.MenuItems.Add("P&ublish...", new EventHandler(OnMenuCommand));
			mnuDelete = menu.MenuItems.Add("&Delete", new EventHandler(OnMenuDelete));
			mnuProperties = menu.MenuItems.Add("P&roperties", new EventHandler(OnMenuCommand));
			mnuCodeTemplate = menu.MenuItems.Add("Create Code &Template", new EventHandler(OnMenuCommand));
			mnuCreateStoredProcess = menu.MenuItems.Add("Create Stored Pro&cess...", new EventHandler(OnMenuCommand));
			mnuCreateIntrNet = menu.MenuItems.Add("Create GARRETRA/&IntrNet Application...", new EventHandler(OnMenuCommand));
			mnuWriteStoredProcessCode = menu.MenuItems.Add("&Write Code to Stored Processes", new EventHandler(OnMenuCommand));
			mnuSyncStoredProcessCode = menu.MenuItems.Add("S&ynchronize Code with Stored Processes", new EventHandler(OnMenuCommand));
			menu.MenuItems.Add("-");
			mnuRunProject = menu.MenuItems.Add("Run &Project", new EventHandler(OnMenuCommand));
			mnuCloseProject = menu.MenuItems.Add("&Close Project", new EventHandler(OnMenuCommand));
			menu.Popup += new EventHandler(OnMenuPopup);
			ContextMenu = menu;
		}

		public bool Mirrored
		{
			get { return mirrored; }
			set
			{
				mirrored = value;
				// Mirroring needs both settings; RightToLeftLayout alone does not flip the text
				// direction.
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				RightToLeftLayout = value;
			}
		}

		public Element ActiveElement
		{
			get
			{
				// A disposed element reads as null even though the field still holds it.
				if (activeElement != null && !activeElement.IsDisposed)
				{
					return activeElement;
				}
				return null;
			}
			set
			{
				// Selecting the node from code must not echo ActiveElementChanged back to the
				// caller.
				suppress++;
				try
				{
					activeElement = value;
					// An element that has no node clears the selection.
					TreeNode node = value == null ? null : (TreeNode)nodes[value];
					SelectedNode = node;
					if (node != null)
					{
						node.EnsureVisible();
					}
				}
				finally
				{
					suppress--;
				}
			}
		}

		// The data the tasks take by default; its node is shown in bold.
		public ICanBeInputData ActiveData
		{
			get { return activeData; }
			set
			{
				// The old node loses its bold before the switch. SetBold ignores data that is not
				// an Element or has no node.
				SetBold(activeData as Element, false);
				activeData = value;
				SetBold(activeData as Element, true);
			}
		}

		public void AddProject(ProjectCollection pc)
		{
			// Detaching from any earlier project first keeps handlers from being attached twice.
			RemoveProject();
			project = pc;
			if (project == null)
			{
				return;
			}
			project.ElementAdded += OnProjectChanged;
			project.ElementDeleted += OnProjectChanged;
			project.ElementRenamed += OnProjectChanged;
			project.ProjectOpened += OnProjectChanged;
			project.TaskInputDataChanged += OnProjectChanged;
			Rebuild();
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
			activeData = null;
			// Any selection change caused by clearing the nodes raises nothing.
			suppress++;
			nodes.Clear();
			Nodes.Clear();
			suppress--;
		}

		/// <summary>
		/// The project's submitable elements in tree order (flow by flow, each result after its task).
		/// </summary>
		public ArrayList GetSEOrder()
		{
			ArrayList list = new ArrayList();
			foreach (TreeNode node in Nodes)
			{
				// The walk is depth-first and pre-order, so each task comes before the results
				// hanging under it.
				CollectSubmitable(node, list);
			}
			return list;
		}

		private void CollectSubmitable(TreeNode node, ArrayList list)
		{
			if (node.Tag is SubmitableElement)
			{
				list.Add(node.Tag);
			}
			foreach (TreeNode child in node.Nodes)
			{
				CollectSubmitable(child, list);
			}
		}

		private void Rebuild()
		{
			suppress++;
			BeginUpdate();
			try
			{
				nodes.Clear();
				Nodes.Clear();
				if (project == null)
				{
					return;
				}
				TreeNode root = MakeNode(project);
				Nodes.Add(root);
				// Two passes are needed. The first gives every shown element a node, so the second
				// can attach each node under a parent that already has one, whatever the list
				// order.
				ArrayList elements = project.GetElementList();
				foreach (Element e in elements)
				{
					if (ProcessFlowView.IsShown(e))
					{
						MakeNode(e);
					}
				}
				foreach (Element e in elements)
				{
					if (!ProcessFlowView.IsShown(e))
					{
						continue;
					}
					TreeNode parent = ParentNodeOf(e);
					parent.Nodes.Add((TreeNode)nodes[e]);
				}
				// The tree is expanded fully on every rebuild, so branches the user collapsed open
				// again after any project change.
				root.ExpandAll();
				// The selection is restored only if the active element still has a node. SetBold
				// reapplies the bold that was lost with the old nodes.
				if (activeElement != null && nodes.Contains(activeElement))
				{
					SelectedNode = (TreeNode)nodes[activeElement];
				}
				SetBold(activeData as Element, true);
			}
			finally
			{
				EndUpdate();
				suppress--;
			}
		}

		private TreeNode MakeNode(Element e)
		{
			int image = ImageIndexOf(e);
			TreeNode node = new TreeNode(e.Label, image, image);
			node.Tag = e;
			// Registers the node in the map before it is attached; ParentNodeOf relies on this.
			nodes[e] = node;
			return node;
		}

		// A result hangs under the item it belongs to, an item under its process flow.
		private TreeNode ParentNodeOf(Element e)
		{
			// Tries the element's Parent id first, then its Container, then the project root. For
			// example, a result whose Parent finds no node falls back to its process flow.
			TreeNode node = NodeOf(e.Parent, e);
			if (node == null)
			{
				node = NodeOf(e.Container, e);
			}
			return node != null ? node : (TreeNode)nodes[project];
		}

		private TreeNode NodeOf(string id, Element child)
		{
			// Rejects empty ids, unknown elements, the element itself, and any node already under
			// the child's node, so an element is never attached beneath itself.
			Element e = id == null || id.Length == 0 ? null : project.GetElement(id);
			TreeNode node = e == null || e == child ? null : (TreeNode)nodes[e];
			if (node == null || IsUnder(node, (TreeNode)nodes[child]))
			{
				return null;
			}
			return node;
		}

		private bool IsUnder(TreeNode node, TreeNode ancestor)
		{
			for (TreeNode n = node; n != null; n = n.Parent)
			{
				if (n == ancestor)
				{
					return true;
				}
			}
			return false;
		}

		private void SetBold(Element e, bool bold)
		{
			TreeNode node = e == null ? null : (TreeNode)nodes[e];
			if (node != null)
			{
				// A new bold Font is made on each call; null falls back to the tree's font. The
				// text is refreshed from the element's current label.
				node.NodeFont = bold ? new Font(Font, FontStyle.Bold) : null;
				node.Text = e.Label;
			}
		}

		private int ImageIndexOf(Element e)
		{
			// Images are cached by element type, so the first element of a type supplies the icon
			// for all the others of that type.
			string key = e.Type.ToString();
			int index = images.Images.IndexOfKey(key);
			if (index < 0)
			{
				try
				{
					Icon icon = e.GetIcon(new Size(16, 16));
					if (icon == null)
					{
						// A null or failing icon gives -1 and caches nothing, so the next element
						// of that type tries again.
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
			// Project events may arrive on another thread, in which case the rebuild is posted to
			// the UI thread.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Rebuild));
				return;
			}
			Rebuild();
		}

		private bool Raise(TreeViewEventType type, Element element, string info)
		{
			EGTreeViewEventArgs args = new EGTreeViewEventArgs(type, element, info);
			if (TreeViewEvent != null)
			{
				TreeViewEvent(this, ref args);
			}
			return args.Boolean;
		}

		private Element SelectedElement
		{
			get { return SelectedNode == null ? null : SelectedNode.Tag as Element; }
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (suppress > 0)
			{
				return;
			}
			Element selected = SelectedElement;
			// Only a real change of element is reported.
			if (selected != activeElement)
			{
				activeElement = selected;
				Raise(TreeViewEventType.ActiveElementChanged, selected, null);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A right click selects the node under the mouse before the menu opens.
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = GetNodeAt(e.X, e.Y);
				if (node != null)
				{
					SelectedNode = node;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			Element el = SelectedElement;
			// The project root and process flows have no output to view.
			if (el != null && !(el is ProjectCollection) && el.Type != ElementType.ProcessFlow)
			{
				Raise(TreeViewEventType.ViewOutput, el, null);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			Element el = SelectedElement;
			if (el == null || el is ProjectCollection)
			{
				return;
			}
			if (e.KeyCode == Keys.Enter)
			{
				Raise(TreeViewEventType.ViewOutput, el, null);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Delete)
			{
				// Delete goes to the project directly without raising TreeViewEvent.
				project.DeleteItem(el);
				e.Handled = true;
			}
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit(e);
			// The project root can't be renamed from the tree.
			if (e.Node.Tag is ProjectCollection)
			{
				e.CancelEdit = true;
			}
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnAfterLabelEdit(e);
			Element el = e.Node.Tag as Element;
			// The tree is rebuilt from ElementRenamed, so the edit itself is not kept.
			e.CancelEdit = true;
			// A null label (an aborted edit) or a blank label changes nothing; the new name is
			// trimmed.
			if (el != null && project != null && e.Label != null && e.Label.Trim().Length > 0)
			{
				project.RenameElement(el, e.Label.Trim());
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			// Only file, text and Guid drops are accepted, and only while a project is loaded.
			bool known = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(typeof(Guid));
			e.Effect = project != null && known ? DragDropEffects.Copy : DragDropEffects.None;
		}

		// The dropped files or server items go into the process flow (or project) dropped on.
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (project == null)
			{
				return;
			}
			Point p = PointToClient(new Point(e.X, e.Y));
			TreeNode node = GetNodeAt(p);
			Element target = node == null ? null : node.Tag as Element;
			// Walks up from the node under the drop point to the nearest process flow or the
			// project. For example, a drop on a result goes to its flow.
			while (target != null && !(target is ProjectCollection) && target.Type != ElementType.ProcessFlow)
			{
				node = node.Parent;
				target = node == null ? null : node.Tag as Element;
			}
			if (target == null)
			{
				// A drop on empty space goes to the project.
				target = project;
			}
			// A task dragged from the task list is started in the flow it is dropped on.
			if (e.Data.GetDataPresent(typeof(Guid)))
			{
				// The target is selected first so the host sees that flow as the current one when
				// it starts the task.
				SelectedNode = (TreeNode)nodes[target];
				Raise(TreeViewEventType.InvokeTask, target, ((Guid)e.Data.GetData(typeof(Guid))).ToString());
				return;
			}
			// File drops take precedence over text. The last DropObject argument tells whether the
			// string came from a file drop.
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null)
			{
				foreach (string file in files)
				{
					project.DropObject(target, file, true);
				}
				return;
			}
			string text = e.Data.GetData(DataFormats.Text) as string;
			if (text != null && text.Length > 0)
			{
				project.DropObject(target, text, false);
			}
		}

		private void OnMenuPopup(object sender, EventArgs e)
		{
			Element el = SelectedElement;
			// item is false for the project root and when nothing is selected. Several entries
			// need only a selected element, so they stay enabled for the root.
			bool item = el != null && !(el is ProjectCollection);
			mnuOpen.Enabled = item && el.Type != ElementType.ProcessFlow;
			// An is-test on null is false, so with nothing selected these entries stay disabled.
			mnuOpenWith.Enabled = el is IOpenWith;
			mnuRun.Enabled = item && (el is SubmitableElement || el is GARRETRA.EG.ProjectElements.StoredProcess || el.Type == ElementType.ProcessFlow);
			mnuSave.Enabled = el is ISaveable || el is ProjectCollection;
			mnuSaveAs.Enabled = el is ISaveable;
			mnuExport.Enabled = el is IExportable;
			mnuPublish.Enabled = el != null;
			mnuDelete.Enabled = item;
			mnuProperties.Enabled = el != null;
			mnuCodeTemplate.Enabled = el is SubmitableElement || el is Code;
			mnuCreateStoredProcess.Enabled = mnuCreateIntrNet.Enabled = el is SubmitableElement;
			// Code writing and syncing also depend on the element's own
			// CanWriteCodeToStoredProcessServer check.
			mnuWriteStoredProcessCode.Enabled = mnuSyncStoredProcessCode.Enabled = el is SubmitableElement && ((SubmitableElement)el).CanWriteCodeToStoredProcessServer;
			mnuRunProject.Enabled = project != null;
			mnuCloseProject.Enabled = project != null;
		}

		private void OnMenuCommand(object sender, EventArgs e)
		{
			// Each menu item maps to one event type. Publish sends null in place of the project
			// root, while Run Project and Close Project send the project whatever is selected.
			Element el = SelectedElement;
			if (sender == mnuOpen)
				Raise(TreeViewEventType.ViewOutput, el, null);
			else if (sender == mnuOpenWith)
				Raise(TreeViewEventType.OpenWithSystemViewer, el, null);
			else if (sender == mnuRun)
				Raise(TreeViewEventType.RunActiveCode, el, null);
			else if (sender == mnuSave)
				Raise(TreeViewEventType.SaveActiveNode, el, null);
			else if (sender == mnuSaveAs)
				Raise(TreeViewEventType.SaveAsActiveNode, el, null);
			else if (sender == mnuExport)
				Raise(TreeViewEventType.ExportActiveNode, el, null);
			else if (sender == mnuPublish)
				Raise(TreeViewEventType.PublishElement, el is ProjectCollection ? null : el, null);
			else if (sender == mnuProperties)
				Raise(TreeViewEventType.NodeEditProperties, el, null);
			else if (sender == mnuCodeTemplate)
				Raise(TreeViewEventType.CreateCodeTemplate, el, null);
			else if (sender == mnuCreateStoredProcess)
				Raise(TreeViewEventType.CreateStoredProcess, el, null);
			else if (sender == mnuCreateIntrNet)
				Raise(TreeViewEventType.CreateIntrnet, el, null);
			else if (sender == mnuWriteStoredProcessCode)
				Raise(TreeViewEventType.WriteCodeToStoredProcess, el, null);
			else if (sender == mnuSyncStoredProcessCode)
				Raise(TreeViewEventType.SynchronizeCodeWithStoredProcess, el, null);
			else if (sender == mnuRunProject)
				Raise(TreeViewEventType.RunProject, project, null);
			else if (sender == mnuCloseProject)
				Raise(TreeViewEventType.CloseProject, project, null);
		}

		private void OnMenuDelete(object sender, EventArgs e)
		{
			Element el = SelectedElement;
			// This is the same rule as CanDelete, with a guard against having no project.
			if (el != null && !(el is ProjectCollection) && project != null)
			{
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
		/// <summary>
		/// Same rule as the context menu's Delete: any selected element except the project root.
		/// </summary>
		public bool CanDelete { get { return SelectedElement != null && !(SelectedElement is ProjectCollection); } }
		public bool CanSelectAll { get { return false; } }
		public bool CanFind { get { return false; } }
		public bool CanReplace { get { return false; } }
		public bool CanShowProperties { get { return SelectedElement != null; } }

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
			// Reuses the context-menu handler, so the Edit menu and the context menu delete the
			// same way.
			OnMenuDelete(this, EventArgs.Empty);
		}

		public void ShowProperties()
		{
			// Passing mnuProperties as the sender picks the Properties branch in OnMenuCommand.
			OnMenuCommand(mnuProperties, EventArgs.Empty);
		}
		#endregion
	}
}
