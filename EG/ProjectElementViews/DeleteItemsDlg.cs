/*
 * Shows a fixed-size dialog listing the given elements, each with its 16 by 16 icon and parented
 * label. It returns OK or Cancel through its two buttons, which Enter and Escape also press. The
 * caller sets Elements before showing it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElementViews
{
	// Lists the items about to be deleted; OK confirms, Cancel keeps them.
	public class DeleteItemsDlg : Form
	{
		private ListView list;
		private ImageList images;
		private SortedList elements;

		public DeleteItemsDlg()
		{
			this.Text = "Delete Items";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(400, 300);

			Label label = new Label();
			label.Text = "These items will be deleted from the project:";
			label.SetBounds(12, 10, 376, 18);

			images = new ImageList();
			images.ImageSize = new Size(16, 16);
			list = new ListView();
			list.View = View.Details;
			list.HeaderStyle = ColumnHeaderStyle.None;
			list.Columns.Add(string.Empty, 350, HorizontalAlignment.Left);
			list.SmallImageList = images;
			list.SetBounds(12, 32, 376, 226);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(232, 266, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(313, 266, 75, 23);

			this.Controls.AddRange(new Control[] { label, list, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		// The values are the Elements to delete.
		public SortedList Elements
		{
			get { return elements; }
			set
			{
				elements = value;
				list.Items.Clear();
				images.Images.Clear();
				// Null leaves the list empty.
				if (value == null)
				{
					return;
				}
				// Items appear in the SortedList's key order; values that are not Elements are
				// skipped.
				foreach (object o in value.Values)
				{
					Element e = o as Element;
					if (e == null)
					{
						continue;
					}
					Icon icon = e.GetIcon(new Size(16, 16));
					int imageIndex = -1;
					if (icon != null)
					{
						images.Images.Add(icon);
						imageIndex = images.Images.Count - 1;
					}
					list.Items.Add(e.ParentedLabel, imageIndex);
				}
			}
		}
	}
}
