/*
 * Exposes the path of an element's file on this machine.
 */
namespace GARRETRA.EG.ProjectElements
{
	public interface IFileElement
	{
		string LocalFilePath { get; }
	}
}
