/*
 * Event data that ProjectTreeView passes by reference to TreeViewEvent handlers: what happened,
 * the element it concerns, and optional text such as a dropped task's CLSID. A handler answers
 * through Boolean, and Raise returns that value.
 */
using System;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls.EGProjectTreeView
{
	public class EGTreeViewEventArgs : EventArgs
	{
		private TreeViewEventType eventType;
		public Element element;
		private string info;
		private bool boolean;

		public EGTreeViewEventArgs(TreeViewEventType eventType, Element element, string info)
		{
			this.eventType = eventType;
			this.element = element;
			this.info = info;
		}

		public TreeViewEventType EventType
		{
			get { return eventType; }
		}

		public string Info
		{
			get { return info; }
		}

		// Set by the handler for queries such as MenuUpdate_QueryDataset.
		public bool Boolean
		{
			get { return boolean; }
			set { boolean = value; }
		}
	}
}
