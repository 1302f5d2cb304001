using System.Collections;
using GARRETRA.EG.AddIns;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// What the GARRETRA/IntrNet wizard starts from and gives back.
	/// </summary>
	public class RemoteAppIntrNetData
	{
		public string Name;
		public string SerializedSettings;
		public string GARRETRACode;
		public ArrayList InputDataSources;
		public IAddInTask Task;
		/// <summary>
		/// The server last used, kept between wizards.
		/// </summary>
		public string UIDefaultValues;
	}
}
