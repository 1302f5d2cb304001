namespace GARRETRA.EG.ProjectElements
{
	/// <summary>One step of a process flow run: the element to run.</summary>
	public class Process
	{
		private Element element;

		public Process(Element element)
		{
			this.element = element;
		}

		public Element Element
		{
			get { return element; }
		}
	}
}
