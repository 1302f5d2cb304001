/*
 * Fallback property dialog: the base rows, the submit rows when the element can be submitted, and
 * a line count of its text when it has any.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class GenericElementPropForm : ElementPropForm
	{
		public GenericElementPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			base.AddProperties();
			if (Element is SubmitableElement)
			{
				AddSubmitableProperties((SubmitableElement)Element);
			}
			string text = Element.GetText();
			if (text != null)
			{
				// Counts newline-split pieces, so text without a newline counts as 1.
				AddProperty("Lines", text.Split('\n').Length);
			}
		}
	}
}
