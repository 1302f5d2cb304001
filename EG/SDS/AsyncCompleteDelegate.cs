using GARRETRA.EG.SDS.Model;

namespace GARRETRA.EG.SDS
{
	/// <summary>
	/// Raised on a worker thread with the Collection whose AsyncRefresh has finished.
	/// </summary>
	public delegate void AsyncCompleteDelegate(Base sdsObject);
}
