// Stands in for an open Word document (Microsoft.Office.Interop.Word.Document).
namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		internal Document()
		{
		}
	}
}
