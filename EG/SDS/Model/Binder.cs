namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A binder: a folder of files kept by the metadata server.
	/// </summary>
	public class Binder : Folder
	{
		public Binder(string openName, string name) : base(openName, name)
		{
		}
	}
}
