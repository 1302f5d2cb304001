/*
 * Signature of handlers for the job manager's ServerSessionReset event.
 */
namespace GARRETRA.EG.JobManagement
{
	public delegate void JobServerExceptionEventHandler(object sender, JobServerExceptionEventArgs e);
}
