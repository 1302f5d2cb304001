/*
 * Shows one row per job of a JobManager, matched to its job through the row's Tag. Add, remove and
 * state-change events all just refresh that job's row through ShowJob. A row is therefore created
 * the first time a job is seen and is never removed by an event; only "Clear Finished" drops rows.
 * The context menu lets the user cancel a queued or running job.
 */
using System;
using System.Windows.Forms;
using GARRETRA.EG.JobManagement;

namespace GARRETRA.EG.Controls
{
	/// <summary>
	/// Lists the jobs of the JobManager with their state; finished jobs stay listed until cleared.
	/// </summary>
	public class TaskStatusView : ListView
	{
		private JobManager jobManager;
		private MenuItem mnuStop;

		public TaskStatusView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			Columns.Add("Task", 180, HorizontalAlignment.Left);
			Columns.Add("Server", 100, HorizontalAlignment.Left);
			Columns.Add("Status", 90, HorizontalAlignment.Left);
			Columns.Add("Submitted", 80, HorizontalAlignment.Left);
			Columns.Add("Time", 70, HorizontalAlignment.Right);

			ContextMenu = new ContextMenu();
			mnuStop = ContextMenu.MenuItems.Add("&Stop", new EventHandler(OnStop));
			ContextMenu.MenuItems.Add("&Clear Finished", new EventHandler(OnClearFinished));
			ContextMenu.Popup += new EventHandler(OnMenuPopup);
		}

		/// <summary>
		/// Unhooks from the previous manager first so its events stop reaching this view, then
		/// rebuilds the rows from the new manager's ActiveJobs.
		/// </summary>
		public void SetJobManager(JobManager manager)
		{
			if (jobManager != null)
			{
				jobManager.JobAdded -= new JobQueueEventHandler(OnJobChanged);
				jobManager.JobRemoved -= new JobQueueEventHandler(OnJobChanged);
				jobManager.JobStateChanged -= new JobQueueEventHandler(OnJobChanged);
			}
			jobManager = manager;
			Items.Clear();
			if (jobManager != null)
			{
				jobManager.JobAdded += new JobQueueEventHandler(OnJobChanged);
				jobManager.JobRemoved += new JobQueueEventHandler(OnJobChanged);
				jobManager.JobStateChanged += new JobQueueEventHandler(OnJobChanged);
				foreach (GarretraJob job in jobManager.ActiveJobs)
				{
					ShowJob(job);
				}
			}
		}

		// Raised on the job manager's worker thread as well as on the UI thread.
		private void OnJobChanged(object sender, JobQueueEventArgs e)
		{
			// BeginInvoke queues the same call on the UI thread without making the job manager's
			// worker thread wait.
			if (InvokeRequired)
			{
				BeginInvoke(new JobQueueEventHandler(OnJobChanged), new object[] { sender, e });
				return;
			}
			if (e.Job != null)
			{
				ShowJob(e.Job);
			}
		}

		private void ShowJob(GarretraJob job)
		{
			ListViewItem item = null;
			// Rows are found by reference on the Tag, so the search grows with the number of rows.
			foreach (ListViewItem i in Items)
			{
				if (i.Tag == job)
				{
					item = i;
					break;
				}
			}
			if (item == null)
			{
				// Status and Time start blank and are filled below, the same way for new and
				// existing rows.
				item = new ListViewItem(new string[] { job.Label, job.Server, "", job.Submitted.ToLongTimeString(), "" });
				item.Tag = job;
				Items.Add(item);
			}
			item.SubItems[2].Text = job.State.ToString();
			// Time appears only once the job has started. While it runs, the time counts to now
			// and is refreshed only when an event arrives. For example, a job started at
			// 10:00:00.00 and finished at 10:00:12.34 shows "12.3 s".
			if (job.Started != DateTime.MinValue)
			{
				DateTime end = job.Finished != DateTime.MinValue ? job.Finished : DateTime.Now;
				item.SubItems[4].Text = (end - job.Started).TotalSeconds.ToString("0.0") + " s";
			}
		}

		private GarretraJob SelectedJob
		{
			get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag as GarretraJob; }
		}

		private void OnMenuPopup(object sender, EventArgs e)
		{
			GarretraJob job = SelectedJob;
			// Stop is enabled only for a queued or running selected job; this is recomputed each
			// time the menu opens.
			mnuStop.Enabled = job != null && (job.State == JobState.Queued || job.State == JobState.Running);
		}

		private void OnStop(object sender, EventArgs e)
		{
			GarretraJob job = SelectedJob;
			if (job != null)
			{
				job.BeginCancel();
			}
		}

		private void OnClearFinished(object sender, EventArgs e)
		{
			// The loop walks backward so RemoveAt does not shift rows not yet visited. Any state
			// other than Queued or Running counts as finished.
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				GarretraJob job = (GarretraJob)Items[i].Tag;
				if (job.State != JobState.Queued && job.State != JobState.Running)
				{
					Items.RemoveAt(i);
				}
			}
		}
	}
}
