using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A code server session that Server.GARRETRAWorkspace() has checked.
	/// </summary>
	public class ServerWorkspace : IWorkspace
	{
		private string serverName;

		public ServerWorkspace(string serverName)
		{
			this.serverName = serverName;
		}

		public string ServerName
		{
			get { return serverName; }
		}
	}
}
