namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A project item that can be the input of a task or a query.
	/// </summary>
	public interface ICanBeInputData
	{
		bool IsSameData(ICanBeInputData other);

		/// <summary>
		/// Makes sure the data can be read (asking for credentials if needed); false if it cannot.
		/// </summary>
		bool ProtectAccessor();

		/// <summary>
		/// The data model reading the data (a DmBridge).
		/// </summary>
		object DataModel
		{
			get;
		}
	}
}
