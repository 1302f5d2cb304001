/*
 * Holds one user name and password, set in the constructor and read-only afterwards.
 */
namespace GARRETRA.EG.DataAccess.Credentials
{
	public class Credential
	{
		private string userName;
		private string password;

		public Credential(string userName, string password)
		{
			this.userName = userName;
			this.password = password;
		}

		public string UserName
		{
			get { return userName; }
		}

		public string Password
		{
			get { return password; }
		}
	}
}
