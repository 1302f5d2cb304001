// Stands in for a task of the Windows Task Scheduler: what to run and when.
using System;

namespace TaskScheduler
{
	public class ScheduledTask
	{
		private string name;
		private string applicationName = string.Empty;
		private string parameters = string.Empty;
		private DateTime[] runTimes = new DateTime[0];

		public ScheduledTask(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string ApplicationName
		{
			get
			{
				return applicationName;
			}
			set
			{
				applicationName = value == null ? string.Empty : value;
			}
		}

		public string Parameters
		{
			get
			{
				return parameters;
			}
			set
			{
				parameters = value == null ? string.Empty : value;
			}
		}

		public DateTime[] RunTimes
		{
			get
			{
				return runTimes;
			}
			set
			{
				runTimes = value == null ? new DateTime[0] : value;
			}
		}
	}
}
