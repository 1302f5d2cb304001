/*
 * An exception that carries, besides its message, a Service_Status; Scheduler raises it with
 * SERVICE_PAUSED or SERVICE_STOPPED.
 */
using System;

namespace GARRETRA.EG.Utilities.TaskScheduler
{
	public class SchedulerException : Exception
	{
		private Service_Status serviceStatus;

		public SchedulerException(string message, Service_Status serviceStatus) : base(message)
		{
			this.serviceStatus = serviceStatus;
		}

		public Service_Status ServiceStatus
		{
			get
			{
				return serviceStatus;
			}
		}
	}
}
