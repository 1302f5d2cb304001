using System.Windows.Forms;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// How a list is shown: its name, the column it is sorted by and the order.
	/// </summary>
	public class ListViewPresentation
	{
		private string name;
		private int sortColumn;
		private SortOrder sortOrder;

		public ListViewPresentation(string name, int sortColumn, SortOrder sortOrder)
		{
			this.name = name;
			this.sortColumn = sortColumn;
			this.sortOrder = sortOrder;
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public int SortColumn
		{
			get
			{
				return sortColumn;
			}
			set
			{
				sortColumn = value;
			}
		}

		public SortOrder SortOrder
		{
			get
			{
				return sortOrder;
			}
			set
			{
				sortOrder = value;
			}
		}
	}
}
