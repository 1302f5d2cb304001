/*
 * Exception carrying a message and an optional inner cause; ViewFiles throws it.
 */
using System;

namespace GARRETRA.EG.ProjectElementViews
{
	public class ViewException : Exception
	{
		public ViewException(string message) : base(message)
		{
		}

		public ViewException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
