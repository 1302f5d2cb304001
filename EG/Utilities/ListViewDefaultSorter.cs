/*
 * An IComparer for ListView.ListViewItemSorter; ListViewEx copies its presentation's column and
 * order into Column and Order.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Orders list items by the text of one column: as numbers when both are numbers, else
	/// alphabetically ignoring case.
	/// </summary>
	public class ListViewDefaultSorter : IComparer
	{
		private int column;
		private SortOrder order = SortOrder.Ascending;

		public ListViewDefaultSorter()
		{
		}

		public int Column
		{
			get
			{
				return column;
			}
			set
			{
				column = value;
			}
		}

		public SortOrder Order
		{
			get
			{
				return order;
			}
			set
			{
				order = value;
			}
		}

		public int Compare(object x, object y)
		{
			if (order == SortOrder.None)
			{
				// With SortOrder.None every pair compares equal, so items keep whatever order the
				// sort produces.
				return 0;
			}
			string a = Text((ListViewItem)x);
			string b = Text((ListViewItem)y);
			double da, db;
			int result;
			// Both texts must parse for a numeric compare: "9" sorts before "10" as numbers, but
			// "9" and "10 kg" compare as text, which puts "10 kg" first.
			if (double.TryParse(a, NumberStyles.Any, CultureInfo.CurrentCulture, out da) &&
				double.TryParse(b, NumberStyles.Any, CultureInfo.CurrentCulture, out db))
			{
				result = da.CompareTo(db);
			}
			else
			{
				result = string.Compare(a, b, true, CultureInfo.CurrentCulture);
			}
			return order == SortOrder.Descending ? -result : result;
		}

		private string Text(ListViewItem item)
		{
			// A column the item lacks counts as empty text.
			return column < item.SubItems.Count ? item.SubItems[column].Text : string.Empty;
		}
	}
}
