/*
 * Signature of the ItemOpened and ContextMenuInvoked events of TreeView.
 */
namespace GARRETRA.EG.SDS.Views
{
	public delegate void ViewEventHandler(object sender, ViewEventArgs e);
}
