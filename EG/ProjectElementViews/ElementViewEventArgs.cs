/*
 * Carries the requested command and the view's element to ElementViewEvent handlers; both are
 * fixed at construction.
 */
using System;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.ProjectElementViews
{
	public class ElementViewEventArgs : EventArgs
	{
		private ElementViewEventType eventType;
		private Element element;

		public ElementViewEventArgs(ElementViewEventType eventType, Element element)
		{
			this.eventType = eventType;
			this.element = element;
		}

		public ElementViewEventType EventType
		{
			get { return eventType; }
		}

		public Element Element
		{
			get { return element; }
		}
	}
}
