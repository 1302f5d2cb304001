// Stands in for the Syncfusion UI library: a submenu (a drop-down menu item, or a drop-down button on a toolbar).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class ParentBarItem : BarItem
	{
		private BarItems items;
		private ArrayList separatorIndices = new ArrayList();

		public event EventHandler Popup;

		public ParentBarItem()
		{
			items = new BarItems(new EventHandler(ItemsChanged));
		}

		public ParentBarItem(string text) : this()
		{
			Text = text;
		}

		public BarItems Items
		{
			get { return items; }
		}

		public ArrayList SeparatorIndices
		{
			get { return separatorIndices; }
		}

		public bool CloseOnClick { get; set; }
		public ParentBarItemStyle ParentStyle { get; set; }
		public bool UsePartialMenus { get; set; }

		public void MergeItems(ParentBarItem other)
		{
			items.AddRange(other.Items.ToArray());
		}

		// Shows the items as a context menu at a point in owner's client coordinates.
		public void ShowContextMenu(System.Windows.Forms.Control owner, Point clientPoint)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			RaisePopup();
			FillItems(menu.Items);
			menu.Closed += new ToolStripDropDownClosedEventHandler(MenuClosed);
			menu.Show(owner, clientPoint);
		}

		private void MenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// later, so that the clicked item still raises its Click
			ContextMenuStrip menu = (ContextMenuStrip)sender;
			menu.BeginInvoke(new MethodInvoker(delegate { Drop(menu.Items); menu.Dispose(); }));
		}

		internal override ToolStripItem CreateView(bool toolbar)
		{
			ToolStripDropDownItem v = toolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
			Hook(v);
			v.DropDownOpening += new EventHandler(Opening);
			return v;
		}

		internal override ToolStripItem AddTo(ToolStripItemCollection target, bool toolbar)
		{
			ToolStripItem v = base.AddTo(target, toolbar);
			if (v != null)
			{
				FillItems(((ToolStripDropDownItem)v).DropDownItems);
			}
			return v;
		}

		private void RaisePopup()
		{
			if (Popup != null)
			{
				Popup(this, EventArgs.Empty);
			}
		}

		private void Opening(object sender, EventArgs e)
		{
			RaisePopup();
			FillItems(((ToolStripDropDownItem)sender).DropDownItems);
		}

		internal virtual void FillItems(ToolStripItemCollection target)
		{
			Fill(target, items.ToArray(), separatorIndices, false);
			if (target.Count == 0)
			{
				// an empty submenu still opens (and raises Popup)
				ToolStripMenuItem empty = new ToolStripMenuItem("(empty)");
				empty.Enabled = false;
				target.Add(empty);
			}
		}

		private void ItemsChanged(object sender, EventArgs e)
		{
			foreach (ToolStripItem v in Views())
			{
				ToolStripDropDownItem view = (ToolStripDropDownItem)v;
				OnUi(Root(view), delegate { if (!view.IsDisposed) FillItems(view.DropDownItems); });
			}
		}
	}
}
