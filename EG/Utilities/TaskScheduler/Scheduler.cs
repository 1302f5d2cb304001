using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WinTasks = global::TaskScheduler;

namespace GARRETRA.EG.Utilities.TaskScheduler
{
	/// <summary>
	/// Jobs of the task scheduler service (the stand-in in stubs/TaskScheduler): what to run and
	/// the times to run it.
	/// </summary>
	public class Scheduler
	{
		/// <summary>
		/// Starts the service if it is stopped. Throws SchedulerException with the service's status
		/// when it is paused or does not run.
		/// </summary>
		public static void StartSchedulerService()
		{
			WinTasks.ScheduledTasks service = new WinTasks.ScheduledTasks();
			if (service.State == WinTasks.ServiceState.Paused)
			{
				throw new SchedulerException("The task scheduler service is paused.", Service_Status.SERVICE_PAUSED);
			}
			service.StartService();
			if (service.State != WinTasks.ServiceState.Running)
			{
				throw new SchedulerException("The task scheduler service could not be started.", Service_Status.SERVICE_STOPPED);
			}
		}

		public static bool JobExists(string name)
		{
			return new WinTasks.ScheduledTasks().OpenTask(name) != null;
		}

		/// <summary>
		/// Adds the job, or replaces the one of the same name.
		/// </summary>
		public static void SaveJob(string name, string command, string arguments, DateTime[] runTimes)
		{
			WinTasks.ScheduledTask task = new WinTasks.ScheduledTask(name);
			task.ApplicationName = command;
			task.Parameters = arguments;
			task.RunTimes = runTimes;
			new WinTasks.ScheduledTasks().SaveTask(task);
		}

		/// <summary>
		/// Empty when the job does not exist or has no run times.
		/// </summary>
		public static DateTime[] GetRunTimes(string name)
		{
			WinTasks.ScheduledTask task = new WinTasks.ScheduledTasks().OpenTask(name);
			return task == null ? new DateTime[0] : task.RunTimes;
		}

		public static void DeleteJob(string name)
		{
			new WinTasks.ScheduledTasks().DeleteTask(name);
		}

		/// <summary>
		/// Lets the user add and remove the run times of an existing job. False on cancel or when
		/// there is no such job.
		/// </summary>
		public static bool EditTriggers(IWin32Window owner, string name)
		{
			WinTasks.ScheduledTasks service = new WinTasks.ScheduledTasks();
			WinTasks.ScheduledTask task = service.OpenTask(name);
			if (task == null)
			{
				return false;
			}

			using (Form form = new Form())
			{
				form.Text = name;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(360, 250);

				ListBox times = new ListBox();
				times.SetBounds(12, 12, 240, 190);
				foreach (DateTime time in task.RunTimes)
				{
					times.Items.Add(time);
				}
				DateTimePicker picker = new DateTimePicker();
				picker.Format = DateTimePickerFormat.Custom;
				picker.CustomFormat = "yyyy-MM-dd HH:mm";
				picker.Value = DateTime.Now.AddHours(1);
				picker.SetBounds(12, 212, 160, 24);
				Button add = new Button();
				add.Text = "Add";
				add.SetBounds(180, 211, 72, 26);
				add.Click += delegate(object sender, EventArgs e)
				{
					DateTime time = picker.Value;
					times.Items.Add(new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0));
				};
				Button remove = new Button();
				remove.Text = "Remove";
				remove.SetBounds(264, 12, 84, 26);
				remove.Click += delegate(object sender, EventArgs e)
				{
					if (times.SelectedIndex >= 0)
					{
						times.Items.RemoveAt(times.SelectedIndex);
					}
				};
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(264, 176, 84, 26);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(264, 211, 84, 26);
				form.Controls.AddRange(new Control[] { times, picker, add, remove, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;

				if (form.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}
				ArrayList list = new ArrayList(times.Items);
				list.Sort();
				task.RunTimes = (DateTime[])list.ToArray(typeof(DateTime));
				service.SaveTask(task);
				return true;
			}
		}
	}
}
