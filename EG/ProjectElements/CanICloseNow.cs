/*
 * Delegate type taking a submittable element and an owner window, returning bool.
 */
using System.Windows.Forms;

namespace GARRETRA.EG.ProjectElements
{
	public delegate bool CanICloseNow(SubmitableElement se, IWin32Window owner);
}
