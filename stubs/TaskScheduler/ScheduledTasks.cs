// Stands in for the Windows Task Scheduler service: keeps the tasks it is given, and its own state, in a file.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TaskScheduler
{
	public class ScheduledTasks
	{
		private string storeFile;
		private XmlDocument doc = new XmlDocument();

		/// <summary>
		/// The store is tasks.xml in the user's TaskScheduler folder of the application data.
		/// </summary>
		public ScheduledTasks()
			: this(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaskScheduler"), "tasks.xml"))
		{
		}

		public ScheduledTasks(string storeFile)
		{
			this.storeFile = storeFile;
			doc.XmlResolver = null;
			if (File.Exists(storeFile))
			{
				doc.Load(storeFile);
			}
			else
			{
				doc.AppendChild(doc.CreateElement("TaskScheduler"));
				doc.DocumentElement.SetAttribute("State", ServiceState.Stopped.ToString());
			}
		}

		public ServiceState State
		{
			get
			{
				return (ServiceState)Enum.Parse(typeof(ServiceState), doc.DocumentElement.GetAttribute("State"));
			}
		}

		/// <summary>
		/// Starts a stopped service; a paused one stays paused.
		/// </summary>
		public void StartService()
		{
			if (State == ServiceState.Stopped)
			{
				doc.DocumentElement.SetAttribute("State", ServiceState.Running.ToString());
				Write();
			}
		}

		/// <summary>
		/// Null when there is no task of that name.
		/// </summary>
		public ScheduledTask OpenTask(string name)
		{
			XmlElement node = Find(name);
			if (node == null)
			{
				return null;
			}
			ScheduledTask task = new ScheduledTask(name);
			task.ApplicationName = node.GetAttribute("Application");
			task.Parameters = node.GetAttribute("Parameters");
			ArrayList times = new ArrayList();
			foreach (XmlElement run in node.SelectNodes("Run"))
			{
				times.Add(DateTime.Parse(run.GetAttribute("At"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
			}
			task.RunTimes = (DateTime[])times.ToArray(typeof(DateTime));
			return task;
		}

		/// <summary>
		/// Adds the task, or replaces the one of the same name.
		/// </summary>
		public void SaveTask(ScheduledTask task)
		{
			XmlElement node = Find(task.Name);
			if (node == null)
			{
				node = doc.CreateElement("Task");
				doc.DocumentElement.AppendChild(node);
			}
			node.RemoveAll();
			node.SetAttribute("Name", task.Name);
			node.SetAttribute("Application", task.ApplicationName);
			node.SetAttribute("Parameters", task.Parameters);
			foreach (DateTime time in task.RunTimes)
			{
				XmlElement run = doc.CreateElement("Run");
				run.SetAttribute("At", time.ToString("o", CultureInfo.InvariantCulture));
				node.AppendChild(run);
			}
			Write();
		}

		public bool DeleteTask(string name)
		{
			XmlElement node = Find(name);
			if (node == null)
			{
				return false;
			}
			doc.DocumentElement.RemoveChild(node);
			Write();
			return true;
		}

		private XmlElement Find(string name)
		{
			foreach (XmlElement task in doc.DocumentElement.SelectNodes("Task"))
			{
				if (task.GetAttribute("Name") == name)
				{
					return task;
				}
			}
			return null;
		}

		private void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(storeFile));
			doc.Save(storeFile);
		}
	}
}
