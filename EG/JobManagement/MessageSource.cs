/*
 * Tells whether a job ran a stored process or workspace code.
 */
namespace GARRETRA.EG.JobManagement
{
	public enum MessageSource
	{
		Server,
		Compute
	}
}
