using System.Windows.Forms;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// Lets the user pick code to add to a stored process; null when cancelled.
	/// </summary>
	public delegate string NewItemsAdder(IWin32Window owner);
}
