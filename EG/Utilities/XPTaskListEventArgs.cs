/*
 * Event data for LinkClicked and LinkHover, naming the XPTaskLink the user acted on.
 */
using System;

namespace GARRETRA.EG.Utilities
{
	public class XPTaskListEventArgs : EventArgs
	{
		private XPTaskLink link;

		public XPTaskListEventArgs(XPTaskLink link)
		{
			this.link = link;
		}

		public XPTaskLink Link
		{
			get
			{
				return link;
			}
		}
	}
}
