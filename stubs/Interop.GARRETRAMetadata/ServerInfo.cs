// Stands in for a server entry of the GARRETRA metadata server (one <server> line of servers.xml), and for that server's log-in check.
using System;

namespace Interop.GARRETRAMetadata
{
	public class ServerInfo
	{
		private string name;
		private string root;
		private bool isLocal;
		private bool isMVS;
		private string user;

		public ServerInfo(string name, string root, bool isLocal, bool isMVS, string user)
		{
			this.name = name;
			this.root = root;
			this.isLocal = isLocal;
			this.isMVS = isMVS;
			this.user = user;
		}

		public string Name
		{
			get { return name; }
		}

		public string Root
		{
			get { return root; }
		}

		public bool IsLocal
		{
			get { return isLocal; }
		}

		public bool IsMVS
		{
			get { return isMVS; }
		}

		/// <summary>
		/// The account the server asks for; null when it needs no log-in.
		/// </summary>
		public string User
		{
			get { return user; }
		}

		/// <summary>
		/// The server's log-in check: it takes its account (User), whatever the password.
		/// </summary>
		public bool LogIn(string userName, string password)
		{
			return string.Compare(userName, user, StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}
