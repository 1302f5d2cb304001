namespace GARRETRA.EG.DataAccess.Credentials
{
	/// <summary>
	/// Carries the credential manager's requests for a log-in to the window that asks the user.
	/// The router made last is the one the manager uses.
	/// </summary>
	public class SdsCredentialRouter
	{
		public event PromptEventHandler PromptForCredentials;
		public event DatasetPromptEventHandler PromptForDatasetCredentials;

		public SdsCredentialRouter()
		{
			CredentialManager.Router = this;
		}

		/// <summary>
		/// Asks for a log-in; false when nobody listens or the user cancelled.
		/// </summary>
		internal bool Prompt(PromptEventArgs e)
		{
			DatasetPromptEventArgs de = e as DatasetPromptEventArgs;
			if (de != null)
			{
				DatasetPromptEventHandler dh = PromptForDatasetCredentials;
				if (dh == null)
				{
					return false;
				}
				dh(null, de);
			}
			else
			{
				PromptEventHandler h = PromptForCredentials;
				if (h == null)
				{
					return false;
				}
				h(null, e);
			}
			return !e.Cancel;
		}
	}
}
