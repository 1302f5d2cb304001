using System;
using System.Collections;
using System.Diagnostics;

namespace GARRETRA.EG.JobManagement
{
	/// <summary>
	/// One piece of code sent to a code server. It is run by the JobManager's worker thread.
	/// </summary>
	public class GarretraJob
	{
		private string label;
		private string server;
		private string code;
		private object element;
		private JobState state = JobState.Queued;
		private string log = String.Empty;
		private string listing = String.Empty;
		private string[] outputDatasets = new string[0];
		private Exception error;
		private DateTime submitted = DateTime.Now;
		private DateTime started = DateTime.MinValue;
		private DateTime finished = DateTime.MinValue;
		private JobManager manager;
		private Interop.GARRETRA.LanguageService service;
		private bool cancelRequested;
		private MessageSource source = MessageSource.Compute;

		// Raised on the worker thread once the job has ended, whatever its state.
		public event EventHandler Completed;

		public GarretraJob(string label, string server, string code, object element)
		{
			this.label = label;
			this.server = server;
			this.code = code == null ? String.Empty : code;
			this.element = element;
		}

		public string Label
		{
			get { return label; }
		}

		public string Server
		{
			get { return server; }
		}

		public string Code
		{
			get { return code; }
		}

		// The project element (SubmitableElement or StoredProcess) the job runs for.
		public object Element
		{
			get { return element; }
		}

		// Server for stored processes run by the server, Compute for code run in a workspace.
		public MessageSource Source
		{
			get { return source; }
			set { source = value; }
		}

		public JobState State
		{
			get { return state; }
		}

		public string Log
		{
			get { return log; }
		}

		// The printed output of the job (empty if none).
		public string Listing
		{
			get { return listing; }
		}

		public string[] OutputDatasets
		{
			get { return outputDatasets; }
		}

		public Exception Error
		{
			get { return error; }
		}

		public DateTime Submitted
		{
			get { return submitted; }
		}

		public DateTime Started
		{
			get { return started; }
		}

		public DateTime Finished
		{
			get { return finished; }
		}

		public JobManager Manager
		{
			get { return manager; }
		}

		internal void SetManager(JobManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// Asks for the job to end: a queued job is dropped, a running one is told to stop.
		/// </summary>
		public void BeginCancel()
		{
			if (manager != null)
			{
				manager.Stop(this);
			}
			else
			{
				Cancel();
			}
		}

		internal void Cancel()
		{
			Interop.GARRETRA.LanguageService s;
			lock (this)
			{
				cancelRequested = true;
				if (state == JobState.Queued)
				{
					state = JobState.Cancelled;
				}
				s = service;
			}
			if (s != null)
			{
				s.Cancel();
			}
		}

		/// <summary>
		/// Runs the code on the server; called on the worker thread.
		/// </summary>
		internal void Run()
		{
			lock (this)
			{
				if (state != JobState.Queued)
				{
					return;
				}
				state = JobState.Running;
				started = DateTime.Now;
			}
			JobManager.Spy("Job started: " + label + " on " + server);
			try
			{
				try
				{
					lock (this)
					{
						service = new Interop.GARRETRA.LanguageService(server);
					}
				}
				catch (Exception ex)
				{
					error = ex;
					log = ex.Message;
					state = JobState.Failed;
					if (manager != null)
					{
						manager.OnServerSessionReset(server, ex);
					}
					return;
				}
				log = service.Submit(code);
				listing = service.Listing == null ? String.Empty : service.Listing;
				outputDatasets = service.OutputDatasets;
				if (outputDatasets == null)
				{
					outputDatasets = new string[0];
				}
				state = cancelRequested ? JobState.Cancelled : JobState.Completed;
			}
			catch (Exception ex)
			{
				error = ex;
				log = log + Environment.NewLine + ex.Message;
				state = cancelRequested ? JobState.Cancelled : JobState.Failed;
				if (!cancelRequested && manager != null)
				{
					manager.OnJobError(source, this, ex.Message);
				}
			}
			finally
			{
				finished = DateTime.Now;
				lock (this)
				{
					service = null;
				}
				JobManager.Spy("Job ended: " + label + " (" + state + ")");
			}
		}

		internal void RaiseCompleted()
		{
			if (state == JobState.Queued || state == JobState.Running)
			{
				state = JobState.Cancelled;
				finished = DateTime.Now;
			}
			if (Completed != null)
			{
				Completed(this, EventArgs.Empty);
			}
		}

		public override string ToString()
		{
			return label;
		}
	}
}
