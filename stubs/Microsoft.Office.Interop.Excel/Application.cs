// Stands in for Microsoft Excel's automation object (Microsoft.Office.Interop.Excel.Application); it keeps what it is handed in RecordFolder.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
	public class Application
	{
		private static string recordFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OfficeStandIn"), "Excel");
		private Workbooks workbooks;
		private bool visible = false;

		public Application()
		{
			workbooks = new Workbooks();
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

		public Workbooks Workbooks
		{
			get
			{
				return workbooks;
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
