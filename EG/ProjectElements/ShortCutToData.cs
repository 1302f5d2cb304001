/*
 * Lets a shortcut act as the Data element it refers to: each input-data, save and export member
 * forwards to the Data found through ReferenceElement. After loading, Resolve registers the
 * shortcut with that Data, and OnRemoved unregisters it, so the Data tracks the shortcuts that
 * point at it.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Shows a project's data item in a process flow; acts as the data it refers to.</summary>
	public class ShortCutToData : ShortCutToElement, ICanBeInputData, ISaveable, IExportable
	{
		internal ShortCutToData()
		{
		}

		public ShortCutToData(Data data, string container) : base(data, container)
		{
		}

		private Data Data
		{
			get { return ReferenceElement as Data; }
		}

		public bool IsSameData(ICanBeInputData other)
		{
			return Data != null && Data.IsSameData(other);
		}

		public bool ProtectAccessor()
		{
			return Data != null && Data.ProtectAccessor();
		}

		public object DataModel
		{
			get { return Data == null ? null : Data.DataModel; }
		}

		public bool CanSave
		{
			get { return Data != null && Data.CanSave; }
		}

		/// <summary>
		/// With no referenced Data there is nothing to write, so the save reports success.
		/// </summary>
		public bool Save()
		{
			return Data == null || Data.Save();
		}

		public bool CanSaveAs
		{
			get { return Data != null; }
		}

		public bool SaveAs(string path)
		{
			return Data.SaveAs(path);
		}

		public bool CanSaveInProject
		{
			get { return false; }
		}

		public void SaveInProject()
		{
		}

		public string DefaultExtension
		{
			get { return Data.DefaultExtension; }
		}

		public string DefaultFileName
		{
			get { return Data.DefaultFileName; }
		}

		public void Export(string path)
		{
			Data.Export(path);
		}

		protected override string GetSendFile(string folder, string host)
		{
			return Data.ExportCopy(folder, host);
		}

		internal override void OnRemoved(ProjectCollection pc)
		{
			if (Data != null)
			{
				Data.RemoveShortCut(this);
			}
		}

		internal override void Resolve(ProjectCollection pc)
		{
			// This call must come first: it turns the saved reference ID into ReferenceElement,
			// which Data reads.
			base.Resolve(pc);
			if (Data != null)
			{
				Data.AddShortCut(this, pc);
			}
		}
	}
}
