/*
 * Property dialog for any task: the base rows, plus the submit rows when the element is a
 * SubmitableElement.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class TaskPropForm : ElementPropForm
	{
		public TaskPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			base.AddProperties();
			SubmitableElement task = Element as SubmitableElement;
			if (task != null)
			{
				AddSubmitableProperties(task);
			}
		}
	}
}
