/*
 * Modifying a query and resetting its parameters, each with a Can property.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IQueryCommands
	{
		bool CanModify { get; }
		bool CanResetParameters { get; }
		void Modify();
		void ResetParameters();
	}
}
