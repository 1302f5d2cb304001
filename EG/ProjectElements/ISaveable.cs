/*
 * Contract for saving an item: flags for what it supports, default names, and Save, SaveAs and
 * SaveInProject.
 */
namespace GARRETRA.EG.ProjectElements
{
	public interface ISaveable
	{
		bool CanSave { get; }
		bool CanSaveAs { get; }
		bool CanSaveInProject { get; }
		string DefaultExtension { get; }
		string DefaultFileName { get; }
		bool Save();
		bool SaveAs(string path);
		void SaveInProject();
	}
}
