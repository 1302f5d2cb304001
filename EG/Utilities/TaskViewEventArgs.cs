/*
 * Event data carrying the Guid of one task, fixed when the object is made.
 */
using System;

namespace GARRETRA.EG.Utilities
{
	public class TaskViewEventArgs : EventArgs
	{
		private Guid taskGuid;

		public TaskViewEventArgs(Guid taskGuid)
		{
			this.taskGuid = taskGuid;
		}

		public Guid TaskGuid
		{
			get
			{
				return taskGuid;
			}
		}
	}
}
