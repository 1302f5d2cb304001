using System;
using System.Windows.Forms;

namespace GARRETRA.EG.SEGuide
{
	/// <summary>
	/// The task list by name: an item is dragged as its task Guid, so a process flow or project
	/// tree can take the drop and invoke the task.
	/// </summary>
	public class TaskDragListView : GARRETRA.EG.Utilities.ListViewEx
	{
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			ListViewItem item = e.Item as ListViewItem;
			if (item != null && item.Tag is Guid)
			{
				DoDragDrop(item.Tag, DragDropEffects.Copy);
			}
		}
	}
}
