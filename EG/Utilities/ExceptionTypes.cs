/*
 * An enum with the single member DEFAULT, whose value is zero.
 */
namespace GARRETRA.EG.Utilities
{
	public enum ExceptionTypes
	{
		DEFAULT = 0
	}
}
