/*
 * Rebuilds its child controls from its own data each time the list is refreshed. AddHeader and
 * AddLink only fill the headers collection and each header's Links. RefreshList disposes every
 * child control, then lays out, from top to bottom, a bold label for each header followed by an
 * icon and a LinkLabel for each link. Each LinkLabel carries its XPTaskLink in Tag, which the
 * click and mouse-enter handlers read back to raise the public events. Setting Mirrored and
 * calling ClearList both rebuild the list at once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A scrolling list of headers, each followed by links with an image. Clicking a link raises
	/// LinkClicked; moving onto one raises LinkHover. Added items show after RefreshList.
	/// </summary>
	public class XPTaskListCtl : UserControl
	{
		public delegate void XPTaskListEventHandler(object sender, XPTaskListEventArgs e);

		public event XPTaskListEventHandler LinkClicked;
		public event XPTaskListEventHandler LinkHover;

		/// <summary>
		/// Headers in display order; RefreshList walks it from front to back.
		/// </summary>
		private ArrayList headers = new ArrayList();
		private bool mirrored;

		public XPTaskListCtl()
		{
			AutoScroll = true;
			BackColor = SystemColors.Window;
		}

		public bool Mirrored
		{
			get
			{
				return mirrored;
			}
			set
			{
				mirrored = value;
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				RefreshList();
			}
		}

		public XPTaskHeader AddHeader(string text)
		{
			XPTaskHeader header = new XPTaskHeader(text);
			headers.Add(header);
			return header;
		}

		/// <summary>
		/// The link is added to the given header's Links; only headers in this control's headers
		/// list are drawn.
		/// </summary>
		public XPTaskLink AddLink(XPTaskHeader header, string text, Image image, object linkData)
		{
			XPTaskLink link = new XPTaskLink(header, text, image, linkData);
			header.Links.Add(link);
			return link;
		}

		public void ClearList()
		{
			headers.Clear();
			RefreshList();
		}

		public void RefreshList()
		{
			SuspendLayout();
			// Disposing a control removes it from Controls, so Controls[0] is taken each time and
			// the loop ends when none are left.
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			// Rows span the client width less 8, leaving 4 on each side, with a floor of 50 for a
			// very narrow control.
			int width = Math.Max(ClientSize.Width - 8, 50);
			// Each header takes 24 (20 high plus a 4 gap), each link 22, and each header's group 8
			// more. For example, one header with two links uses 24 + 22 + 22 + 8 = 76 pixels
			// starting at y 4.
			int y = 4;
			foreach (XPTaskHeader header in headers)
			{
				Label label = new Label();
				label.Text = header.Text;
				label.Font = new Font(Font, FontStyle.Bold);
				label.BackColor = SystemColors.ActiveCaption;
				label.ForeColor = SystemColors.ActiveCaptionText;
				label.TextAlign = mirrored ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
				label.SetBounds(4, y, width, 20);
				label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				Controls.Add(label);
				y += 24;
				foreach (XPTaskLink link in header.Links)
				{
					// The icon beside the caption: a LinkLabel's own image and padding draw over its text here.
					PictureBox icon = new PictureBox();
					icon.Image = link.Image;
					icon.SizeMode = PictureBoxSizeMode.CenterImage;
					// Mirrored puts the 20-pixel icon at width - 16 and anchors it right;
					// otherwise it sits at x 8, anchored left.
					icon.SetBounds(mirrored ? width - 16 : 8, y, 20, 20);
					icon.Anchor = AnchorStyles.Top | (mirrored ? AnchorStyles.Right : AnchorStyles.Left);
					Controls.Add(icon);
					LinkLabel linkLabel = new LinkLabel();
					linkLabel.Text = link.Text;
					linkLabel.TextAlign = mirrored ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
					linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
					// The link text starts at 28 to clear the icon, or at 8 when mirrored, where
					// the icon sits at the right.
					linkLabel.SetBounds(mirrored ? 8 : 28, y, width - 24, 20);
					linkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					// Tag ties the LinkLabel back to its XPTaskLink for the handlers below.
					linkLabel.Tag = link;
					linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
					linkLabel.MouseEnter += new EventHandler(OnLinkEnter);
					Controls.Add(linkLabel);
					y += 22;
				}
				y += 8;
			}
			ResumeLayout();
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (LinkClicked != null)
			{
				// Raised only when someone has subscribed; with no subscribers, a click does
				// nothing more.
				LinkClicked(this, new XPTaskListEventArgs((XPTaskLink)((Control)sender).Tag));
			}
		}

		private void OnLinkEnter(object sender, EventArgs e)
		{
			if (LinkHover != null)
			{
				LinkHover(this, new XPTaskListEventArgs((XPTaskLink)((Control)sender).Tag));
			}
		}
	}
}
