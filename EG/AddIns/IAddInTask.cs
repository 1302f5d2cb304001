using System.Windows.Forms;
using GARRETRA.EG.AddIns.Management;

namespace GARRETRA.EG.AddIns
{
	/// <summary>
	/// What a task listed in the add-in registry implements (with a public parameterless constructor).
	/// </summary>
	public interface IAddInTask
	{
		void Initialize(ISASAddInElementInfo info);

		bool RequiresData
		{
			get;
		}

		/// <summary>
		/// Shows the task's dialog for the given input tables (may be empty).
		/// </summary>
		ShowResult Show(IWin32Window owner, string[] inputData);

		/// <summary>
		/// The code the task submits, made from its settings and input.
		/// </summary>
		string Code
		{
			get;
		}

		/// <summary>
		/// The task's settings as text, kept in the project.
		/// </summary>
		string State
		{
			get;
			set;
		}
	}
}
