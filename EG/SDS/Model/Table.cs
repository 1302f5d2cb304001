namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A table inside a .db file on the server.
	/// </summary>
	public class Table : Base
	{
		private string fileName;

		internal Table(OpenName on) : base(on.ToString(), on.TableName, eNodeType.Item)
		{
			fileName = on.FileName;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public string TableName
		{
			get { return Name; }
		}
	}
}
