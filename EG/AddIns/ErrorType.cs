/*
 * The kinds of failure that an AddInException reports through its Type property.
 */
namespace GARRETRA.EG.AddIns
{
	public enum ErrorType
	{
		Unknown,
		NotRegistered,
		LoadFailed,
		NetConnect
	}
}
