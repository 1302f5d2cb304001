/*
 * Keeps the sort column and order in a ListViewPresentation and copies them into the
 * ListViewDefaultSorter whenever either object is replaced or a header is clicked. Clicking a
 * header sorts only when a sorter is set.
 */
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A ListView that sorts by the clicked column (a second click reverses the order) and can
	/// mirror itself for right-to-left cultures.
	/// </summary>
	public class ListViewEx : ListView
	{
		private ListViewDefaultSorter sorter;
		private ListViewPresentation presentation;
		private bool mirrored;

		public ListViewEx()
		{
		}

		public ListViewDefaultSorter Sorter
		{
			get
			{
				return sorter;
			}
			set
			{
				sorter = value;
				// The column and order are copied before ListViewItemSorter is assigned, because
				// the assignment sorts at once.
				ApplyPresentation();
				ListViewItemSorter = value;
			}
		}

		public ListViewPresentation Presentation
		{
			get
			{
				return presentation;
			}
			set
			{
				presentation = value;
				ApplyPresentation();
			}
		}

		public bool Mirrored
		{
			get
			{
				return mirrored;
			}
			set
			{
				mirrored = value;
				RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				// RightToLeftLayout mirrors the whole control but takes effect only with
				// RightToLeft set, so both change together.
				RightToLeftLayout = value;
			}
		}

		private void ApplyPresentation()
		{
			if (sorter != null && presentation != null)
			{
				sorter.Column = presentation.SortColumn;
				sorter.Order = presentation.SortOrder;
			}
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			if (sorter == null)
			{
				return;
			}
			if (presentation == null)
			{
				// Without a presentation, the first click creates one named after the control,
				// sorting that column in ascending order.
				presentation = new ListViewPresentation(Name, e.Column, SortOrder.Ascending);
			}
			else if (presentation.SortColumn == e.Column)
			{
				presentation.SortOrder = presentation.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				presentation.SortColumn = e.Column;
				presentation.SortOrder = SortOrder.Ascending;
			}
			ApplyPresentation();
			Sort();
		}
	}
}
