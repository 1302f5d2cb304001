namespace GARRETRA.EG.SDS.Metadata
{
	/// <summary>
	/// A repository of the metadata server; connected when its folders can be reached.
	/// </summary>
	public class Repository : IRepository
	{
		public enum eType
		{
			Server,
			Binder,
			StoredProcess
		}

		private string name;
		private bool connected;

		public Repository(string name, bool connected)
		{
			this.name = name;
			this.connected = connected;
		}

		public string Name
		{
			get { return name; }
		}

		public bool IsConnected
		{
			get { return connected; }
		}
	}
}
