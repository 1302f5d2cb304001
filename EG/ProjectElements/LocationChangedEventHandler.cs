/*
 * Delegate for handlers that receive the new location in a LocationChangedEventArgs.
 */
namespace GARRETRA.EG.ProjectElements
{
	public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs e);
}
