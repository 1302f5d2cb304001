using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElementViews
{
	// An Office document (Word, Excel, PowerPoint) can't be hosted in a plain window: the view
	// shows what the file is and opens it in the program registered for it. RTF is shown inline.
	public class OfficeDocView : ElementView
	{
		private string path;

		public OfficeDocView(Element element) : base(element)
		{
			string message = null;
			try
			{
				path = ViewFiles.GetLocalFile(element);
			}
			catch (ViewException e)
			{
				message = e.Message;
			}

			if (message == null && Path.GetExtension(path).ToLowerInvariant() == ".rtf")
			{
				RichTextBox rtf = new RichTextBox();
				rtf.Dock = DockStyle.Fill;
				rtf.ReadOnly = true;
				rtf.BackColor = SystemColors.Window;
				rtf.LoadFile(path, RichTextBoxStreamType.RichText);
				this.Controls.Add(rtf);
				return;
			}

			Label label = new Label();
			label.SetBounds(12, 12, 600, 60);
			this.Controls.Add(label);
			if (message != null)
			{
				label.Text = message;
				return;
			}
			FileInfo info = new FileInfo(path);
			label.Text = path + Environment.NewLine + info.Length.ToString("N0") + " bytes, changed "
				+ info.LastWriteTime.ToString() + Environment.NewLine
				+ "This document is shown by the program registered for its type.";
			Button open = new Button();
			open.Text = "Open";
			open.SetBounds(12, 80, 90, 24);
			open.Click += new EventHandler(OnOpen);
			this.Controls.Add(open);
		}

		private void OnOpen(object sender, EventArgs e)
		{
			try
			{
				GARRETRA.EG.Utilities.UtilityFunctions.OpenWithSystemViewer(path);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}
	}
}
