namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// What FODSelectorForm is asked for: a place to save to, or a place to open data or a project from.
	/// </summary>
	public enum ModeType
	{
		SAVE,
		Open,
		OpeningProject
	}
}
