namespace GARRETRA.EG.SDS
{
	/// <summary>
	/// Each value has a message "SDS.&lt;value&gt;" in the program's Messages resources.
	/// </summary>
	public enum eErrorCodes
	{
		NoWorkspaceServer,
		ServerNotFound,
		ObjectNotFound,
		ServerUnavailable,
		LoginFailed
	}
}
