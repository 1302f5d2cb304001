// Stands in for the state of the Windows Task Scheduler service.
namespace TaskScheduler
{
	public enum ServiceState
	{
		Stopped,
		Running,
		Paused
	}
}
