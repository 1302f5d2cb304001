/*
 * The names of a task in one culture, as read from a registry Culture element.
 */
namespace GARRETRA.EG.AddIns.Management
{
	public interface ISASAddInCultureInfo
	{
		string TaskName
		{
			get;
		}

		string TaskCategory
		{
			get;
		}

		string FriendlyName
		{
			get;
		}
	}
}
