using System;

namespace GARRETRA.EG.DataAccess.Credentials
{
	/// <summary>
	/// A request for a log-in; the handler fills in UserName and Password and clears Cancel.
	/// </summary>
	public class PromptEventArgs : EventArgs
	{
		private string target;
		private string userName;
		private string password = string.Empty;
		private bool cancel = true;

		public PromptEventArgs(string target, string userName)
		{
			this.target = target;
			this.userName = userName == null ? string.Empty : userName;
		}

		/// <summary>
		/// What the log-in is for (a server name).
		/// </summary>
		public string Target
		{
			get { return target; }
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}
}
