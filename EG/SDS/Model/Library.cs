namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A library of a server: a folder of data sets.
	/// </summary>
	public class Library : Folder
	{
		public Library(string openName, string name) : base(openName, name)
		{
		}
	}
}
