/*
 * Contract for items that can be written out to a path, with a default extension and file name to
 * offer.
 */
namespace GARRETRA.EG.ProjectElements
{
	public interface IExportable
	{
		string DefaultExtension { get; }
		string DefaultFileName { get; }
		void Export(string path);
	}
}
