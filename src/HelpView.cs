/*
 * A user control showing a read-only, borderless rich text box that fills it inside a 10-pixel
 * margin, whose text is exposed as Message.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARRETRA.EG.SEGuide
{
	public class HelpView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RichTextBox msg;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpView()
		{
			InitializeComponent();
			Name = "HelpView";
			// The text is cleared here, so Message starts empty.
			msg.Text = string.Empty;
		}

		public string Message
		{
			get
			{
				return msg.Text;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null after a set.
				if(value == null)
				{
					msg.Text = string.Empty;
					return;
				}
				msg.Text = value;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not when called from
			// a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.msg = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// msg
			// 
			this.msg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.msg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.msg.Location = new System.Drawing.Point(10, 10);
			this.msg.Name = "msg";
			this.msg.ReadOnly = true;
			this.msg.Size = new System.Drawing.Size(180, 172);
			this.msg.TabIndex = 1;
			this.msg.Text = "";
			// 
			// HelpView
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.msg});
			this.DockPadding.All = 10;
			this.Name = "HelpView";
			this.Size = new System.Drawing.Size(200, 192);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
