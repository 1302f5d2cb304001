using System.Collections;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A header of XPTaskListCtl and the links under it.
	/// </summary>
	public class XPTaskHeader
	{
		private string text;
		private ArrayList links = new ArrayList();

		public XPTaskHeader(string text)
		{
			this.text = text;
		}

		public string Text
		{
			get
			{
				return text;
			}
		}

		public ArrayList Links
		{
			get
			{
				return links;
			}
		}
	}
}
