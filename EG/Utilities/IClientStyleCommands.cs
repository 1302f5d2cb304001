/*
 * A view's support for a style reference, and the reference itself.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IClientStyleCommands
	{
		bool SupportsClientStyle { get; }
		string StyleReference { get; set; }
	}
}
