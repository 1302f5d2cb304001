/*
 * Carries the job for the job manager's add, remove and state change events.
 */
using System;

namespace GARRETRA.EG.JobManagement
{
	public class JobQueueEventArgs : EventArgs
	{
		private GarretraJob job;

		public JobQueueEventArgs(GarretraJob job)
		{
			this.job = job;
		}

		public GarretraJob Job
		{
			get { return job; }
		}
	}
}
