/*
 * Signature for ElementViewEvent handlers; the sender is the view raising it.
 */
namespace GARRETRA.EG.ProjectElementViews
{
	public delegate void ElementViewEventHandler(object sender, ElementViewEventArgs e);
}
