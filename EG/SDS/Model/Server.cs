using System.IO;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.Utilities;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A server of the metadata server: its Folders are its libraries and the other folders and
	/// files under its root.
	/// </summary>
	public class Server : Folder
	{
		private bool isMVS;
		private string user;

		internal Server(ServerInfo info) : base(MetadataServer.NamePrefix + info.Name, info.Name)
		{
			isMVS = info.IsMVS;
			user = info.User;
		}

		public bool IsMVS
		{
			get { return isMVS; }
		}

		/// <summary>
		/// A session on the server for running code. A server with a user asks for its log-in
		/// once (through the credential manager) before it gives one.
		/// </summary>
		public IWorkspace GARRETRAWorkspace()
		{
			ServerInfo info = Broker.Metadata().FindServer(Name);
			if (info == null)
			{
				throw new SDSException(eErrorCodes.ServerNotFound, "Server " + Name + " is not defined in " + MetadataServer.SettingsPath + ".");
			}
			if (!Directory.Exists(info.Root))
			{
				throw new SDSException(eErrorCodes.NoWorkspaceServer, "Server " + Name + " cannot be reached: " + info.Root + " does not exist.");
			}
			if (user != null && user.Length > 0)
			{
				Credential c = CredentialManager.GetCredential(Name, user);
				if (c == null || !info.LogIn(c.UserName, c.Password))
				{
					CredentialManager.Forget(Name);
					throw new SDSException(eErrorCodes.LoginFailed, "The log-in to server " + Name + " failed.");
				}
			}
			return new ServerWorkspace(Name);
		}
	}
}
