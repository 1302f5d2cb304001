/*
 * Row and column commands for a data grid, each paired with a Can property. CanReadOnly also
 * reports through its out parameter whether the data is read-only now.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IDataCommands
	{
		bool CanReadOnly(out bool isReadOnly);
		void ReadOnly();
		bool CanHideRows { get; }
		bool CanShowRows { get; }
		bool CanHoldRows { get; }
		bool CanFreeRows { get; }
		bool CanRowHeight { get; }
		bool CanAppendRow { get; }
		bool CanInsertRows { get; }
		bool CanHideColumns { get; }
		bool CanShowColumns { get; }
		bool CanHoldColumns { get; }
		bool CanFreeColumns { get; }
		bool CanColumnWidth { get; }
		bool CanInsertColumns { get; }
		void HideRows();
		void ShowRows();
		void HoldRows();
		void FreeRows();
		void RowHeight();
		void AppendRow();
		void InsertRows();
		void HideColumns();
		void ShowColumns();
		void HoldColumns();
		void FreeColumns();
		void ColumnWidth();
		void InsertColumns();
	}
}
