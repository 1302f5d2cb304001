/*
 * The two kinds of EGException: a general failure or a cancelled task.
 */
namespace GARRETRA.EG.Utilities
{
	public enum EGExceptionType
	{
		General,
		TaskCancelled
	}
}
