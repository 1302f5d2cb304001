/*
 * Exception for errors about project elements, carrying an ElementExceptionType and, when given,
 * the element concerned. The shorter constructors pass null for the element and the inner
 * exception.
 */
using System;

namespace GARRETRA.EG.ProjectElements
{
	public class ElementException : Exception
	{
		private ElementExceptionType type;
		private Element element;

		public ElementException(ElementExceptionType type, string message) : this(type, message, null, null)
		{
		}

		public ElementException(ElementExceptionType type, string message, Element element) : this(type, message, element, null)
		{
		}

		/// <summary>
		/// Both other constructors end here; inner becomes InnerException.
		/// </summary>
		public ElementException(ElementExceptionType type, string message, Element element, Exception inner) : base(message, inner)
		{
			this.type = type;
			this.element = element;
		}

		public ElementExceptionType Type
		{
			get { return type; }
		}

		// The element the error is about; for AlreadyMember the one already in the project.
		public Element EGElement
		{
			get { return element; }
		}
	}
}
