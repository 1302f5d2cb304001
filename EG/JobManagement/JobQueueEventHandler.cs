/*
 * Signature of handlers for JobAdded, JobRemoved and JobStateChanged.
 */
namespace GARRETRA.EG.JobManagement
{
	public delegate void JobQueueEventHandler(object sender, JobQueueEventArgs e);
}
