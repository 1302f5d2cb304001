/*
 * Property dialog of a stored process: the base rows, whether it is running, and a line count of
 * its text when it has any.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class StoredProcessPropForm : ElementPropForm
	{
		public StoredProcessPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			base.AddProperties();
			StoredProcess sp = Element as StoredProcess;
			if (sp == null)
			{
				return;
			}
			AddProperty("Running", sp.IsRunning ? "yes" : "no");
			string code = sp.GetText();
			if (code != null)
			{
				// Counts newline-split pieces, so text without a newline counts as 1.
				AddProperty("Lines of code", code.Split('\n').Length);
			}
		}
	}
}
