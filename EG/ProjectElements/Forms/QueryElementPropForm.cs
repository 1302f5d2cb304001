/*
 * Property dialog of a query: the base rows, the submit rows, then the full query code as one
 * value.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class QueryElementPropForm : ElementPropForm
	{
		public QueryElementPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			base.AddProperties();
			Query query = Element as Query;
			if (query == null)
			{
				return;
			}
			AddSubmitableProperties(query);
			// SubmitString can span several lines but fills a single cell.
			AddProperty("Query", query.SubmitString);
		}
	}
}
