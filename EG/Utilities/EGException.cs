/*
 * An exception that carries an EGExceptionType, so callers can tell a cancelled task from a
 * general failure without reading the message.
 */
using System;

namespace GARRETRA.EG.Utilities
{
	public class EGException : Exception
	{
		private EGExceptionType exceptionType;

		public EGException(string message, EGExceptionType exceptionType) : base(message)
		{
			this.exceptionType = exceptionType;
		}

		public EGException(string message, EGExceptionType exceptionType, Exception inner) : base(message, inner)
		{
			this.exceptionType = exceptionType;
		}

		public EGExceptionType ExceptionType
		{
			get
			{
				return exceptionType;
			}
		}
	}
}
