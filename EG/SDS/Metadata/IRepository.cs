/*
 * A named metadata repository and whether it is connected.
 */
namespace GARRETRA.EG.SDS.Metadata
{
	public interface IRepository
	{
		string Name
		{
			get;
		}

		bool IsConnected
		{
			get;
		}
	}
}
