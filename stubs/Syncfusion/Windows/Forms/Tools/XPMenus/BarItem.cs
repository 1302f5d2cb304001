// Stands in for the Syncfusion UI library: a menu or toolbar command, shown as one ToolStripItem in every place it is put.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class BarItem
	{
		private string text = "";
		private string tooltip = "";
		private string shortcutText = "";
		private bool enabled = true;
		private bool visible = true;
		private bool check = false;
		private Shortcut shortcut = Shortcut.None;
		private ImageList imageList;
		private int imageIndex = -1;
		private PaintStyle paintStyle = PaintStyle.Default;
		private ArrayList views = new ArrayList();
		internal MainFrameBarManager manager;

		public event EventHandler Click;
		public event EventHandler Selected;

		public BarItem()
		{
			ID = String.Empty;
		}

		public BarItem(string text) : this()
		{
			Text = text;
		}

		public string ID { get; set; }
		public object Tag { get; set; }
		/// <summary>
		/// CategoryIndex, Customizable, IsRecentlyUsedItem and LargeImageList are only stored in
		/// this stub. It has no customize dialog, personalized menus or large icons, which
		/// Syncfusion drives from these values.
		/// </summary>
		public int CategoryIndex { get; set; }
		public bool Customizable { get; set; }
		public bool IsRecentlyUsedItem { get; set; }
		public ImageList LargeImageList { get; set; }

		public string Text
		{
			get { return text; }
			set { if (value == null) value = ""; if (text != value) { text = value; Sync(); } }
		}

		public string Tooltip
		{
			get { return tooltip; }
			set { if (value == null) value = ""; if (tooltip != value) { tooltip = value; Sync(); } }
		}

		public string ShortcutText
		{
			get { return shortcutText; }
			set { if (value == null) value = ""; if (shortcutText != value) { shortcutText = value; Sync(); } }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { if (enabled != value) { enabled = value; Sync(); } }
		}

		public bool Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; Sync(); } }
		}

		public bool Checked
		{
			get { return check; }
			set { if (check != value) { check = value; Sync(); } }
		}

		public Shortcut Shortcut
		{
			get { return shortcut; }
			set { if (shortcut != value) { shortcut = value; Sync(); } }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { if (imageList != value) { imageList = value; Sync(); } }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { if (imageIndex != value) { imageIndex = value; Sync(); } }
		}

		public PaintStyle PaintStyle
		{
			get { return paintStyle; }
			set { if (paintStyle != value) { paintStyle = value; Sync(); } }
		}

		internal ToolStripItem[] Views()
		{
			lock (views)
			{
				return (ToolStripItem[])views.ToArray(typeof(ToolStripItem));
			}
		}

		internal void RaiseClick()
		{
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
			}
		}

		protected void Hook(ToolStripItem v)
		{
			v.Tag = this;
			v.Click += new EventHandler(ViewClick);
			v.MouseEnter += new EventHandler(ViewEnter);
		}

		private void ViewClick(object sender, EventArgs e)
		{
			RaiseClick();
		}

		protected void ViewEnter(object sender, EventArgs e)
		{
			if (Selected != null)
			{
				Selected(this, EventArgs.Empty);
			}
		}

		internal string TipText()
		{
			return tooltip.Length > 0 ? tooltip : text.Replace("&", "");
		}

		internal virtual ToolStripItem CreateView(bool toolbar)
		{
			ToolStripItem v = toolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
			Hook(v);
			return v;
		}

		// Adds this item's view to target and returns it (null when nothing was added as a view of this item).
		internal virtual ToolStripItem AddTo(ToolStripItemCollection target, bool toolbar)
		{
			if (text == "-")
			{
				target.Add(new ToolStripSeparator());
				return null;
			}
			ToolStripItem v = CreateView(toolbar);
			target.Add(v);
			lock (views)
			{
				views.Add(v);
			}
			Apply(v);
			return v;
		}

		internal virtual void Apply(ToolStripItem v)
		{
			Image image = null;
			if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
			{
				image = imageList.Images[imageIndex];
			}
			v.Enabled = enabled;
			v.Visible = visible;
			v.Text = text;
			v.Image = image;
			v.ToolTipText = TipText();
			ToolStripMenuItem mi = v as ToolStripMenuItem;
			if (mi != null)
			{
				// the bar manager runs shortcuts itself (see MainFrameBarManager), so the key is only shown here
				mi.Checked = check;
				mi.ShortcutKeyDisplayString = shortcutText.Length > 0 ? shortcutText : shortcut == Shortcut.None ? null : new KeysConverter().ConvertToString((Keys)shortcut);
				return;
			}
			if (paintStyle == PaintStyle.TextOnly || image == null)
			{
				v.DisplayStyle = ToolStripItemDisplayStyle.Text;
			}
			else
			{
				v.DisplayStyle = paintStyle == PaintStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			}
			if (v is ToolStripButton)
			{
				((ToolStripButton)v).Checked = check;
			}
		}

		internal void Sync()
		{
			foreach (ToolStripItem v in Views())
			{
				ToolStripItem view = v;
				OnUi(Root(view), delegate { if (!view.IsDisposed) Apply(view); });
			}
		}

		// Fills target with views of items; seps holds the indexes of items that get a separator line before them.
		internal static void Fill(ToolStripItemCollection target, BarItem[] items, ArrayList seps, bool toolbar)
		{
			Drop(target);
			for (int i = 0; i < items.Length; i++)
			{
				if (seps.Contains(i) && target.Count > 0)
				{
					target.Add(new ToolStripSeparator());
				}
				items[i].AddTo(target, toolbar);
			}
		}

		internal static void Drop(ToolStripItemCollection target)
		{
			ToolStripItem[] old = new ToolStripItem[target.Count];
			target.CopyTo(old, 0);
			target.Clear();
			foreach (ToolStripItem v in old)
			{
				BarItem item = v.Tag as BarItem;
				if (item != null)
				{
					v.Click -= new EventHandler(item.ViewClick);
					lock (item.views)
					{
						item.views.Remove(v);
					}
				}
				ToolStripDropDownItem dd = v as ToolStripDropDownItem;
				if (dd != null && dd.HasDropDownItems)
				{
					Drop(dd.DropDownItems);
				}
				v.Dispose();
			}
		}

		// The menu bar, toolbar or popup at the top of the chain of drop-downs that holds v.
		internal static System.Windows.Forms.Control Root(ToolStripItem v)
		{
			ToolStrip s = v.Owner;
			while (s is ToolStripDropDown && ((ToolStripDropDown)s).OwnerItem != null && ((ToolStripDropDown)s).OwnerItem.Owner != null)
			{
				s = ((ToolStripDropDown)s).OwnerItem.Owner;
			}
			return s;
		}

		// Menus are also changed from the start-up worker thread: such changes run on the window's thread.
		internal static void OnUi(System.Windows.Forms.Control c, MethodInvoker m)
		{
			if (c != null && c.IsHandleCreated && c.InvokeRequired)
			{
				c.BeginInvoke(m);
			}
			else
			{
				m();
			}
		}
	}
}
