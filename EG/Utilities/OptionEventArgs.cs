/*
 * Event data naming which option changed, as one OptionEventType value fixed when the object is
 * made.
 */
using System;

namespace GARRETRA.EG.Utilities
{
	public class OptionEventArgs : EventArgs
	{
		private OptionEventType eventType;

		public OptionEventArgs(OptionEventType eventType)
		{
			this.eventType = eventType;
		}

		public OptionEventType EventType
		{
			get
			{
				return eventType;
			}
		}
	}
}
