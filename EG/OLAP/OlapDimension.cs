namespace GARRETRA.EG.OLAP
{
	/// <summary>
	/// A dimension of a cube: its levels from the top down (each a column of the facts).
	/// </summary>
	public class OlapDimension
	{
		private string name;
		private string[] levels;

		public OlapDimension(string name, string[] levels)
		{
			this.name = name;
			this.levels = levels;
		}

		public string Name
		{
			get { return name; }
		}

		public string[] Levels
		{
			get { return levels; }
		}
	}
}
