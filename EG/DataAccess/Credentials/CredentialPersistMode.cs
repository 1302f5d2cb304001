namespace GARRETRA.EG.DataAccess.Credentials
{
	/// <summary>
	/// Session: log-ins are kept in memory only. Registry: the user names are also written to
	/// the registry and offered again in the next session (passwords are never written).
	/// </summary>
	public enum CredentialPersistMode
	{
		Session,
		Registry
	}
}
