/*
 * One argument bag for every project event; each event fills only the fields it uses, such as
 * Cancel for deletion.
 */
using System;
using System.Collections;
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	public class ProjectCollectionEventArgs : EventArgs
	{
		public Element element;
		public string Info;
		public bool Boolean;
		public SortedList ElementList;
		public bool Cancel;
		public XmlTextWriter xWriter;
		public XmlNode xNode;

		public ProjectCollectionEventArgs(Element element)
		{
			this.element = element;
		}
	}
}
