/*
 * Enumerates three viewer kinds, numbered 0 to 2 in declaration order.
 */
namespace GARRETRA.EG.ProjectElementViews
{
	public enum ViewerType
	{
		InternalViewer,
		PreferredViewer,
		DefaultViewer
	}
}
