/*
 * Exception the model throws for a failed lookup, reach or log-in, carrying an eErrorCodes value
 * that callers can test besides the message.
 */
using System;

namespace GARRETRA.EG.SDS
{
	public class SDSException : Exception
	{
		private eErrorCodes errorCode;

		public SDSException(eErrorCodes errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		public SDSException(eErrorCodes errorCode, string message, Exception inner) : base(message, inner)
		{
			this.errorCode = errorCode;
		}

		public eErrorCodes ErrorCode
		{
			get { return errorCode; }
		}
	}
}
