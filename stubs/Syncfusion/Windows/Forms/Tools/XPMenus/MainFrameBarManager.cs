// Stands in for the Syncfusion UI library: puts the main menu bar and the toolbars on a form and keeps every command item.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class MainFrameBarManager : Component, ISupportInitialize
	{
		private ArrayList bars = new ArrayList();
		private StringCollection categories = new StringCollection();
		private ArrayList categoriesToIgnore = new ArrayList();
		private BarItems items;
		private bool placed = false;

		public MainFrameBarManager(IContainer container, Form form)
		{
			if (container != null)
			{
				container.Add(this);
			}
			Form = form;
			items = new BarItems(new EventHandler(ItemsChanged));
		}

		public Form Form { get; set; }
		public string FormName { get; set; }
		public MemoryStream BarPositionInfo { get; set; }
		public string CurrentBaseFormType { get; set; }
		public bool EnableCustomizing { get; set; }
		public bool ExpandPartialMenusAfterDelay { get; set; }
		public ImageList ImageList { get; set; }
		public ImageList LargeImageList { get; set; }
		public bool LargeIcons { get; set; }
		public int PartialMenusResetDelay { get; set; }
		public bool ResetCustomization { get; set; }
		public bool ShowItemsInCustomizationDialog { get; set; }
		public bool UsePartialMenus { get; set; }

		public ArrayList Bars
		{
			get { return bars; }
		}

		public StringCollection Categories
		{
			get { return categories; }
		}

		public ArrayList CategoriesToIgnoreInCustDialog
		{
			get { return categoriesToIgnore; }
		}

		public BarItems Items
		{
			get { return items; }
		}

		private void ItemsChanged(object sender, EventArgs e)
		{
			foreach (BarItem item in items)
			{
				item.manager = this;
			}
		}

		public void BeginInit()
		{
		}

		// The menu bar goes on top, the toolbars in a row below it that wraps when the window is narrow.
		public void EndInit()
		{
			if (placed || Form == null)
			{
				return;
			}
			placed = true;
			Form.KeyDown += new KeyEventHandler(FormKeyDown);
			Form.SuspendLayout();
			FlowLayoutPanel toolbars = new FlowLayoutPanel();
			toolbars.Dock = DockStyle.Top;
			toolbars.AutoSize = true;
			toolbars.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			MenuStrip menu = null;
			foreach (Bar bar in bars)
			{
				ToolStrip strip = bar.CreateStrip();
				if (strip is MenuStrip)
				{
					menu = (MenuStrip)strip;
				}
				else
				{
					strip.Dock = DockStyle.None;
					strip.GripStyle = ToolStripGripStyle.Hidden;
					toolbars.Controls.Add(strip);
				}
			}
			// a control added later is docked further out
			Form.Controls.Add(toolbars);
			if (menu != null)
			{
				menu.Dock = DockStyle.Top;
				Form.Controls.Add(menu);
				Form.MainMenuStrip = menu;
			}
			foreach (System.Windows.Forms.Control c in Form.Controls)
			{
				if (c is MdiClient)
				{
					c.BringToFront();
				}
			}
			Form.ResumeLayout();
		}

		// Runs the command of the shortcut pressed (the form has KeyPreview set), so a shortcut changed at run time works at once.
		private void FormKeyDown(object sender, KeyEventArgs e)
		{
			foreach (Bar bar in bars)
			{
				BarItem item = FindShortcut(bar.Items, (Shortcut)e.KeyData);
				if (item != null)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					item.RaiseClick();
					return;
				}
			}
		}

		private static BarItem FindShortcut(BarItems items, Shortcut key)
		{
			foreach (BarItem item in items)
			{
				if (item.Enabled && item.Visible)
				{
					ParentBarItem parent = item as ParentBarItem;
					BarItem found = parent != null ? FindShortcut(parent.Items, key) : item.Shortcut == key && key != Shortcut.None ? item : null;
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		// A dialog to show or hide the toolbars.
		public void Customize(bool modal)
		{
			using (Form dialog = new Form())
			{
				CheckedListBox list = new CheckedListBox();
				list.Dock = DockStyle.Fill;
				list.CheckOnClick = true;
				foreach (Bar bar in bars)
				{
					if (!bar.IsMainMenu)
					{
						list.Items.Add(bar, bar.Visible);
					}
				}
				list.ItemCheck += new ItemCheckEventHandler(ToolbarChecked);
				dialog.Text = FormName;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.Controls.Add(list);
				dialog.ShowDialog(Form);
			}
		}

		private void ToolbarChecked(object sender, ItemCheckEventArgs e)
		{
			((Bar)((CheckedListBox)sender).Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
		}
	}
}
