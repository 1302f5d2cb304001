/*
 * The standard Edit menu commands for the active view, each paired with a Can property that says
 * whether it can run now.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IEditCommands
	{
		bool CanUndo { get; }
		bool CanRedo { get; }
		bool CanCut { get; }
		bool CanCopy { get; }
		bool CanPaste { get; }
		bool CanDelete { get; }
		bool CanSelectAll { get; }
		bool CanFind { get; }
		bool CanReplace { get; }
		bool CanShowProperties { get; }
		void Undo();
		void Redo();
		void Cut();
		void Copy();
		void Paste();
		void Delete();
		void SelectAll();
		void Find();
		void Replace();
		void ShowProperties();
	}
}
