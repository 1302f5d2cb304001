using System.Windows.Forms;
using UtilOpenName = GARRETRA.EG.Utilities.OpenName;

namespace GARRETRA.EG.DataAccess.OpenDialogs
{
	/// <summary>
	/// Chooses tables of a database reached through OLEDB; null when cancelled.
	/// </summary>
	public class OLEDBDialog
	{
		public static UtilOpenName[] ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner, true);
		}

		public static UtilOpenName[] ShowDialog(IWin32Window owner, bool multiselect)
		{
			using (DatabaseTableDialog dialog = new DatabaseTableDialog(false, multiselect))
			{
				return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.OpenNames : null;
			}
		}
	}
}
