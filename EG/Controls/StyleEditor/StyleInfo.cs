namespace GARRETRA.EG.Controls.StyleEditor
{
	/// <summary>
	/// One style sheet for HTML results: its name, where it is, and whether it is built in.
	/// </summary>
	public class StyleInfo
	{
		private string name;
		private string url;
		private StyleFinder.eCategory category;

		public StyleInfo(string name, string url, StyleFinder.eCategory category)
		{
			this.name = name == null ? "" : name;
			this.url = url == null ? "" : url;
			this.category = category;
		}

		public string Name
		{
			get { return name; }
		}

		public string URL
		{
			get { return url; }
		}

		public StyleFinder.eCategory Category
		{
			get { return category; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
