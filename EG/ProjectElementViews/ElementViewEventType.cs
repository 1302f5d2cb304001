/*
 * Requests a view raises for its element through ElementViewEvent.
 */
namespace GARRETRA.EG.ProjectElementViews
{
	public enum ElementViewEventType
	{
		Save,
		SaveAs,
		Export,
		Mail,
		Office,
		Word,
		EditProperties,
		Run,
		RunCode,
		SelectCodeServer
	}
}
