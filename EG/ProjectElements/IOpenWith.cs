/*
 * Contract for items that can be opened in the system's own viewer.
 */
namespace GARRETRA.EG.ProjectElements
{
	public interface IOpenWith
	{
		void OpenWithSystemViewer();
	}
}
