using System;
using System.IO;
using Interop.GARRETRAMetadata;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A file on a server or in a binder.
	/// </summary>
	public class File : Base
	{
		private string fileName;

		internal File(OpenName on) : base(on.ToString(), on.DisplayName, eNodeType.Item)
		{
			fileName = on.FileName;
		}

		/// <summary>
		/// The local path of the file.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// A .db file holds several tables.
		/// </summary>
		public bool IsDB
		{
			get { return string.Compare(Path.GetExtension(fileName), MetadataServer.DatabaseFileExtension, StringComparison.OrdinalIgnoreCase) == 0; }
		}
	}
}
