using System.Collections;
using System.Globalization;
using System.Xml;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A query of its input tables: the query builder sets the columns, the filter and the code
	/// (QueryCode), which makes the table OutputName.
	/// </summary>
	public class Query : SubmitableElement
	{
		private ArrayList selectedColumns = new ArrayList();
		private string filter = string.Empty;
		private string queryCode = string.Empty;

		internal Query() : base(TaskType.Query, null, null)
		{
		}

		public Query(string name, ProjectCollection project, string container) : base(TaskType.Query, name, container)
		{
			PrepareOutputData();
		}

		/// <summary>Throws OpenDataError if the data cannot be read.</summary>
		public override void AddInputData(ICanBeInputData data)
		{
			if (data == null || !data.ProtectAccessor())
			{
				throw new ElementException(ElementExceptionType.OpenDataError, "The data cannot be opened.", data as Element);
			}
			base.AddInputData(data);
		}

		public ArrayList SelectedColumns
		{
			get { return selectedColumns; }
			set
			{
				selectedColumns = value == null ? new ArrayList() : value;
				Modified();
			}
		}

		/// <summary>A WHERE expression, or empty.</summary>
		public string Filter
		{
			get { return filter; }
			set
			{
				filter = value == null ? string.Empty : value;
				Modified();
			}
		}

		public string QueryCode
		{
			get { return queryCode; }
			set
			{
				queryCode = value == null ? string.Empty : value;
				Modified();
			}
		}

		public override string SubmitString
		{
			get { return queryCode; }
			set { QueryCode = value; }
		}

		/// <summary>The table the query makes, LIBRARY.MEMBER.</summary>
		public string OutputName
		{
			get
			{
				PrepareOutputData();
				DataInfo info = (DataInfo)ExpectedOutputData[0];
				return info.Library + "." + info.Member;
			}
		}

		public string LibrefString
		{
			get
			{
				PrepareOutputData();
				return ((DataInfo)ExpectedOutputData[0]).Library;
			}
		}

		/// <summary>The IDs of the output data the query's runs made.</summary>
		public ArrayList OutputDataList
		{
			get
			{
				ArrayList ids = new ArrayList();
				foreach (Element e in GetResults())
				{
					if (e is OutputData)
					{
						ids.Add(e.ID);
					}
				}
				return ids;
			}
		}

		protected override void PrepareOutputData()
		{
			if (ExpectedOutputData.Count == 0)
			{
				ExpectedOutputData.Add(new DataInfo("WORK", MakeMemberName(Label)));
			}
		}

		// A data set name: letters, digits and underscores, not starting with a digit.
		internal static string MakeMemberName(string label)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in label.ToUpper(CultureInfo.InvariantCulture))
			{
				sb.Append(char.IsLetterOrDigit(c) && c < 128 ? c : '_');
			}
			if (sb.Length == 0 || char.IsDigit(sb[0]))
			{
				sb.Insert(0, '_');
			}
			return sb.Length > 32 ? sb.ToString(0, 32) : sb.ToString();
		}

		protected override void WriteProperties(XmlWriter w)
		{
			base.WriteProperties(w);
			WriteList(w, "SelectedColumns", selectedColumns);
			WriteValue(w, "Filter", filter);
			WriteValue(w, "QueryCode", queryCode);
		}

		protected override void ReadProperties(XmlElement x)
		{
			base.ReadProperties(x);
			selectedColumns = ReadList(x, "SelectedColumns");
			filter = ReadValue(x, "Filter");
			queryCode = ReadValue(x, "QueryCode");
			if (filter == null) filter = string.Empty;
			if (queryCode == null) queryCode = string.Empty;
		}
	}
}
