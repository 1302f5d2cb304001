/*
 * Lists the given Element objects by their Label in a checked list, all checked at first. On
 * Export it writes each checked element's GetText result to a file in the chosen folder, creating
 * the folder if needed. File names are the labels with invalid file-name characters replaced by
 * underscores, made unique regardless of case by adding " (2)", " (3)" and so on. Any exception
 * stops the export and is shown in a message box, leaving the dialog open; files already written
 * stay.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// Writes the code of the checked items, each to its own "label.garretra" file in Directory.
	/// The dialog ends with OK only when the files were written.
	/// </summary>
	public class ExportAllCodeForm : System.Windows.Forms.Form
	{
		private CheckedListBox codeList;
		private TextBox directoryBox;

		public ExportAllCodeForm(ProjectCollection project, ArrayList codeElements)
		{
			Label listLabel = new Label();
			listLabel.Text = "Code to export:";
			listLabel.Dock = DockStyle.Top;

			codeList = new CheckedListBox();
			codeList.Dock = DockStyle.Fill;
			codeList.IntegralHeight = false;
			codeList.CheckOnClick = true;
			// Items are the Element objects themselves; DisplayMember shows their Label, and
			// OnExport reads the checked objects back.
			codeList.DisplayMember = "Label";
			foreach (Element element in codeElements)
			{
				codeList.Items.Add(element, true);
			}

			Label directoryLabel = new Label();
			directoryLabel.Text = "Folder:";
			directoryLabel.AutoSize = true;
			directoryBox = new TextBox();
			directoryBox.Width = 260;
			Button browse = new Button();
			browse.Text = "Browse...";
			browse.Click += new EventHandler(OnBrowse);
			Button ok = new Button();
			ok.Text = "Export";
			ok.Click += new EventHandler(OnExport);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;

			FlowLayoutPanel bottom = new FlowLayoutPanel();
			bottom.Dock = DockStyle.Bottom;
			bottom.Height = 64;
			bottom.Controls.Add(directoryLabel);
			bottom.Controls.Add(directoryBox);
			bottom.Controls.Add(browse);
			bottom.Controls.Add(ok);
			bottom.Controls.Add(cancel);

			Controls.Add(codeList);
			Controls.Add(listLabel);
			Controls.Add(bottom);
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "Export All Code" + (project != null ? " - " + project.Label : string.Empty);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 300);
		}

		/// <summary>
		/// Reads and writes the text box directly, so a caller can preset the folder before showing
		/// the dialog and read it back after OK; the value is not trimmed.
		/// </summary>
		public string Directory
		{
			get
			{
				return directoryBox.Text;
			}
			set
			{
				directoryBox.Text = value;
			}
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				// The folder browser opens at the folder currently typed.
				dlg.SelectedPath = Directory;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					Directory = dlg.SelectedPath;
				}
			}
		}

		private void OnExport(object sender, EventArgs e)
		{
			// An empty or whitespace-only folder is refused, and the dialog stays open.
			if (Directory == null || Directory.Trim().Length == 0)
			{
				MessageBox.Show(this, "Choose a folder to export to.", Text);
				return;
			}
			try
			{
				System.IO.Directory.CreateDirectory(Directory);
				// Keys are lower-cased file names already used in this export, so names that
				// differ only in case collide.
				Hashtable used = new Hashtable();
				foreach (Element element in codeList.CheckedItems)
				{
					string name = element.Label;
					foreach (char c in Path.GetInvalidFileNameChars())
					{
						name = name.Replace(c, '_');
					}
					string fileName = name;
					// For example, labels "Main", "main" and "Main" give Main, main (2) and Main
					// (3).
					for (int n = 2; used.ContainsKey(fileName.ToLower()); n++)
					{
						fileName = name + " (" + n + ")";
					}
					used[fileName.ToLower()] = null;
					string text = element.GetText();
					// A null text produces an empty file; WriteAllText replaces any file of the
					// same name.
					File.WriteAllText(Path.Combine(Directory, fileName + ".garretra"), text == null ? string.Empty : text);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Closes the modal dialog with OK only after every checked item was written.
			DialogResult = DialogResult.OK;
		}
	}
}
