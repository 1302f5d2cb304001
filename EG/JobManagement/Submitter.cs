using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using GARRETRA.EG.ProjectElements;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.JobManagement
{
	/// <summary>
	/// Turns project elements into jobs for the JobManager. When a job ends, its log and the data
	/// sets it wrote are added to the project under the element, on the UI thread.
	/// </summary>
	public class Submitter
	{
		private JobManager jobManager;
		private EGOptions options;
		private Hashtable projects = new Hashtable();

		public Submitter(JobManager jobManager, EGOptions options)
		{
			if (jobManager == null)
			{
				throw new ArgumentNullException("jobManager");
			}
			this.jobManager = jobManager;
			this.options = options;
		}

		public GarretraJob Submit(SubmitableElement element, ProjectCollection project)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			return Submit(element, project, element.SubmitString);
		}

		public GarretraJob Submit(SubmitableElement element, ProjectCollection project, string submitString)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			return Queue(element.Label, element.Server, submitString, element, project, MessageSource.Compute);
		}

		public GarretraJob SubmitSelected(SubmitableElement element, ProjectCollection project, string selectedCode)
		{
			return Submit(element, project, selectedCode);
		}

		public GarretraJob Submit(StoredProcess storedProcess, ProjectCollection project)
		{
			if (storedProcess == null)
			{
				throw new ArgumentNullException("storedProcess");
			}
			string code = storedProcess.Code;
			if (code == null || code.Trim().Length == 0)
			{
				throw new ArgumentException("The stored process has no code.", "storedProcess");
			}
			return Queue(storedProcess.Label, storedProcess.Server, code, storedProcess, project, MessageSource.Server);
		}

		/// <summary>
		/// Submits a batch of ProjectElements.Process items. The jobs run one after another in list
		/// order; a publish action that needs no server publishes at once.
		/// </summary>
		public void Submit(ArrayList processes, ProjectCollection project, bool inOrder)
		{
			if (processes == null)
			{
				return;
			}
			foreach (GARRETRA.EG.ProjectElements.Process p in processes)
			{
				PublishAction action = p.Element as PublishAction;
				if (action != null && action.thePublisher != null && !action.thePublisher.IsSubmittable)
				{
					// Published here and now; its log replaces the previous one.
					string text;
					try
					{
						action.Publish();
						text = action.thePublisher.LogText;
					}
					catch (Exception ex)
					{
						text = action.thePublisher.LogText + "ERROR: " + ex.Message + Environment.NewLine;
					}
					if (project != null)
					{
						project.DeleteSubmitableElementChildren(action);
						Log log = new Log(action);
						log.AppendText(text);
						project.AddElement(log);
					}
				}
				else if (p.Element is SubmitableElement)
				{
					Submit((SubmitableElement)p.Element, project);
				}
				else if (p.Element is StoredProcess)
				{
					Submit((StoredProcess)p.Element, project);
				}
			}
		}

		private GarretraJob Queue(string label, string server, string code, Element element, ProjectCollection project, MessageSource source)
		{
			if (server == null || server.Length == 0)
			{
				server = options != null ? options.DefaultServer : null;
			}
			if (server == null || server.Length == 0)
			{
				throw new JobException("No server is set for " + label + ".");
			}
			if (code == null)
			{
				code = String.Empty;
			}
			GarretraJob job = new GarretraJob(label, server, code, element);
			job.Source = source;
			lock (projects)
			{
				projects[job] = project;
			}
			job.Completed += new EventHandler(OnJobCompleted);
			SetRunning(element, true);
			// The data sets the element is to write are in the project from the start, so a caller
			// can hand them on before the job has run (an import's output as a task's input); the
			// run fills them.
			SubmitableElement submitable = element as SubmitableElement;
			if (submitable != null && project != null && project.ContainsElement(element))
			{
				foreach (DataInfo info in submitable.ExpectedOutputData)
				{
					AddOutputData(element, project, Data.ServerPrefix + server + "/" + info.Library + "/" + info.Member);
				}
			}
			try
			{
				jobManager.AddJob(job);
			}
			catch
			{
				SetRunning(element, false);
				throw;
			}
			return job;
		}

		// Runs on the job manager's worker thread (or on the UI thread for a job stopped in the queue).
		private void OnJobCompleted(object sender, EventArgs e)
		{
			GarretraJob job = (GarretraJob)sender;
			ProjectCollection project;
			lock (projects)
			{
				project = (ProjectCollection)projects[job];
				projects.Remove(job);
			}
			ISynchronizeInvoke sync = ProjectCollection.SynchronizingObject;
			AddResultsDelegate add = new AddResultsDelegate(AddResults);
			if (sync != null && sync.InvokeRequired)
			{
				sync.Invoke(add, new object[] { job, project });
			}
			else
			{
				add(job, project);
			}
		}

		private delegate void AddResultsDelegate(GarretraJob job, ProjectCollection project);

		private void AddResults(GarretraJob job, ProjectCollection project)
		{
			Element element = job.Element as Element;
			SetRunning(element, false);
			// A job stopped before it ran leaves nothing to show.
			if (project == null || element == null || job.State == JobState.Cancelled && job.Started == DateTime.MinValue)
			{
				return;
			}
			try
			{
				if (!project.ContainsElement(element))
				{
					return;
				}
				Log log = new Log(element);
				log.AppendText(job.Log);
				project.AddElement(log);
				if (job.Listing.Trim().Length > 0)
				{
					project.AddElement(new ODSResult(element, WriteListing(job), ODSResult.ODSResultTypes.Text));
				}
				foreach (string dataset in job.OutputDatasets)
				{
					AddOutputData(element, project, dataset);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Adding the results of " + job.Label + " failed: " + ex, "JobManager");
			}
		}

		// Adds the data set as output data of the element unless the element already has it.
		private static void AddOutputData(Element element, ProjectCollection project, string dataset)
		{
			OutputData output = new OutputData(element, dataset);
			foreach (Element e in element.GetChildren())
			{
				if (e is OutputData && ((OutputData)e).IsSameData(output))
				{
					return;
				}
			}
			project.AddElement(output);
		}

		// The listing is kept as a file, as the result views expect.
		private static string WriteListing(GarretraJob job)
		{
			string folder = Path.Combine(Path.GetTempPath(), "GARRETRA" + Path.DirectorySeparatorChar + "Results");
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".lst");
			File.WriteAllText(path, job.Listing);
			return path;
		}

		private static void SetRunning(Element element, bool running)
		{
			if (element is SubmitableElement)
			{
				((SubmitableElement)element).IsRunning = running;
			}
		}
	}
}
