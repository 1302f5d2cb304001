/*
 * Task scheduler service states carried by SchedulerException, numbered 1, 4 and 7.
 */
namespace GARRETRA.EG.Utilities.TaskScheduler
{
	public enum Service_Status
	{
		SERVICE_STOPPED = 1,
		SERVICE_RUNNING = 4,
		SERVICE_PAUSED = 7
	}
}
