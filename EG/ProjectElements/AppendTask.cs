using System.Collections;
using System.Text;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Appends its tables, in order, into one new table.</summary>
	public class AppendTask : SubmitableElement
	{
		internal AppendTask() : base(TaskType.Append, null, null)
		{
		}

		public AppendTask(ProjectCollection project) : base(TaskType.Append, project.GetDefaultLabel("Append Table"), null)
		{
		}

		public ArrayList Tables
		{
			get { return InputData; }
		}

		/// <summary>Adds a table; the first one decides the process flow the task is in.</summary>
		public void AddTable(ICanBeInputData table)
		{
			AddInputData(table);
			if (Container == null)
			{
				Container = ((Element)table).Container;
			}
		}

		public void RemoveTable(ICanBeInputData table)
		{
			RemoveInputData(table);
		}

		public override string SubmitString
		{
			get
			{
				PrepareOutputData();
				DataInfo output = (DataInfo)ExpectedOutputData[0];
				StringBuilder sb = new StringBuilder();
				sb.Append("DATA ").Append(output.Library).Append('.').Append(output.Member).Append(";\n\tSET");
				foreach (string name in GetInputNames())
				{
					sb.Append(' ').Append(name);
				}
				sb.Append(";\nRUN;\n");
				return sb.ToString();
			}
			// The code is always made from the tables.
			set { }
		}

		protected override void PrepareOutputData()
		{
			if (ExpectedOutputData.Count == 0)
			{
				ExpectedOutputData.Add(new DataInfo("WORK", Query.MakeMemberName(Label)));
			}
		}
	}
}
