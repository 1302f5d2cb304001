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

		/// <summary>
		/// PROC IMPORT of the file into a WORK data set named after it; data that is already a
		/// data set in a library is copied with a DATA step.
		/// </summary>
		public override string SubmitString
		{
			get
			{
				string[] inputs = GetInputNames();
				if (inputs.Length == 0)
				{
					return string.Empty;
				}
				object input = InputData.Count > 0 ? InputData[0] : null;
				Data data = input is ShortCutToData ? ((ShortCutToData)input).ReferenceElement as Data
					: input is OutputData ? ((OutputData)input).DataSet : input as Data;
				bool dataSet = data != null && data.Library != null && data.Member != null;
				if (ExpectedOutputData.Count == 0)
				{
					int bar = inputs[0].LastIndexOf('|');
					string name = dataSet ? data.Member : bar >= 0 ? inputs[0].Substring(bar + 1) : System.IO.Path.GetFileNameWithoutExtension(inputs[0]);
					ExpectedOutputData.Add(new DataInfo("WORK", Query.MakeMemberName(name)));
				}
				DataInfo output = (DataInfo)ExpectedOutputData[0];
				if (dataSet)
				{
					return "DATA " + output.OpenName + ";\n\tSET " + inputs[0] + ";\nRUN;\n";
				}
				return "PROC IMPORT DATAFILE=\"" + inputs[0] + "\" OUT=" + output.OpenName + " REPLACE;\nRUN;\n";
			}
			// The code is always made from the input.
			set { }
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
