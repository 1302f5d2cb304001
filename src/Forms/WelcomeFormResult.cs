namespace GARRETRA.EG.SEGuide.Forms
{
	/// <summary>
	/// What the user picked in the welcome window. NewProject comes first: closing the window
	/// without a choice starts a new project.
	/// </summary>
	public enum WelcomeFormResult
	{
		NewProject,
		NewCode,
		NewData,
		Browse,
		LastOpenProject,
		Tutorial
	}
}
