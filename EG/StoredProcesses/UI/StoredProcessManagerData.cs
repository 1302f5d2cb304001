using System.Collections;
using GARRETRA.EG.AddIns;

namespace GARRETRA.EG.StoredProcesses.UI
{
	/// <summary>
	/// What the stored process wizard starts from and gives back.
	/// </summary>
	public struct StoredProcessManagerData
	{
		public string StoredProcessName;
		/// <summary>
		/// The folder last used, kept between wizards.
		/// </summary>
		public string UIDefaultValues;
		public string GARRETRACode;
		public string SerializedStoredProcessSettings;
		public string StoredProcessID;
		public string OpenName;
		public ArrayList InputDataSources;
		public ArrayList OutputDataSources;
		public IAddInTask Task;
	}
}
