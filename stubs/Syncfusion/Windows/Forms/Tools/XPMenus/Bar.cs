// Stands in for the Syncfusion UI library: a menu bar (a MenuStrip) or a toolbar (a ToolStrip).
using System;
using System.Collections;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class Bar
	{
		private BarItems items;
		private ArrayList separatorIndices = new ArrayList();
		private BarStyle barStyle = BarStyle.Visible;
		private ToolStrip strip;

		public Bar(MainFrameBarManager manager, string barName)
		{
			Manager = manager;
			BarName = barName;
			items = new BarItems(new EventHandler(ItemsChanged));
		}

		public bool AllowCustomizing { get; set; }
		public string BarName { get; set; }
		public MainFrameBarManager Manager { get; set; }

		public BarItems Items
		{
			get { return items; }
		}

		public ArrayList SeparatorIndices
		{
			get { return separatorIndices; }
		}

		public BarStyle BarStyle
		{
			get { return barStyle; }
			set
			{
				barStyle = value;
				if (strip != null)
				{
					strip.Visible = Visible;
				}
			}
		}

		internal bool IsMainMenu
		{
			get { return (barStyle & BarStyle.IsMainMenu) != 0; }
		}

		internal bool Visible
		{
			get { return (barStyle & BarStyle.Visible) != 0; }
			set { BarStyle = value ? barStyle | BarStyle.Visible : barStyle & ~BarStyle.Visible; }
		}

		public override string ToString()
		{
			return BarName;
		}

		internal ToolStrip CreateStrip()
		{
			// Only the Visible and IsMainMenu flags change the strip in this stub; UseWholeRow is
			// ignored, while in Syncfusion it stretches the bar across its whole row.
			strip = IsMainMenu ? new MenuStrip() : new ToolStrip();
			strip.Text = BarName;
			strip.Visible = Visible;
			BarItem.Fill(strip.Items, items.ToArray(), separatorIndices, !IsMainMenu);
			return strip;
		}

		private void ItemsChanged(object sender, EventArgs e)
		{
			if (strip != null)
			{
				BarItem.OnUi(strip, delegate { BarItem.Fill(strip.Items, items.ToArray(), separatorIndices, !IsMainMenu); });
			}
		}
	}
}
