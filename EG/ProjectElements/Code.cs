namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Code a task generated and submitted; read-only, a child of the task.</summary>
	public class Code : TextElement
	{
		internal Code() : base(ElementType.Code, null, null)
		{
		}

		public Code(SubmitableElement parent, string code) : base(ElementType.Code, "Code", parent.Container)
		{
			base.Parent = parent.ID;
			Text = code;
		}

		public new SubmitableElement Parent
		{
			get { return ParentElement as SubmitableElement; }
		}

		public override string DefaultExtension
		{
			get { return ".garretra"; }
		}
	}
}
