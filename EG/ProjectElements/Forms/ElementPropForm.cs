/*
 * Base properties dialog of a project element. The header shows its icon and a name box, which is
 * editable only where CanRename allows. Below it a two-column list of name and value rows is
 * filled by the virtual AddProperties, which derived forms extend. OK renames through the project
 * when the name changed and keeps the dialog open if the rename throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	// The properties dialog of a project item: its name can be changed, the rest is listed.
	public class ElementPropForm : Form
	{
		private Element element;
		private EGOptions options;
		private TextBox nameBox;
		private ListView properties;

		public ElementPropForm(Element element, EGOptions options)
		{
			this.element = element;
			this.options = options;
			this.Text = "Properties - " + element.Label;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(440, 400);

			PictureBox icon = new PictureBox();
			icon.SetBounds(12, 12, 32, 32);
			// GetIcon may give null, which leaves the picture box empty.
			Icon elementIcon = element.GetIcon(new Size(32, 32));
			if (elementIcon != null)
			{
				icon.Image = elementIcon.ToBitmap();
			}

			Label nameLabel = new Label();
			nameLabel.Text = "Name:";
			nameLabel.SetBounds(56, 18, 50, 18);
			nameBox = new TextBox();
			nameBox.Text = element.Label;
			// CanRename is virtual and is read here, while the base constructor is still running.
			nameBox.ReadOnly = !CanRename;
			nameBox.SetBounds(110, 15, 318, 20);

			properties = new ListView();
			properties.View = View.Details;
			properties.FullRowSelect = true;
			properties.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			properties.Columns.Add("Property", 140, HorizontalAlignment.Left);
			properties.Columns.Add("Value", 270, HorizontalAlignment.Left);
			properties.SetBounds(12, 56, 416, 300);

			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(272, 366, 75, 23);
			ok.Click += new EventHandler(OnOK);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(353, 366, 75, 23);

			this.Controls.AddRange(new Control[] { icon, nameLabel, nameBox, properties, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;

			// AddProperties is virtual and called from the base constructor, so an override runs
			// before its own class's constructor body and cannot rely on fields that body sets.
			properties.BeginUpdate();
			AddProperties();
			properties.EndUpdate();
		}

		public Element Element
		{
			get { return element; }
		}

		public EGOptions Options
		{
			get { return options; }
		}

		public bool Mirrored
		{
			// Reports only the layout flag, while the setter sets both RightToLeft and
			// RightToLeftLayout together.
			get { return this.RightToLeftLayout; }
			set
			{
				this.RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				this.RightToLeftLayout = value;
			}
		}

		protected virtual bool CanRename
		{
			// Needs a project to rename through, and the project itself is excluded.
			get { return element.ProjectCollection != null && !(element is ProjectCollection); }
		}

		protected void AddProperty(string name, object value)
		{
			ListViewItem item = new ListViewItem(name);
			// null becomes an empty cell; any other value uses ToString, so an enum shows its
			// member name.
			item.SubItems.Add(value == null ? string.Empty : value.ToString());
			properties.Items.Add(item);
		}

		// Derived forms add what is particular to their kind of item after these.
		protected virtual void AddProperties()
		{
			AddProperty("Type", element.Type);
			// Parent holds an ID; when it does not resolve, the raw ID is shown instead of a
			// label.
			if (element.Parent != null && element.ProjectCollection != null)
			{
				Element parent = element.ProjectCollection.GetElement(element.Parent);
				AddProperty("Belongs to", parent == null ? element.Parent : parent.Label);
			}
			if (element.Container != null && element.ProjectCollection != null)
			{
				Element container = element.ProjectCollection.GetElement(element.Container);
				if (container != null)
				{
					AddProperty("Process flow", container.Label);
				}
			}
			IFileElement file = element as IFileElement;
			if (file != null)
			{
				// LocalFilePath may throw FileNotFoundException; its message is then shown as the
				// File value.
				try
				{
					AddProperty("File", file.LocalFilePath);
				}
				catch (System.IO.FileNotFoundException e)
				{
					AddProperty("File", e.Message);
				}
			}
			if (element.HasError)
			{
				AddProperty("Error", element.ErrorException == null ? "yes" : element.ErrorException.Message);
			}
		}

		protected void AddSubmitableProperties(SubmitableElement task)
		{
			AddProperty("Server", task.Server);
			AddProperty("Task type", task.TypeOfTask);
			// One row per input: elements show their ParentedLabel, and anything else shows
			// through ToString.
			foreach (object input in task.InputData)
			{
				Element e = input as Element;
				AddProperty("Input data", e == null ? input : e.ParentedLabel);
			}
			// GetResults is called each time the dialog is built, and only its count is shown.
			AddProperty("Results", task.GetResults().Count);
			AddProperty("Running", task.IsRunning ? "yes" : "no");
		}

		private void OnOK(object sender, EventArgs e)
		{
			string name = nameBox.Text.Trim();
			// The trimmed text is compared with the label, so changing only spaces at the ends
			// renames nothing.
			if (CanRename && name != element.Label)
			{
				try
				{
					element.ProjectCollection.RenameElement(element, name);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// A failed rename keeps the dialog open with the user's text.
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
