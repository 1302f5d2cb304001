using System.Collections;
using System.Text;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A stored process kept by the metadata server (a .sp file in the stored process folders).
	/// </summary>
	public class StoredProcess : Base
	{
		private string fileName;
		private StoredProcessDefinition definition;
		private ArrayList parameters = new ArrayList();

		internal StoredProcess(OpenName on) : base(on.ToString(), on.DisplayName, eNodeType.Item)
		{
			fileName = on.FileName;
			definition = StoredProcessDefinition.Load(fileName);
			foreach (StoredProcessDefinition.Parameter p in definition.Parameters)
			{
				parameters.Add(new StoredProcessParameter(p.Name, p.Label, p.DefaultValue));
			}
		}

		public string ID
		{
			get { return definition.Id; }
		}

		public string Description
		{
			get { return definition.Description; }
		}

		public string Code
		{
			get { return definition.Code; }
		}

		/// <summary>
		/// The prompts (StoredProcessParameter) in their order.
		/// </summary>
		public ArrayList Parameters
		{
			get { return parameters; }
		}

		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// The code to run: one %let per prompt with the value entered, then the stored code.
		/// </summary>
		public string GetSubmitCode()
		{
			StringBuilder sb = new StringBuilder();
			foreach (StoredProcessParameter p in parameters)
			{
				sb.Append("%let ").Append(p.Name).Append('=').Append(p.Value.Replace(";", "")).Append(";\n");
			}
			sb.Append(definition.Code);
			return sb.ToString();
		}
	}
}
