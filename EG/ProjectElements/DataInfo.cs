namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A data set a task writes: library and member name.</summary>
	public class DataInfo
	{
		private string library;
		private string member;
		private string openName;

		public DataInfo(string library, string member)
		{
			this.library = library;
			this.member = member;
		}

		public string Library
		{
			get { return library; }
			set { library = value; }
		}

		public string Member
		{
			get { return member; }
			set { member = value; }
		}

		// The full name of the data set; LIBRARY.MEMBER unless set.
		public string OpenName
		{
			get { return openName != null ? openName : library + "." + member; }
			set { openName = value; }
		}
	}
}
