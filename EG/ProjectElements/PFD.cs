namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A process flow: elements whose Container is its ID are drawn in it.</summary>
	public class PFD : Element
	{
		internal PFD() : base(ElementType.ProcessFlow, null, null)
		{
		}

		public PFD(string label, string projectId) : base(ElementType.ProcessFlow, label, projectId)
		{
		}
	}
}
