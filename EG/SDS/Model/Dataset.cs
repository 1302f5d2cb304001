/*
 * Describes one data set of a server library built from a parsed OpenName. Server and the
 * upper-cased library come from the first two name parts; Member is the base Name, which is the
 * upper-cased DatasetName.
 */
namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A data set (member) of a server library.
	/// </summary>
	public class Dataset : Base
	{
		private string server;
		private string library;
		private string fileName;

		internal Dataset(OpenName on) : base(on.ToString(), on.DatasetName.ToUpperInvariant(), eNodeType.Item)
		{
			server = on.Parts[0];
			library = on.Parts[1].ToUpperInvariant();
			fileName = on.FileName;
		}

		public string Server
		{
			get { return server; }
		}

		public string Library
		{
			get { return library; }
		}

		public string Member
		{
			get { return Name; }
		}

		public string FileName
		{
			get { return fileName; }
		}
	}
}
