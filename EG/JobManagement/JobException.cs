/*
 * Raised for job queue errors, such as adding a job after shutdown.
 */
using System;

namespace GARRETRA.EG.JobManagement
{
	public class JobException : Exception
	{
		public JobException(string message) : base(message)
		{
		}

		public JobException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
