/*
 * Dialog that picks which project items a document builder holds and in what order. The list shows
 * the saved items first, checked and in saved order, then every other includable item unchecked.
 * Up and Down move the selected row while keeping its check. On OK the title is validated and
 * applied by renaming, and the element's Items are replaced by the IDs of the checked rows in list
 * order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElements.Forms
{
	// Chooses the project items a document is built from, and their order.
	public class DocBuilderDialog : Form
	{
		/// <summary>
		/// Only changed in OnOK, so Cancel leaves its title and Items as they were.
		/// </summary>
		private DocBuilderElement element;
		/// <summary>
		/// Resolves item IDs to elements and performs the rename.
		/// </summary>
		private ProjectCollection project;
		private TextBox title;
		private CheckedListBox items;

		public DocBuilderDialog(DocBuilderElement element, ProjectCollection project)
		{
			this.element = element;
			this.project = project;
			this.Text = "Document Builder";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(440, 380);

			Label titleLabel = new Label();
			titleLabel.Text = "Title:";
			titleLabel.SetBounds(12, 14, 50, 18);
			title = new TextBox();
			title.Text = element.Label;
			title.SetBounds(66, 11, 362, 20);

			Label itemsLabel = new Label();
			itemsLabel.Text = "Items in the document (checked), in order:";
			itemsLabel.SetBounds(12, 42, 330, 18);
			items = new CheckedListBox();
			items.CheckOnClick = true;
			items.SetBounds(12, 62, 330, 270);

			this.Controls.AddRange(new Control[] { titleLabel, title, itemsLabel, items });
			AddButton("Up", 354, 62, new EventHandler(OnUp));
			AddButton("Down", 354, 92, new EventHandler(OnDown));
			AddButton("OK", 272, 344, new EventHandler(OnOK));
			Button cancel = AddButton("Cancel", 353, 344, null);
			cancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = cancel;

			FillItems();
		}

		private Button AddButton(string text, int x, int y, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.SetBounds(x, y, 75, 23);
			if (click != null)
			{
				b.Click += click;
			}
			this.Controls.Add(b);
			return b;
		}

		// An entry of the list: the element, shown by its label.
		private class Entry
		{
			/// <summary>
			/// Kept so OnOK can read its ID back from a checked row.
			/// </summary>
			public Element Element;

			public Entry(Element element)
			{
				Element = element;
			}

			public override string ToString()
			{
				return Element.ParentedLabel;
			}
		}

		/// <summary>
		/// Projects, process flows, document builders and schedules are left out of the unchecked
		/// offers.
		/// </summary>
		private static bool CanInclude(Element e)
		{
			switch (e.Type)
			{
				case ElementType.Type_Project:
				case ElementType.ProcessFlow:
				case ElementType.DocBuilderElement:
				case ElementType.Schedule:
					return false;
			}
			return true;
		}

		private void FillItems()
		{
			// IDs that no longer resolve are dropped silently, so saving removes them from Items.
			foreach (string id in element.Items)
			{
				Element e = project.GetElement(id);
				if (e != null)
				{
					items.Items.Add(new Entry(e), true);
				}
			}
			foreach (Element e in project.GetElementList())
			{
				// Saved items are already listed, so the Contains test keeps them from appearing
				// twice.
				if (CanInclude(e) && !element.Items.Contains(e.ID))
				{
					items.Items.Add(new Entry(e), false);
				}
			}
		}

		private void Move(int delta)
		{
			// Example: with the selected row at 2, Move(-1) gives j = 1. No selection (-1), or a
			// move past either end, does nothing.
			int i = items.SelectedIndex;
			int j = i + delta;
			if (i < 0 || j < 0 || j >= items.Items.Count)
			{
				return;
			}
			object entry = items.Items[i];
			// Removing and reinserting the row loses its check mark, so the check is read first
			// and set again at j.
			bool isChecked = items.GetItemChecked(i);
			items.Items.RemoveAt(i);
			items.Items.Insert(j, entry);
			items.SetItemChecked(j, isChecked);
			// Reselecting the moved row lets repeated clicks keep moving it.
			items.SelectedIndex = j;
		}

		private void OnUp(object sender, EventArgs e)
		{
			Move(-1);
		}

		private void OnDown(object sender, EventArgs e)
		{
			Move(1);
		}

		private void OnOK(object sender, EventArgs e)
		{
			string newTitle = title.Text.Trim();
			if (newTitle.Length == 0)
			{
				MessageBox.Show(this, "The document needs a title.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (items.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, "Check at least one item for the document.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (newTitle != element.Label)
			{
				project.RenameElement(element, newTitle);
			}
			// CheckedItems follows list order, so the order on screen becomes the document's
			// order.
			element.Items.Clear();
			foreach (Entry entry in items.CheckedItems)
			{
				element.Items.Add(entry.Element.ID);
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
