namespace GARRETRA.EG.ProjectElements
{
	public enum TaskType
	{
		Code,
		Garretra,
		Program,
		Analysis,
		Query,
		Append,
		Publish
	}
}
