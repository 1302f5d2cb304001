/*
 * An immutable record of one link: the header it sits under, its caption, the image shown beside
 * it and an arbitrary object that handlers get back through the list's events.
 */
using System.Drawing;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A link of XPTaskListCtl: text, image and the caller's data.
	/// </summary>
	public class XPTaskLink
	{
		/// <summary>
		/// Set by XPTaskListCtl.AddLink to the header whose Links list receives this link.
		/// </summary>
		private XPTaskHeader header;
		private string text;
		private Image image;
		/// <summary>
		/// The list control never reads this; it reaches handlers unchanged through
		/// XPTaskListEventArgs.Link.
		/// </summary>
		private object linkData;

		public XPTaskLink(XPTaskHeader header, string text, Image image, object linkData)
		{
			this.header = header;
			this.text = text;
			this.image = image;
			this.linkData = linkData;
		}

		public XPTaskHeader Header
		{
			get
			{
				return header;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
		}

		public Image Image
		{
			get
			{
				return image;
			}
		}

		public object LinkData
		{
			get
			{
				return linkData;
			}
		}
	}
}
