/*
 * Builds the one-page stored process dialog in code: labelled rows, a prompts box, a line naming
 * the inputs and outputs, a code editor, and buttons along the bottom. Each button's Tag holds a
 * result. A shared click handler either appends code from the callback or checks the name and
 * folder and closes with OK. The caller reads Result and the trimmed properties after ShowDialog
 * returns.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// The stored process wizard as one page: name, folder, description, prompts (one
	/// "NAME=default" per line) and code.
	/// </summary>
	public class StoredProcessWizard : Form
	{
		private TextBox nameBox = new TextBox();
		private ComboBox folderBox = new ComboBox();
		private TextBox descriptionBox = new TextBox();
		private TextBox promptsBox = new TextBox();
		private TextBox codeBox = new TextBox();
		private NewItemsAdder adder;
		/// <summary>
		/// Read by the manager only after OK, by which time Save or Save and Run has set it.
		/// </summary>
		private EStoredProcessManagerResult result = EStoredProcessManagerResult.Cancel;

		public StoredProcessWizard(string name, string folder, string[] folders, string description, string prompts, string code, ArrayList inputs, ArrayList outputs, NewItemsAdder adder)
		{
			this.adder = adder;
			Text = "Stored Process";
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 520);
			// Running top edge. Example: the three rows sit at 10, 38 and 66, leaving y at 94. The
			// prompts then take y to 182 and the data line to 204, so the code box starts at 224
			// and is 256 high, ending at 480, above the buttons at 490.
			int y = 10;
			Row("Name:", nameBox, ref y);
			nameBox.Text = name;
			Row("Folder:", folderBox, ref y);
			folderBox.Items.AddRange(folders);
			folderBox.Text = folder;
			Row("Description:", descriptionBox, ref y);
			descriptionBox.Text = description;
			Label promptsLabel = new Label();
			promptsLabel.Text = "Prompts (one NAME=default value per line; the code reads them as &NAME):";
			promptsLabel.SetBounds(10, y, 540, 18);
			promptsBox.Multiline = true;
			promptsBox.ScrollBars = ScrollBars.Vertical;
			promptsBox.SetBounds(10, y + 20, 540, 60);
			promptsBox.Text = prompts;
			y += 88;
			Label dataLabel = new Label();
			dataLabel.Text = "Input data: " + Names(inputs) + "    Output data: " + Names(outputs);
			dataLabel.SetBounds(10, y, 540, 18);
			y += 22;
			Label codeLabel = new Label();
			codeLabel.Text = "Code:";
			codeLabel.SetBounds(10, y, 200, 18);
			codeBox.Multiline = true;
			codeBox.ScrollBars = ScrollBars.Both;
			codeBox.WordWrap = false;
			codeBox.AcceptsReturn = true;
			codeBox.AcceptsTab = true;
			codeBox.Font = new Font(FontFamily.GenericMonospace, 9);
			codeBox.SetBounds(10, y + 20, 540, 480 - y - 20);
			codeBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			codeBox.Text = code;
			Controls.AddRange(new Control[] { promptsLabel, promptsBox, dataLabel, codeLabel, codeBox });

			// Tagged Cancel, but OnButton matches this button by its caption before reading the
			// tag, so that text must stay the same in both places.
			Button addCode = AddButton("Add code...", 10, EStoredProcessManagerResult.Cancel);
			addCode.Enabled = adder != null;
			addCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			AddButton("Save", 300, EStoredProcessManagerResult.Success);
			AddButton("Save and Run", 385, EStoredProcessManagerResult.Publish);
			Button cancel = AddButton("Cancel", 470, EStoredProcessManagerResult.Cancel);
			// Closes with DialogResult.Cancel, and Esc does too; its click only sets result to
			// Cancel.
			cancel.DialogResult = DialogResult.Cancel;
			CancelButton = cancel;
		}

		private static string Names(ArrayList list)
		{
			if (list == null || list.Count == 0)
			{
				return "(none)";
			}
			ArrayList names = new ArrayList();
			foreach (object o in list)
			{
				// Null items appear as empty entries.
				names.Add(o == null ? string.Empty : o.ToString());
			}
			return string.Join(", ", (string[])names.ToArray(typeof(string)));
		}

		private void Row(string caption, Control box, ref int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(10, y + 3, 90, 20);
			box.SetBounds(100, y, 450, 20);
			box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(label);
			Controls.Add(box);
			y += 28;
		}

		private Button AddButton(string text, int x, EStoredProcessManagerResult buttonResult)
		{
			Button b = new Button();
			b.Text = text;
			b.Tag = buttonResult;
			b.SetBounds(x, 490, 80, 25);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			b.Click += new EventHandler(OnButton);
			Controls.Add(b);
			return b;
		}

		private void OnButton(object sender, EventArgs e)
		{
			Button b = (Button)sender;
			if (b.Text == "Add code...")
			{
				string more = adder(this);
				if (more != null && more.Length > 0)
				{
					// A newline is added only when the box already holds text.
					codeBox.AppendText((codeBox.TextLength > 0 ? Environment.NewLine : string.Empty) + more);
				}
				return;
			}
			// Set even when the checks below fail; the dialog then stays open, and the next click
			// overwrites it.
			result = (EStoredProcessManagerResult)b.Tag;
			if (result != EStoredProcessManagerResult.Cancel)
			{
				// The name becomes the file name in the manager, so it must be non-empty, valid in
				// a file name, and free of separators and ':'.
				if (SpName.Length == 0 || SpName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || SpName.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0)
				{
					MessageBox.Show(this, "Enter a name that can be a file name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Rejecting ".." and ':' keeps the combined path under the stored process root;
				// '/' is allowed for subfolders.
				if (Folder.IndexOf("..") >= 0 || Folder.IndexOf(':') >= 0)
				{
					MessageBox.Show(this, "Enter a folder inside the stored process folders.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				DialogResult = DialogResult.OK;
			}
		}

		public EStoredProcessManagerResult Result
		{
			get { return result; }
		}

		public string SpName
		{
			get { return nameBox.Text.Trim(); }
		}

		public string Folder
		{
			// Example: "/Sales/" becomes "Sales", so the manager's Path.Combine never sees a
			// rooted folder.
			get { return folderBox.Text.Trim().Trim('/', '\\'); }
		}

		public string Description
		{
			get { return descriptionBox.Text; }
		}

		public string Prompts
		{
			get { return promptsBox.Text; }
		}

		public string Code
		{
			get { return codeBox.Text; }
		}
	}
}
