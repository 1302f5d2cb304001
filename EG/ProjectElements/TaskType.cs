/*
 * Kinds of submitable task; Query passes TaskType.Query to its base.
 */
namespace GARRETRA.EG.ProjectElements
{
	public enum TaskType
	{
		Garretra,
		Program,
		Analysis,
		Query,
		Append,
		Publish
	}
}
