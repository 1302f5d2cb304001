namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// Success: saved; Publish: saved and to be run now; PublishTo: saved elsewhere; Cancel: nothing
	/// changed; Error: it could not be saved.
	/// </summary>
	public enum EStoredProcessManagerResult
	{
		Cancel,
		Success,
		PublishTo,
		Publish,
		Error
	}
}
