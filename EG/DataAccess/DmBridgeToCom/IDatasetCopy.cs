namespace GARRETRA.EG.DataAccess.DmBridgeToCom
{
	/// <summary>
	/// Copies one data set to another place (a local path or a server name).
	/// </summary>
	public interface IDatasetCopy
	{
		string SourcePath
		{
			set;
		}

		string DestPath
		{
			set;
		}

		string TableName
		{
			get;
		}

		bool IsData
		{
			get;
		}

		bool Exists
		{
			get;
		}

		bool InUse
		{
			get;
		}

		void Copy();
	}
}
