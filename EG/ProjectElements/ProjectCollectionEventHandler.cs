/*
 * Signature for the ProjectCollection events that pass a ProjectCollectionEventArgs.
 */
namespace GARRETRA.EG.ProjectElements
{
	public delegate void ProjectCollectionEventHandler(object sender, ProjectCollectionEventArgs e);
}
