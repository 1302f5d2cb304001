namespace GARRETRA.EG.AddIns
{
	/// <summary>
	/// How a task dialog was closed: cancelled, saved, or saved to be run.
	/// </summary>
	public enum ShowResult
	{
		Cancel,
		SaveAndExit,
		Run
	}
}
