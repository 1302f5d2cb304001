namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Where an error shown in UtilErrorDialog came from.
	/// </summary>
	public enum EExceptionType
	{
		FATAL,
		EXT_CATCH,
		CurrentMethod,
		Format,
		Exported,
		Interact,
		SDS,
		EGuide,
		VBScript,
		RES_USER_VISIBLE_ERROR_EXCEPTION
	}
}
