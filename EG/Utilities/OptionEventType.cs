/*
 * The options whose change is carried by OptionEventArgs, one name for each.
 */
namespace GARRETRA.EG.Utilities
{
	public enum OptionEventType
	{
		TabbedMDITabs,
		ActiveRepository,
		DefaultServer,
		CredentialsPersist
	}
}
