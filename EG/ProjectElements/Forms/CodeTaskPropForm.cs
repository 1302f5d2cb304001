/*
 * Property dialog of a code task: the base rows, the submit rows, then whether it is embedded or
 * read-only and how many lines its code has.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class CodeTaskPropForm : ElementPropForm
	{
		public CodeTaskPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			base.AddProperties();
			CodeTask task = Element as CodeTask;
			if (task == null)
			{
				return;
			}
			AddSubmitableProperties(task);
			AddProperty("Embedded in project", task.Embedded ? "yes" : "no");
			AddProperty("Read-only", task.IsReadOnly ? "yes" : "no");
			string code = task.SubmitString;
			// Counts newline-split pieces, for example "a\nb" gives 2, "" gives 1 and null gives
			// 0.
			AddProperty("Lines of code", code == null ? 0 : code.Split('\n').Length);
		}
	}
}
