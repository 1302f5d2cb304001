/*
 * A dialog that edits a Publisher's package title, description, item list and channel. The fields
 * are filled from the publisher when the dialog is built and written back only in OnOk, after a
 * channel has been chosen; Cancel leaves the publisher as it was. New items come from the caller
 * through GetNewItemsCallback, which must be set before Add does anything. When the publisher is
 * not submittable, OK publishes at once, and a failure keeps the dialog open with the error shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls.PubSub
{
	/// <summary>
	/// Sets up a Publisher: title, description, the items of the package and the channel (from the
	/// metadata server). The publisher is changed only on OK; a publisher that is not submitted as a
	/// job publishes then.
	/// </summary>
	public class PublishWizard : Form
	{
		/// <summary>
		/// Returns the elements to add, or null for none; elements already in the list are skipped.
		/// </summary>
		public delegate Element[] NewItemsAdder(IWin32Window owner, Publisher publisher);

		private Publisher publisher;
		private NewItemsAdder getNewItemsCallback;
		private TextBox titleBox;
		private TextBox descriptionBox;
		private ListBox itemList;
		private Button addButton;
		private Button removeButton;
		private ComboBox channelBox;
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
			channelBox = new ComboBox();
			channelBox.DropDownStyle = ComboBoxStyle.DropDownList;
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
			AddLabel("&Channel:", 295);
			channelBox.SetBounds(110, 295, 250, 20);
			okButton.SetBounds(280, 360, 80, 25);
			cancelButton.SetBounds(370, 360, 80, 25);
			Controls.AddRange(new Control[] { titleBox, descriptionBox, itemList, addButton, removeButton, channelBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;

			titleBox.Text = publisher.PackageToPublish.Title.ToString();
			descriptionBox.Text = publisher.PackageToPublish.Description;
			foreach (Element e in publisher.PackageToPublish.Items)
			{
				itemList.Items.Add(e);
			}
			try
			{
				// A metadata failure leaves the channel list empty instead of failing the dialog,
				// and OK then refuses to close.
				channelBox.Items.AddRange(GARRETRA.EG.SDS.Model.Broker.Metadata().Channels);
			}
			catch (GARRETRA.EG.SDS.Metadata.MetadataException)
			{
			}
			// Keeps the stored channel when it is still offered, and otherwise picks the first
			// entry. Math.Min(0, Count - 1) gives 0 for a non-empty list and -1, meaning no
			// selection, for an empty one.
			channelBox.SelectedIndex = publisher.Channel != null && channelBox.Items.Contains(publisher.Channel)
				? channelBox.Items.IndexOf(publisher.Channel) : Math.Min(0, channelBox.Items.Count - 1);

			if (readOnly)
			{
				// Labels stay enabled so they remain readable, and OK and Cancel stay usable; OK
				// still writes the unchanged values back.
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

		private void OnOk(object sender, EventArgs e)
		{
			// Checked before anything is written, so a refused OK leaves the publisher untouched.
			if (channelBox.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Choose the channel to publish to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				channelBox.Focus();
				return;
			}
			publisher.PackageToPublish.Title = titleBox.Text;
			publisher.PackageToPublish.Description = descriptionBox.Text;
			// The package items are replaced by the list's contents, in list order.
			publisher.PackageToPublish.Items.Clear();
			foreach (Element el in itemList.Items)
			{
				publisher.PackageToPublish.Items.Add(el);
			}
			publisher.Channel = (string)channelBox.SelectedItem;
			if (!publisher.IsSubmittable)
			{
				try
				{
					publisher.Publish();
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The settings above are already stored in the publisher, but DialogResult
					// stays unset, so the dialog remains open.
					return;
				}
			}
			// Setting DialogResult closes the modal dialog.
			DialogResult = DialogResult.OK;
		}
	}
}
