// Stands in for Microsoft Word's automation object (Microsoft.Office.Interop.Word.Application); it keeps what it is handed in RecordFolder.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public class Application
	{
		private static string recordFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OfficeStandIn"), "Word");
		private Documents documents;
		private bool visible = false;

		public Application()
		{
			documents = new Documents();
		}

		/// <summary>
		/// Each opened file is copied here and listed in opened.txt.
		/// </summary>
		public static string RecordFolder
		{
			get
			{
				return recordFolder;
			}
			set
			{
				recordFolder = value;
			}
		}

		public Documents Documents
		{
			get
			{
				return documents;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}
	}
}
