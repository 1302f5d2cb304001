// Stands in for an open Excel workbook (Microsoft.Office.Interop.Excel.Workbook).
namespace Microsoft.Office.Interop.Excel
{
	public class Workbook
	{
		internal Workbook()
		{
		}
	}
}
