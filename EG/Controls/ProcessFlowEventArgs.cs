/*
 * Carries one process-flow event to its handlers: the event type, the element it concerns and an
 * extra string. It also has a Result flag that a handler may set and the raiser reads back after
 * the call.
 */
using System;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls
{
	public class ProcessFlowEventArgs : EventArgs
	{
		private ProcessFlowEventType eventType;
		private Element element;
		private string info;
		private bool result;

		public ProcessFlowEventArgs(ProcessFlowEventType eventType, Element element, string info)
		{
			this.eventType = eventType;
			this.element = element;
			this.info = info;
		}

		public ProcessFlowEventType EventType
		{
			get { return eventType; }
		}

		public Element Element
		{
			get { return element; }
		}

		public string Info
		{
			get { return info; }
		}

		// Set by the handler for queries such as MenuUpdate_QueryDataset.
		public bool Result
		{
			get { return result; }
			set { result = value; }
		}
	}
}
