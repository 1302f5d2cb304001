using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls.PubSub
{
	/// <summary>
	/// Sets up a Publisher: title, description, the items of the package and the destination
	/// folder. The publisher is changed only on OK.
	/// </summary>
	public class PublishWizard : Form
	{
		public delegate Element[] NewItemsAdder(IWin32Window owner, Publisher publisher);

		private Publisher publisher;
		private NewItemsAdder getNewItemsCallback;
		private TextBox titleBox;
		private TextBox descriptionBox;
		private ListBox itemList;
		private Button addButton;
		private Button removeButton;
		private TextBox destinationBox;
		private Button browseButton;
		private Button okButton;

		// readOnly shows the settings without letting them change.
		public PublishWizard(ref Publisher publisher, bool readOnly)
		{
			if (publisher == null)
			{
				throw new ArgumentNullException("publisher");
			}
			this.publisher = publisher;

			Text = "Publish";
			ClientSize = new Size(460, 400);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			titleBox = new TextBox();
			descriptionBox = new TextBox();
			descriptionBox.Multiline = true;
			itemList = new ListBox();
			itemList.DisplayMember = "Label";
			addButton = new Button();
			addButton.Text = "&Add...";
			addButton.Click += new EventHandler(OnAdd);
			removeButton = new Button();
			removeButton.Text = "&Remove";
			removeButton.Click += new EventHandler(OnRemove);
			destinationBox = new TextBox();
			browseButton = new Button();
			browseButton.Text = "&Browse...";
			browseButton.Click += new EventHandler(OnBrowse);
			okButton = new Button();
			okButton.Text = "OK";
			okButton.Click += new EventHandler(OnOk);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;

			AddLabel("&Title:", 10);
			titleBox.SetBounds(110, 10, 340, 20);
			AddLabel("&Description:", 40);
			descriptionBox.SetBounds(110, 40, 340, 50);
			AddLabel("&Items:", 100);
			itemList.SetBounds(110, 100, 250, 180);
			addButton.SetBounds(370, 100, 80, 25);
			removeButton.SetBounds(370, 130, 80, 25);
			AddLabel("&Publish to:", 295);
			destinationBox.SetBounds(110, 295, 250, 20);
			browseButton.SetBounds(370, 293, 80, 25);
			okButton.SetBounds(280, 360, 80, 25);
			cancelButton.SetBounds(370, 360, 80, 25);
			Controls.AddRange(new Control[] { titleBox, descriptionBox, itemList, addButton, removeButton, destinationBox, browseButton, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;

			titleBox.Text = publisher.PackageToPublish.Title.ToString();
			descriptionBox.Text = publisher.PackageToPublish.Description;
			foreach (Element e in publisher.PackageToPublish.Items)
			{
				itemList.Items.Add(e);
			}
			destinationBox.Text = publisher.Destination == null ? "" : publisher.Destination;

			if (readOnly)
			{
				foreach (Control c in Controls)
				{
					if (c != okButton && c != cancelButton && !(c is Label))
					{
						c.Enabled = false;
					}
				}
			}
		}

		public NewItemsAdder GetNewItemsCallback
		{
			get { return getNewItemsCallback; }
			set { getNewItemsCallback = value; }
		}

		public Publisher Publisher
		{
			get { return publisher; }
		}

		private void AddLabel(string text, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 2, 95, 18);
			Controls.Add(label);
		}

		private void OnAdd(object sender, EventArgs e)
		{
			if (getNewItemsCallback == null)
			{
				return;
			}
			Element[] added = getNewItemsCallback(this, publisher);
			if (added == null)
			{
				return;
			}
			foreach (Element el in added)
			{
				if (!itemList.Items.Contains(el))
				{
					itemList.Items.Add(el);
				}
			}
		}

		private void OnRemove(object sender, EventArgs e)
		{
			if (itemList.SelectedIndex >= 0)
			{
				itemList.Items.RemoveAt(itemList.SelectedIndex);
			}
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.SelectedPath = destinationBox.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					destinationBox.Text = dlg.SelectedPath;
				}
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			string destination = destinationBox.Text.Trim();
			if (destination.Length == 0 || !Path.IsPathRooted(destination))
			{
				MessageBox.Show(this, "Choose the folder to publish to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				destinationBox.Focus();
				return;
			}
			publisher.PackageToPublish.Title = titleBox.Text;
			publisher.PackageToPublish.Description = descriptionBox.Text;
			publisher.PackageToPublish.Items.Clear();
			foreach (Element el in itemList.Items)
			{
				publisher.PackageToPublish.Items.Add(el);
			}
			publisher.Destination = destination;
			DialogResult = DialogResult.OK;
		}
	}
}
