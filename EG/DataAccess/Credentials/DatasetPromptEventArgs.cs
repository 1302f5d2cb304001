namespace GARRETRA.EG.DataAccess.Credentials
{
	/// <summary>
	/// A request for the password of a protected data set; Target is the data set name.
	/// </summary>
	public class DatasetPromptEventArgs : PromptEventArgs
	{
		public DatasetPromptEventArgs(string datasetName) : base(datasetName, string.Empty)
		{
		}
	}
}
