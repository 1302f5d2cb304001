/*
 * A single background worker thread takes the oldest queued job from a shared list, runs it,
 * raises its completion and only then removes it, so jobs run one at a time in submission order.
 * The list is both the queue and the lock: AddJob and Dispose pulse it to wake the worker, which
 * waits on it while nothing is queued. Stop takes a queued job off at once but only cancels a
 * running one, which the worker removes after Run returns. Add and stop events fire on the
 * caller's thread, the others on the worker thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;

namespace GARRETRA.EG.JobManagement
{
	/// <summary>
	/// Keeps the queue of jobs and runs them one after another on a worker thread, so a batch
	/// runs in the order it was submitted.
	/// </summary>
	public class JobManager : IDisposable
	{
		// Verbose turns on the job spy window (MainForm.InitializeJobSpyView).
		public static TraceSwitch TraceInfoSpy = new TraceSwitch("JobManagerSpy", "Job manager messages");

		/// <summary>
		/// Holds queued and running jobs, oldest first; its monitor also guards worker and
		/// disposed.
		/// </summary>
		private ArrayList jobs = new ArrayList();
		/// <summary>
		/// Created by the first AddJob and never replaced; as a background thread it does not keep
		/// the process alive.
		/// </summary>
		private Thread worker;
		private bool disposed;

		public event JobQueueEventHandler JobAdded;
		public event JobQueueEventHandler JobRemoved;
		public event JobQueueEventHandler JobStateChanged;
		public event JobMessageEventHandler JobError;
		public event JobServerExceptionEventHandler ServerSessionReset;

		public JobManager()
		{
		}

		internal static void Spy(string message)
		{
			// Writes only when the switch is Verbose, prefixed with the time, e.g. "14:05:09 Job
			// queued: X".
			Trace.WriteLineIf(TraceInfoSpy.TraceVerbose, DateTime.Now.ToString("HH:mm:ss") + " " + message, "JobManager");
		}

		// A copy of the queued and running jobs, oldest first.
		public ArrayList ActiveJobs
		{
			get
			{
				lock (jobs)
				{
					// A shallow copy, so callers can iterate it without the lock while the worker
					// removes jobs; the job objects themselves are shared.
					return (ArrayList)jobs.Clone();
				}
			}
		}

		public int ActiveJobCount
		{
			get
			{
				lock (jobs)
				{
					return jobs.Count;
				}
			}
		}

		/// <summary>
		/// Compares elements by reference; true while a job for the element is queued or running.
		/// </summary>
		public bool IsRunning(object element)
		{
			lock (jobs)
			{
				foreach (GarretraJob job in jobs)
				{
					if (job.Element == element)
					{
						return true;
					}
				}
			}
			return false;
		}

		public void AddJob(GarretraJob job)
		{
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}
			if (disposed)
			{
				throw new JobException("The job manager has been shut down.");
			}
			// Set before the job is queued so that Run can report errors and session resets back
			// to this manager.
			job.SetManager(this);
			lock (jobs)
			{
				jobs.Add(job);
				if (worker == null)
				{
					worker = new Thread(new ThreadStart(WorkerLoop));
					worker.Name = "JobManager";
					worker.IsBackground = true;
					worker.Start();
				}
				// Wakes the worker if it is waiting for a queued job.
				Monitor.PulseAll(jobs);
			}
			Spy("Job queued: " + job.Label);
			if (JobAdded != null)
			{
				JobAdded(this, new JobQueueEventArgs(job));
			}
		}

		/// <summary>
		/// Ends a job: a queued one is taken off the queue, a running one is cancelled on the server.
		/// </summary>
		public void Stop(GarretraJob job)
		{
			if (job == null)
			{
				return;
			}
			bool wasQueued;
			lock (jobs)
			{
				// A job already finished or never added is ignored, so stopping twice does
				// nothing.
				if (!jobs.Contains(job))
				{
					return;
				}
				wasQueued = job.State == JobState.Queued;
				job.Cancel();
				// Only a queued job leaves the list here; a running one stays until the worker
				// finishes it.
				if (wasQueued)
				{
					jobs.Remove(job);
				}
			}
			Spy("Job stopped: " + job.Label);
			if (wasQueued)
			{
				// The worker never picks this job up, so its completion is raised here on the
				// caller's thread.
				job.RaiseCompleted();
				OnJobRemoved(job);
			}
			else
			{
				OnJobStateChanged(job);
			}
		}

		public void StopAll()
		{
			// Iterates a copy because Stop removes jobs from the list.
			foreach (GarretraJob job in ActiveJobs)
			{
				Stop(job);
			}
		}

		private void WorkerLoop()
		{
			while (true)
			{
				GarretraJob job = null;
				lock (jobs)
				{
					// Takes the first job still Queued, passing over a running entry, and checks
					// again after each wake, since a pulse can come with nothing new queued.
					while (!disposed && job == null)
					{
						foreach (GarretraJob j in jobs)
						{
							if (j.State == JobState.Queued)
							{
								job = j;
								break;
							}
						}
						if (job == null)
						{
							Monitor.Wait(jobs);
						}
					}
					// After Dispose the worker exits even if jobs remain in the list.
					if (disposed)
					{
						return;
					}
				}
				// Raised before Run, so handlers still see the job as Queued.
				OnJobStateChanged(job);
				job.Run();
				// A failing Completed handler is traced rather than ending the worker loop.
				try
				{
					job.RaiseCompleted();
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Completing " + job.Label + " failed: " + ex, "JobManager");
				}
				// Removed only after the completion handlers have run, so IsRunning stays true for
				// the element until then.
				lock (jobs)
				{
					jobs.Remove(job);
				}
				OnJobRemoved(job);
			}
		}

		private void OnJobRemoved(GarretraJob job)
		{
			if (JobRemoved != null)
			{
				JobRemoved(this, new JobQueueEventArgs(job));
			}
		}

		private void OnJobStateChanged(GarretraJob job)
		{
			if (JobStateChanged != null)
			{
				JobStateChanged(this, new JobQueueEventArgs(job));
			}
		}

		internal void OnJobError(MessageSource source, GarretraJob job, string message)
		{
			Spy("Job error: " + job.Label + ": " + message);
			if (JobError != null)
			{
				JobError(this, new JobMessageEventArgs(source, job, message));
			}
		}

		internal void OnServerSessionReset(string server, Exception ex)
		{
			Spy("Server session reset: " + server + ": " + ex.Message);
			if (ServerSessionReset != null)
			{
				ServerSessionReset(this, new JobServerExceptionEventArgs(server, ex));
			}
		}

		public void Dispose()
		{
			// Stops every job first, then wakes the worker; a job already running finishes Run and
			// is removed before the worker sees disposed and exits.
			StopAll();
			lock (jobs)
			{
				disposed = true;
				Monitor.PulseAll(jobs);
			}
		}
	}
}
