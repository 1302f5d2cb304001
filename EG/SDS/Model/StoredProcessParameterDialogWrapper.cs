/*
 * A fixed-size modal form stacked top to bottom: the description when it is not empty, then one
 * label and text box per parameter showing its current Value, then Run and Cancel buttons. The
 * boxes list keeps the same order as entity.Parameters, so OnOk can copy each box back to the
 * parameter at the same index. Cancel leaves every Value as it was.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// Asks for the value of each prompt of a stored process before it runs; OK stores them as
	/// the parameters' values.
	/// </summary>
	public class StoredProcessParameterDialogWrapper : Form
	{
		private StoredProcess entity;
		private ArrayList boxes = new ArrayList();

		public StoredProcessParameterDialogWrapper(string label, StoredProcess entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			this.entity = entity;
			Text = label;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// y is the top of the next row: 35 is added for the description and 28 per prompt. For
			// example, a description and two prompts give y = 10 + 35 + 56 = 101, so the buttons
			// sit at 111 and the client height is 146.
			int y = 10;
			if (entity.Description.Length > 0)
			{
				Label description = new Label();
				description.Text = entity.Description;
				description.SetBounds(10, y, 360, 30);
				Controls.Add(description);
				y += 35;
			}
			foreach (StoredProcessParameter p in entity.Parameters)
			{
				Label caption = new Label();
				caption.Text = p.Label + ":";
				caption.SetBounds(10, y + 3, 140, 20);
				TextBox box = new TextBox();
				box.Text = p.Value;
				box.SetBounds(150, y, 220, 20);
				Controls.Add(caption);
				Controls.Add(box);
				boxes.Add(box);
				y += 28;
			}
			Button ok = new Button();
			ok.Text = "Run";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(210, y + 10, 75, 25);
			ok.Click += new EventHandler(OnOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(295, y + 10, 75, 25);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(380, y + 45);
		}

		/// <summary>
		/// Runs on Run before the form closes with OK, so the caller sees the new values once
		/// ShowDialog returns.
		/// </summary>
		private void OnOk(object sender, EventArgs e)
		{
			for (int i = 0; i < boxes.Count; i++)
			{
				((StoredProcessParameter)entity.Parameters[i]).Value = ((TextBox)boxes[i]).Text;
			}
		}
	}
}
