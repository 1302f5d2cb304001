/*
 * Hands a byte count to handlers; a handler sets Cancel to true to ask that the download be
 * stopped.
 */
using System;

namespace GARRETRA.EG.ProjectElements
{
	public class DownloadCancelEventArgs : EventArgs
	{
		private long bytes;
		private bool cancel;

		public DownloadCancelEventArgs(long bytes)
		{
			this.bytes = bytes;
		}

		public long Bytes
		{
			get { return bytes; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}
}
