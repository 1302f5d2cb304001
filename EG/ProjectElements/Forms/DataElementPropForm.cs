using System.Data;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	// Data properties: the number of rows and the columns. They come from the open data view
	// when there is one, else the data is read.
	public class DataElementPropForm : ElementPropForm
	{
		private ProjectElementViews.DataView view;

		public DataElementPropForm(Element element, EGOptions options, ProjectElementViews.DataView view)
			: base(element, options)
		{
			this.view = view;
			AddDataProperties();
		}

		private void AddDataProperties()
		{
			DataTable table = null;
			if (view != null)
			{
				table = view.Table;
			}
			else
			{
				ICanBeInputData data = Element as ICanBeInputData;
				DmBridge bridge = data == null ? null : data.DataModel as DmBridge;
				if (bridge != null)
				{
					table = bridge.ReadTable();
				}
			}
			if (table == null)
			{
				return;
			}
			AddProperty("Rows", table.Rows.Count);
			AddProperty("Columns", table.Columns.Count);
			foreach (DataColumn column in table.Columns)
			{
				AddProperty("Column " + column.ColumnName, column.DataType.Name);
			}
		}
	}
}
