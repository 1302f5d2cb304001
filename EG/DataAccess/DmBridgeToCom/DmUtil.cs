using System;
using System.IO;

namespace GARRETRA.EG.DataAccess.DmBridgeToCom
{
	/// <summary>
	/// File services of the data manager (DmBridge.GetSASDMUtil()).
	/// </summary>
	public class DmUtil
	{
		public const int NotUsed = 0;
		public const int InUse = 1;
		public const int Exists = 2;

		/// <summary>
		/// InUse when the destination is open elsewhere, Exists when it is there, else NotUsed.
		/// </summary>
		public int IsFileUsed(DmBridge source, string destPath)
		{
			string path = DmBridge.LocalFile(destPath);
			if (path == null || !File.Exists(path))
			{
				return NotUsed;
			}
			try
			{
				using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				{
				}
				return Exists;
			}
			catch (IOException)
			{
				return InUse;
			}
			catch (UnauthorizedAccessException)
			{
				return InUse;
			}
		}

		/// <summary>
		/// Writes the source's rows to destPath in the format its extension names; throws on
		/// failure, with the reason also in message.
		/// </summary>
		public void CopyDataSet2(DmBridge source, string destPath, out string message)
		{
			message = null;
			try
			{
				source.SaveAs(destPath);
			}
			catch (Exception e)
			{
				message = e.Message;
				throw;
			}
		}
	}
}
