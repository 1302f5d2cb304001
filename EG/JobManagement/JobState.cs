/*
 * A job starts Queued and ends Completed, Failed or Cancelled, possibly without running.
 */
namespace GARRETRA.EG.JobManagement
{
	public enum JobState
	{
		Queued,
		Running,
		Completed,
		Failed,
		Cancelled
	}
}
