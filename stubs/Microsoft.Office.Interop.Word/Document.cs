// Stands in for an open Word document (Microsoft.Office.Interop.Word.Document).
namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		private string name;
		private string fullName;

		internal Document(string name, string fullName)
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
