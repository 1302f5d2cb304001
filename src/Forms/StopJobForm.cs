/*
 * Lets the user stop queued or running jobs of a JobManager from a list that a half-second timer
 * rebuilds while the dialog is open. The constructor builds the layout and fills the list once.
 * OnLoad starts the timer and OnClosed stops it, so ticks arrive only while the form is shown.
 * Each tick either closes the dialog with OK once the manager reports no active jobs, or calls
 * FillList, which reselects the jobs that were selected before. Stop cancels the selected jobs and
 * Stop All goes through the manager; both rebuild the list at once rather than waiting for the
 * next tick.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GARRETRA.EG.JobManagement;

namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// Lists the queued and running jobs and stops the ones the user picks. The list follows the
	/// job manager while it is open, and the dialog closes itself when no job is left.
	/// </summary>
	public class StopJobForm : System.Windows.Forms.Form
	{
		private JobManager jobManager;
		private ListBox jobList;
		private Timer refreshTimer;

		public StopJobForm(JobManager jobManager)
		{
			if (jobManager == null)
			{
				throw new ArgumentNullException("jobManager");
			}
			this.jobManager = jobManager;

			Label prompt = new Label();
			prompt.Text = "Select the jobs to stop:";
			prompt.Dock = DockStyle.Top;

			jobList = new ListBox();
			jobList.Dock = DockStyle.Fill;
			jobList.IntegralHeight = false;
			jobList.SelectionMode = SelectionMode.MultiExtended;

			Button stop = new Button();
			stop.Text = "Stop";
			stop.Click += new EventHandler(OnStop);
			Button stopAll = new Button();
			stopAll.Text = "Stop All";
			stopAll.Click += new EventHandler(OnStopAll);
			Button close = new Button();
			close.Text = "Close";
			// Close has no Click handler: its DialogResult ends a modal showing, and being the
			// CancelButton it also answers the Escape key.
			close.DialogResult = DialogResult.Cancel;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.Controls.Add(close);
			buttons.Controls.Add(stopAll);
			buttons.Controls.Add(stop);

			// Docked controls are laid out from the last added to the first, so the list, added
			// first, fills whatever the top prompt and the bottom buttons leave.
			Controls.Add(jobList);
			Controls.Add(prompt);
			Controls.Add(buttons);
			CancelButton = close;
			Text = "Stop Jobs";
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 240);

			refreshTimer = new Timer();
			refreshTimer.Interval = 500;
			refreshTimer.Tick += new EventHandler(OnRefresh);
			// Filling here keeps the list from being empty until the first tick, 500 ms after
			// loading.
			FillList();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			refreshTimer.Start();
		}

		protected override void OnClosed(EventArgs e)
		{
			refreshTimer.Stop();
			base.OnClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				refreshTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void FillList()
		{
			// The selection is copied first because clearing the items also empties SelectedItems;
			// the old entries are matched against the new ones with Contains.
			ArrayList selected = new ArrayList(jobList.SelectedItems);
			ArrayList jobs = jobManager.ActiveJobs;
			jobList.BeginUpdate();
			jobList.Items.Clear();
			foreach (GarretraJob job in jobs)
			{
				int i = jobList.Items.Add(job);
				if (selected.Contains(job))
				{
					jobList.SetSelected(i, true);
				}
			}
			jobList.EndUpdate();
		}

		private void OnRefresh(object sender, EventArgs e)
		{
			if (jobManager.ActiveJobCount == 0)
			{
				// Setting DialogResult closes a modal form, and the timer is then stopped in
				// OnClosed.
				DialogResult = DialogResult.OK;
				return;
			}
			FillList();
		}

		private void OnStop(object sender, EventArgs e)
		{
			foreach (GarretraJob job in new ArrayList(jobList.SelectedItems))
			{
				job.BeginCancel();
			}
			FillList();
		}

		private void OnStopAll(object sender, EventArgs e)
		{
			jobManager.StopAll();
			FillList();
		}
	}
}
