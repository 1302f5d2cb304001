/*
 * An exception that carries an ErrorType beside its message, so a caller can tell a missing
 * registration from a failed load.
 */
using System;

namespace GARRETRA.EG.AddIns
{
	public class AddInException : Exception
	{
		private ErrorType type;

		public AddInException(string message, ErrorType type) : base(message)
		{
			this.type = type;
		}

		public AddInException(string message, ErrorType type, Exception inner) : base(message, inner)
		{
			this.type = type;
		}

		public ErrorType Type
		{
			get
			{
				return type;
			}
		}
	}
}
