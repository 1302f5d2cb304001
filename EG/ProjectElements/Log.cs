namespace GARRETRA.EG.ProjectElements
{
	/// <summary>The log of a run, a child of the element that ran.</summary>
	public class Log : TextElement
	{
		internal Log() : base(ElementType.Log, null, null)
		{
		}

		public Log(Element parent) : base(ElementType.Log, "Log", parent.Container)
		{
			Parent = parent.ID;
		}

		public override string DefaultExtension
		{
			get { return ".log"; }
		}
	}
}
