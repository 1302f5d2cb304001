namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A session on a code server (Server.GARRETRAWorkspace() returns null when none can be had).
	/// </summary>
	public interface IWorkspace
	{
		string ServerName
		{
			get;
		}
	}
}
