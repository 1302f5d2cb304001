namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A .shortcut file whose first line is the open name of another object.
	/// </summary>
	public class Shortcut : Base
	{
		private string target;

		internal Shortcut(OpenName on) : base(on.ToString(), on.ShortcutName, eNodeType.Item)
		{
			string[] lines = System.IO.File.ReadAllLines(on.FileName);
			target = lines.Length > 0 ? lines[0].Trim() : string.Empty;
		}

		public string Target
		{
			get { return target; }
		}

		/// <summary>
		/// The object the shortcut points to, or null when it is gone.
		/// </summary>
		public Base SDSObject
		{
			get { return target.Length == 0 ? null : new OpenName(target).SDSObject; }
		}
	}
}
