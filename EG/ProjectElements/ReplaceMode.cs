/*
 * Three ways of replacing: ask each time, replace all, or none.
 */
namespace GARRETRA.EG.ProjectElements
{
	public enum ReplaceMode
	{
		Prompt,
		ReplaceAll,
		ReplaceNone
	}
}
