/*
 * Carries a job's error message, the job itself, and whether the job ran a stored process (Server)
 * or workspace code (Compute).
 */
using System;

namespace GARRETRA.EG.JobManagement
{
	public class JobMessageEventArgs : EventArgs
	{
		private MessageSource source;
		private GarretraJob job;
		private string message;

		public JobMessageEventArgs(MessageSource source, GarretraJob job, string message)
		{
			this.source = source;
			this.job = job;
			this.message = message;
		}

		public MessageSource MessageSource
		{
			get { return source; }
		}

		public GarretraJob Job
		{
			get { return job; }
		}

		public string Message
		{
			get { return message; }
		}
	}
}
