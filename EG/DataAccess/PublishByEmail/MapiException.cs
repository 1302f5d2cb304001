using System;

namespace GARRETRA.EG.DataAccess.PublishByEmail
{
	/// <summary>
	/// The mail was not sent (the user cancelled, or the mail system failed).
	/// </summary>
	public class MapiException : Exception
	{
		public MapiException(string message) : base(message)
		{
		}

		public MapiException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
