/*
 * Enumerates the two values, Ask and Never, of the import data prompt setting.
 */
namespace GARRETRA.EG.ProjectElements
{
	public enum ImportDataPromptType
	{
		Ask,
		Never
	}
}
