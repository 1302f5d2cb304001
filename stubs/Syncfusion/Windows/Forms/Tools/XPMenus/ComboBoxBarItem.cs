// Stands in for the Syncfusion UI library: a drop-down list on a toolbar (a ToolStripComboBox); picking a choice raises Click.
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class ComboBoxBarItem : BarItem
	{
		private StringCollection choiceList = new StringCollection();
		private string textBoxValue = "";
		private ListBox listBox;
		private bool updating = false;

		public bool Editable { get; set; }
		public int MaxDropDownItems { get; set; }
		public int MinWidth { get; set; }

		public StringCollection ChoiceList
		{
			get { return choiceList; }
		}

		// The choices come from ChoiceList, or from this list box's items when ChoiceList is empty.
		public ListBox ListBox
		{
			get
			{
				if (listBox == null)
				{
					listBox = new ListBox();
				}
				return listBox;
			}
			set { listBox = value; }
		}

		public string TextBoxValue
		{
			get { return textBoxValue; }
			set
			{
				if (value == null) value = "";
				if (textBoxValue != value)
				{
					textBoxValue = value;
					Sync();
				}
			}
		}

		internal override ToolStripItem CreateView(bool toolbar)
		{
			ToolStripComboBox cb = new ToolStripComboBox();
			cb.Tag = this;
			cb.MouseEnter += new EventHandler(ViewEnter);
			cb.DropDown += new EventHandler(Opening);
			cb.SelectedIndexChanged += new EventHandler(Picked);
			cb.KeyPress += new KeyPressEventHandler(Typed);
			return cb;
		}

		internal override void Apply(ToolStripItem v)
		{
			ToolStripComboBox cb = v as ToolStripComboBox;
			if (cb == null)
			{
				base.Apply(v);
				return;
			}
			cb.Enabled = Enabled;
			cb.Visible = Visible;
			cb.ToolTipText = TipText();
			cb.Width = MinWidth > 0 ? MinWidth : 120;
			cb.MaxDropDownItems = MaxDropDownItems > 0 ? MaxDropDownItems : 8;
			if (!cb.DroppedDown)
			{
				Load(cb);
			}
		}

		private void Load(ToolStripComboBox cb)
		{
			updating = true;
			cb.Items.Clear();
			if (choiceList.Count > 0)
			{
				foreach (string s in choiceList)
				{
					cb.Items.Add(s);
				}
			}
			else if (listBox != null)
			{
				foreach (object o in listBox.Items)
				{
					cb.Items.Add(o);
				}
			}
			cb.Text = textBoxValue;
			updating = false;
		}

		private void Opening(object sender, EventArgs e)
		{
			Load((ToolStripComboBox)sender);
		}

		private void Picked(object sender, EventArgs e)
		{
			ToolStripComboBox cb = (ToolStripComboBox)sender;
			if (updating || cb.SelectedIndex < 0)
			{
				return;
			}
			textBoxValue = cb.SelectedItem.ToString();
			if (choiceList.Count == 0 && listBox != null && cb.SelectedIndex < listBox.Items.Count)
			{
				listBox.SelectedIndex = cb.SelectedIndex;
			}
			RaiseClick();
		}

		private void Typed(object sender, KeyPressEventArgs e)
		{
			e.Handled = !Editable;
		}
	}
}
