// Stands in for an open Excel workbook (Microsoft.Office.Interop.Excel.Workbook).
namespace Microsoft.Office.Interop.Excel
{
	public class Workbook
	{
		private string name;
		private string fullName;

		internal Workbook(string name, string fullName)
		{
			this.name = name;
			this.fullName = fullName;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string FullName
		{
			get
			{
				return fullName;
			}
		}
	}
}
