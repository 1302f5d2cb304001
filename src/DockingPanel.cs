/*
 * A panel with a fill-docked message label that is visible only while Message is non-empty, and
 * that passes focus on to its first visible child.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.SEGuide
{
	public class DockingPanel : System.Windows.Forms.Panel
	{
		private string msg = string.Empty;
		private Label msgLabel = null;
		
		public DockingPanel()
		{
			msgLabel = new Label();
			msgLabel.BackColor = SystemColors.Window;
			msgLabel.Dock = DockStyle.Fill;
			msgLabel.Visible = false;
			Controls.Add(msgLabel);
			
		}

		public string Message
		{
			get
			{
				return msg;
			}
			set
			{
				// set the property value and display the control.
				msg = value;
				// Only the empty string hides the label; the text is assigned either way.
				if (msg == string.Empty)
					msgLabel.Visible = false;
				else
					msgLabel.Visible = true;
				msgLabel.Text = msg;
			}
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			// The label is added first in the constructor, so while a message shows it takes the
			// focus; otherwise the next visible control does.
			foreach(Control c in Controls) 
			{
				if(c.Visible)
				{
					c.Focus();
					break;
				}
			}
		}
	}
}
