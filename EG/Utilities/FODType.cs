namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The place FODSelectorForm offers; servers and binders are one choice.
	/// </summary>
	public enum FODType
	{
		LocalComputer,
		GARRETRAServer,
		Project,
		Exchange,
		ODBC,
		OLEDB,
		OLAPCube
	}
}
