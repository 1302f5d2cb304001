using System;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// The Import Data task: reads input data, or the external file that is its Parent, into a
	/// data set.
	/// </summary>
	public class ImportTask : EGTask
	{
		public static readonly Guid ImportTaskGuid = new Guid("4d21eaae-0261-407d-a753-e31808b33896");

		internal ImportTask()
		{
		}

		/// <param name="parent">the data or external file to import, or null to pick it later</param>
		public ImportTask(Element parent, string container, ProjectCollection project) : base(ImportTaskGuid, container, project)
		{
			if (parent is GARRETRA.EG.Utilities.ICanBeInputData)
			{
				AddInputData((GARRETRA.EG.Utilities.ICanBeInputData)parent);
			}
			else if (parent != null)
			{
				Parent = parent.ID;
			}
		}

		protected override string[] GetInputNames()
		{
			ExternalFile file = InputData.Count == 0 && ProjectCollection != null ? ProjectCollection.GetElement(Parent) as ExternalFile : null;
			if (file != null)
			{
				return new string[] { file.FileName };
			}
			return base.GetInputNames();
		}
	}
}
