// Stands in for the error a GARRETRA metadata server call reports.
using System;

namespace Interop.GARRETRAMetadata
{
	public class MetadataServerException : Exception
	{
		private int errorCode;

		public MetadataServerException(int errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		public int ErrorCode
		{
			get { return errorCode; }
		}
	}
}
