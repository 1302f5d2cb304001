// Stands in for Word's Documents collection (Microsoft.Office.Interop.Word.Documents): Open records the file it is handed.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public class Documents
	{
		/// <summary>
		/// title is the name the caller gives the file (the item's label); it is kept with the copy.
		/// </summary>
		public Document Open(string fileName, string title)
		{
			if (!File.Exists(fileName))
			{
				throw new FileNotFoundException("Word cannot find the file.", fileName);
			}
			Directory.CreateDirectory(Application.RecordFolder);
			string copy = Path.Combine(Application.RecordFolder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(fileName));
			File.Copy(fileName, copy, true);
			File.AppendAllText(Path.Combine(Application.RecordFolder, "opened.txt"),
				DateTime.Now.ToString("s") + "\t" + Path.GetFullPath(fileName) + "\t" + copy + "\t" + title + Environment.NewLine);

			return new Document();
		}
	}
}
