using System.Drawing;

namespace GARRETRA.EG.AddIns.Management
{
	public interface ISASAddInElementInfo
	{
		/// <summary>
		/// The task's CLSID, a GUID string without braces.
		/// </summary>
		string Clsid
		{
			get;
		}

		string ProcsUsed
		{
			get;
		}

		/// <summary>
		/// The class implementing IAddInTask, as "Namespace.Class, Assembly".
		/// </summary>
		string TypeName
		{
			get;
		}

		/// <summary>
		/// The names in the given culture, else its language, else English; never null.
		/// </summary>
		ISASAddInCultureInfo CultureInfo(string cultureName);

		/// <summary>
		/// Null when the task has no icon.
		/// </summary>
		Icon GetIcon(int width, int height);
	}
}
