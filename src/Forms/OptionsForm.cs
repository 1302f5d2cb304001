/*
 * Builds a two-column TableLayoutPanel of controls, each filled from the EGOptions object passed
 * in. Check boxes span both columns, while text boxes and combo boxes each get a label in the left
 * column. OnOK copies the controls back into that same object and then sets DialogResult to OK;
 * Cancel leaves the object untouched. The first seven options are written only when their value
 * differs, while the three viewer kinds and three viewer paths are always written.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.Utilities;
using Syncfusion.Windows.Forms.Tools;

namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// Tools > Options. The options are changed only when the dialog ends with OK, and those that
	/// raise an option event only when the user changed them, so each change raises it once.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
		private EGOptions options;
		private CheckBox tabbedDocuments;
		private CheckBox showTutorialDialog;
		private CheckBox projectNameInSaveAs;
		private CheckBox autoTempDataSave;
		private TextBox defaultServer;
		private ComboBox importDataPrompt;
		private ComboBox replaceResults;
		private ComboBox htmlViewer;
		private ComboBox rtfViewer;
		private ComboBox pdfViewer;
		private TextBox htmlViewerPath;
		private TextBox rtfViewerPath;
		private TextBox pdfViewerPath;
		private TableLayoutPanel table;

		public OptionsForm(EGOptions options, DockingManager dockingManager)
		{
			// A null options object throws before any control is built.
			if (options == null)
			{
				throw new ArgumentNullException("options");
			}
			this.options = options;

			table = new TableLayoutPanel();
			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			table.Padding = new Padding(8);
			// The table fills its cells row by row, so the order of these calls is the order on
			// screen.
			tabbedDocuments = AddCheckBox("Show documents on tabs", options.TabbedDocuments);
			showTutorialDialog = AddCheckBox("Show the welcome window at start-up", options.ShowTutorialDialog);
			projectNameInSaveAs = AddCheckBox("Put the project name in saved file names", options.ProjectNameInSaveAs);
			autoTempDataSave = AddCheckBox("Save temporary data without asking", options.AutoTempDataSave);
			defaultServer = AddTextBox("Default server:", options.DefaultServer);
			importDataPrompt = AddComboBox("When a data file is added:", options.ImportDataPrompt);
			replaceResults = AddComboBox("When a task is run again:", options.ReplaceResults);
			htmlViewer = AddComboBox("HTML results open in:", options.HtmlViewer);
			htmlViewerPath = AddTextBox("Preferred HTML viewer:", options.HtmlPreferredViewerPath);
			rtfViewer = AddComboBox("RTF results open in:", options.RtfViewer);
			rtfViewerPath = AddTextBox("Preferred RTF viewer:", options.RtfPreferredViewerPath);
			pdfViewer = AddComboBox("PDF results open in:", options.PdfViewer);
			pdfViewerPath = AddTextBox("Preferred PDF viewer:", options.PdfPreferredViewerPath);

			Button ok = new Button();
			ok.Text = "OK";
			ok.Click += new EventHandler(OnOK);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.Controls.Add(cancel);
			// With RightToLeft flow, Cancel, added first, sits rightmost and OK sits to its left.
			buttons.Controls.Add(ok);

			Controls.Add(table);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "Options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(460, 460);
		}

		/// <summary>
		/// Maps to the form's RightToLeft, which child controls inherit unless they set their own.
		/// </summary>
		public bool Mirrored
		{
			get
			{
				return RightToLeft == RightToLeft.Yes;
			}
			set
			{
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
			}
		}

		/// <summary>
		/// A span of 2 gives each check box a whole row, keeping the label and control pairs from
		/// AddRow aligned in their columns.
		/// </summary>
		private CheckBox AddCheckBox(string text, bool value)
		{
			CheckBox box = new CheckBox();
			box.Text = text;
			box.Checked = value;
			box.AutoSize = true;
			table.Controls.Add(box);
			table.SetColumnSpan(box, 2);
			return box;
		}

		/// <summary>
		/// Adds the label, then the control, which the two-column table places in the left and
		/// right cells of one row.
		/// </summary>
		private void AddRow(string text, Control control)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			// Anchored left only, so the label sits vertically centered in its cell beside the
			// taller control.
			label.Anchor = AnchorStyles.Left;
			table.Controls.Add(label);
			table.Controls.Add(control);
		}

		private TextBox AddTextBox(string text, string value)
		{
			TextBox box = new TextBox();
			box.Text = value;
			box.Width = 200;
			AddRow(text, box);
			return box;
		}

		/// <summary>
		/// The choices come from the enum type of the current value, so one helper serves
		/// ImportDataPromptType, ReplaceMode and ViewerType; a null value would throw at GetType.
		/// </summary>
		private ComboBox AddComboBox(string text, Enum value)
		{
			ComboBox combo = new ComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Width = 200;
			foreach (object v in Enum.GetValues(value.GetType()))
			{
				// An enum with two names for one value lists it once.
				if (!combo.Items.Contains(v))
				{
					combo.Items.Add(v);
				}
			}
			// SelectedItem matches by Equals on the boxed enum, so the current option comes up
			// selected.
			combo.SelectedItem = value;
			AddRow(text, combo);
			return combo;
		}

		private void OnOK(object sender, EventArgs e)
		{
			// Each of these checks reads the option before writing it, so an unchanged control
			// causes no write.
			if (options.TabbedDocuments != tabbedDocuments.Checked)
			{
				options.TabbedDocuments = tabbedDocuments.Checked;
			}
			if (options.ShowTutorialDialog != showTutorialDialog.Checked)
			{
				options.ShowTutorialDialog = showTutorialDialog.Checked;
			}
			if (options.ProjectNameInSaveAs != projectNameInSaveAs.Checked)
			{
				options.ProjectNameInSaveAs = projectNameInSaveAs.Checked;
			}
			if (options.AutoTempDataSave != autoTempDataSave.Checked)
			{
				options.AutoTempDataSave = autoTempDataSave.Checked;
			}
			// Compared and stored trimmed; for example, "  srv " typed over a stored "srv" counts
			// as unchanged.
			if (options.DefaultServer != defaultServer.Text.Trim())
			{
				options.DefaultServer = defaultServer.Text.Trim();
			}
			// A combo box with no selection is skipped, keeping the old option.
			if (importDataPrompt.SelectedItem != null && options.ImportDataPrompt != (ImportDataPromptType)importDataPrompt.SelectedItem)
			{
				options.ImportDataPrompt = (ImportDataPromptType)importDataPrompt.SelectedItem;
			}
			if (replaceResults.SelectedItem != null && options.ReplaceResults != (ReplaceMode)replaceResults.SelectedItem)
			{
				options.ReplaceResults = (ReplaceMode)replaceResults.SelectedItem;
			}
			// The three viewer kinds and three viewer paths are assigned even when they equal the
			// stored values.
			options.HtmlViewer = (ViewerType)htmlViewer.SelectedItem;
			options.RtfViewer = (ViewerType)rtfViewer.SelectedItem;
			options.PdfViewer = (ViewerType)pdfViewer.SelectedItem;
			options.HtmlPreferredViewerPath = htmlViewerPath.Text.Trim();
			options.RtfPreferredViewerPath = rtfViewerPath.Text.Trim();
			options.PdfPreferredViewerPath = pdfViewerPath.Text.Trim();
			// The OK button has no DialogResult of its own, so the dialog closes here, after all
			// writes.
			DialogResult = DialogResult.OK;
		}
	}
}
