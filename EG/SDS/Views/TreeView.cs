/*
 * Wraps a WinForms tree over one Collection and keeps the two in step. Fill is posted with
 * BeginInvoke once the window handle exists and again after each async completion of the
 * collection, so it always runs on the UI thread. Folder nodes start with a placeholder child that
 * has no Tag. Expanding a node that still holds only that placeholder loads the folder's children
 * in its place. Load errors become red nodes rather than exceptions.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.SDS.Model;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace GARRETRA.EG.SDS.Views
{
	/// <summary>
	/// A tree of the objects of one collection of the metadata server (servers, binders or stored
	/// processes). Folders are read when opened; it refills itself when its collection's
	/// AsyncRefresh completes. Double-click (or Enter) on an item raises ItemOpened; a right-click
	/// raises ContextMenuInvoked and then shows the menu. An item is dragged as its open name (text).
	/// </summary>
	public class TreeView : UserControl
	{
		private System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView();
		private Collection collection;
		private string applicationName = string.Empty;
		private ArrayList contextMenuItems = new ArrayList();
		/// <summary>
		/// Set by Fill so OnHandleCreated does not queue a second fill after a completion has
		/// already filled the tree.
		/// </summary>
		private bool filled;

		public event ViewEventHandler ItemOpened;
		public event ViewEventHandler ContextMenuInvoked;

		public TreeView(Collection collection)
		{
			this.collection = collection;
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			tree.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnNodeDoubleClick);
			tree.KeyDown += new KeyEventHandler(OnTreeKeyDown);
			tree.MouseUp += new MouseEventHandler(OnTreeMouseUp);
			tree.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			Controls.Add(tree);
			collection.OnAsyncComplete += new AsyncCompleteDelegate(OnCollectionComplete);
		}

		public string ApplicationName
		{
			get { return applicationName; }
			set { applicationName = value == null ? string.Empty : value; }
		}

		public bool Mirrored
		{
			set
			{
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				tree.RightToLeftLayout = value;
			}
		}

		/// <summary>
		/// The objects the last context menu was opened on.
		/// </summary>
		public IEnumerable ContextMenuItems
		{
			get { return contextMenuItems; }
		}

		private void OnCollectionComplete(Base sdsObject)
		{
			// BeginInvoke needs a window handle; a completion that arrives before the handle
			// exists is dropped, and OnHandleCreated fills the tree later instead.
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(Fill));
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!filled && collection.Error == null)
			{
				BeginInvoke(new MethodInvoker(Fill));
			}
		}

		private void Fill()
		{
			// BeginUpdate/EndUpdate stop the tree redrawing per node. The early return on error
			// still passes through finally, so EndUpdate always pairs with BeginUpdate.
			filled = true;
			tree.BeginUpdate();
			try
			{
				tree.Nodes.Clear();
				if (collection.Error != null)
				{
					tree.Nodes.Add(ErrorNode(collection.Error));
					return;
				}
				foreach (Base b in collection)
				{
					tree.Nodes.Add(MakeNode(b));
				}
			}
			catch (Exception e)
			{
				tree.Nodes.Add(ErrorNode(e));
			}
			finally
			{
				tree.EndUpdate();
			}
		}

		private static TreeNode ErrorNode(Exception e)
		{
			TreeNode node = new TreeNode(e.Message);
			node.ForeColor = Color.Red;
			return node;
		}

		private static TreeNode MakeNode(Base b)
		{
			TreeNode node = new TreeNode(b.Name);
			node.Tag = b;
			if (b is Folder)
			{
				// The placeholder has a null Tag and makes the expand button show; OnBeforeExpand
				// recognises it by that null Tag.
				node.Nodes.Add(new TreeNode("..."));
			}
			return node;
		}

		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			Folder folder = e.Node.Tag as Folder;
			// Only the first expand, or one after Refresh has reset the node, loads children; a
			// node with real children or no placeholder is left as it is.
			if (folder == null || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
			{
				return;
			}
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			tree.BeginUpdate();
			try
			{
				e.Node.Nodes.Clear();
				folder.Folders.Refresh();
				foreach (Base child in folder.Folders)
				{
					e.Node.Nodes.Add(MakeNode(child));
				}
			}
			catch (Exception ex)
			{
				e.Node.Nodes.Add(ErrorNode(ex));
			}
			finally
			{
				tree.EndUpdate();
				Cursor.Current = old;
			}
		}

		private void OnNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			Open(e.Node);
		}

		private void OnTreeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && tree.SelectedNode != null)
			{
				Open(tree.SelectedNode);
				e.Handled = true;
			}
		}

		private void Open(TreeNode node)
		{
			Base b = node.Tag as Base;
			// Only item nodes are opened; folders expand instead of raising ItemOpened.
			if (b != null && b.NodeType == Base.eNodeType.Item && ItemOpened != null)
			{
				ItemOpened(this, new ViewEventArgs(b, null));
			}
		}

		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			Base b = ((TreeNode)e.Item).Tag as Base;
			if (b != null && b.NodeType == Base.eNodeType.Item)
			{
				// The drag data is the open name string, so a drop target can rebuild the object
				// with OpenName.
				tree.DoDragDrop(b.OpenName, DragDropEffects.Copy);
			}
		}

		private void OnTreeMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			TreeNode node = tree.GetNodeAt(e.X, e.Y);
			if (node != null)
			{
				// Selecting the clicked node makes the menu's target visible. A click on empty
				// space keeps the old selection but gives a null object and an empty
				// ContextMenuItems.
				tree.SelectedNode = node;
			}
			Base b = node == null ? null : node.Tag as Base;
			// A new list is made each time, so a caller still enumerating the previous
			// ContextMenuItems is not disturbed.
			contextMenuItems = new ArrayList();
			if (b != null)
			{
				contextMenuItems.Add(b);
			}
			ParentBarItem menu = new ParentBarItem();
			BarItem refresh = new BarItem("Refresh");
			refresh.Tag = node;
			refresh.Click += new EventHandler(OnRefreshClick);
			menu.Items.Add(refresh);
			// Handlers run before the menu is shown, so they can add their own items after
			// Refresh.
			if (ContextMenuInvoked != null)
			{
				ContextMenuInvoked(this, new ViewEventArgs(b, menu));
			}
			menu.ShowContextMenu(tree, new Point(e.X, e.Y));
		}

		private void OnRefreshClick(object sender, EventArgs e)
		{
			TreeNode node = ((BarItem)sender).Tag as TreeNode;
			// An item refreshes its parent folder. A top-level item has no parent, so it, like a
			// click on empty space, refreshes the whole collection, and the tree refills when that
			// completes.
			if (node != null && !(node.Tag is Folder))
			{
				node = node.Parent;
			}
			if (node == null)
			{
				collection.AsyncRefresh();
				return;
			}
			// Putting back a single placeholder and expanding again fires OnBeforeExpand, which
			// then reloads the folder from its directory.
			node.Collapse();
			node.Nodes.Clear();
			node.Nodes.Add(new TreeNode("..."));
			node.Expand();
		}
	}
}
