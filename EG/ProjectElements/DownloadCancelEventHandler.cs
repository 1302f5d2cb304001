/*
 * Handler signature for events that pass a DownloadCancelEventArgs.
 */
namespace GARRETRA.EG.ProjectElements
{
	public delegate void DownloadCancelEventHandler(object sender, DownloadCancelEventArgs e);
}
