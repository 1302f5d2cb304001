/*
 * Declares one method that creates a DmBridge data model.
 */
using GARRETRA.EG.DataAccess.DmBridgeToCom;

namespace GARRETRA.EG.ProjectElements
{
	public interface IDataModelFactory
	{
		DmBridge CreateDataModel();
	}
}
