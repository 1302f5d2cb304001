/*
 * A fixed-size dialog lists the project's available input data in two columns, the label with its
 * parent's and the process flow's name, skipping anything ExcludeElements names. The list is
 * filled in OnLoad, so ExcludeElements must be set before the dialog is shown. Each row's Tag
 * holds the element ID. OK, Enter or a double-click copies the selected IDs into SelectedData and
 * closes with OK; with nothing selected the dialog stays open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElements.Forms
{
	// Picks input data already in the project. SelectedData holds the IDs of the chosen items.
	public class AddProjectDataDlg : Form
	{
		private ProjectCollection project;
		private ListView list;
		private ImageList images;
		private ArrayList excludeElements;
		private ArrayList selectedData = new ArrayList();

		public AddProjectDataDlg(ProjectCollection project, bool multiSelect)
		{
			this.project = project;
			this.Text = "Add Data from the Project";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 320);

			images = new ImageList();
			images.ImageSize = new Size(16, 16);
			list = new ListView();
			list.View = View.Details;
			list.FullRowSelect = true;
			list.MultiSelect = multiSelect;
			list.HideSelection = false;
			list.Columns.Add("Data", 220, HorizontalAlignment.Left);
			list.Columns.Add("Process flow", 170, HorizontalAlignment.Left);
			list.SmallImageList = images;
			list.SetBounds(12, 12, 396, 266);
			list.DoubleClick += new EventHandler(OnOK);

			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(252, 288, 75, 23);
			ok.Click += new EventHandler(OnOK);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			// Cancel closes through its DialogResult alone and leaves SelectedData as the last OK
			// left it.
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(333, 288, 75, 23);

			this.Controls.AddRange(new Control[] { list, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		// Elements (or their IDs) not to offer, e.g. a query's own output.
		public ArrayList ExcludeElements
		{
			get { return excludeElements; }
			set { excludeElements = value; }
		}

		public ArrayList SelectedData
		{
			get { return selectedData; }
		}

		private bool IsExcluded(Element e)
		{
			if (excludeElements == null)
			{
				return false;
			}
			foreach (object o in excludeElements)
			{
				// An entry matches either the element object itself or its ID string.
				if (o == e || (o is string && (string)o == e.ID))
				{
					return true;
				}
				// An OutputData entry excludes the data set it points to, so a task's output can
				// be left out through its OutputData item.
				if (o is OutputData && ((OutputData)o).DataSet == e)
				{
					return true;
				}
			}
			return false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			list.Items.Clear();
			foreach (Element data in project.GetAvailableInputData())
			{
				if (IsExcluded(data))
				{
					continue;
				}
				// Icons are appended as rows are added, so a row's image is the last index in the
				// list; an element without an icon gets -1, meaning no image.
				Icon icon = data.GetIcon(new Size(16, 16));
				if (icon != null)
				{
					images.Images.Add(icon);
				}
				ListViewItem item = new ListViewItem(data.ParentedLabel, icon == null ? -1 : images.Images.Count - 1);
				// The second column shows the container's label, or nothing when the container is
				// unset or not found in the project.
				Element container = data.Container == null ? null : project.GetElement(data.Container);
				item.SubItems.Add(container == null ? string.Empty : container.Label);
				item.Tag = data.ID;
				list.Items.Add(item);
			}
		}

		private void OnOK(object sender, EventArgs e)
		{
			// Rebuilt on every OK, so an earlier attempt leaves nothing behind.
			selectedData.Clear();
			foreach (ListViewItem item in list.SelectedItems)
			{
				selectedData.Add(item.Tag);
			}
			if (selectedData.Count == 0)
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
