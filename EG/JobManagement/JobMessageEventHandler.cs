/*
 * Signature of handlers for the job manager's JobError event.
 */
namespace GARRETRA.EG.JobManagement
{
	public delegate void JobMessageEventHandler(object sender, JobMessageEventArgs e);
}
