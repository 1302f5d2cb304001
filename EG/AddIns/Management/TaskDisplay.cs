using System;
using System.Collections;

namespace GARRETRA.EG.AddIns.Management
{
	/// <summary>
	/// The last settings used for each kind of task, by CLSID, kept between runs (taskinfo.xml).
	/// </summary>
	[Serializable]
	public class TaskDisplay
	{
		private Hashtable lastStates = new Hashtable();

		public TaskDisplay()
		{
		}

		/// <summary>
		/// Null when the task was never saved.
		/// </summary>
		public string this[string clsid]
		{
			get
			{
				return lastStates[clsid.ToUpper()] as string;
			}
			set
			{
				lastStates[clsid.ToUpper()] = value;
			}
		}
	}
}
