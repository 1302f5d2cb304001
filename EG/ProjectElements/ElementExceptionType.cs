/*
 * Kinds of ElementException, so callers can tell failures apart without reading the message.
 */
namespace GARRETRA.EG.ProjectElements
{
	public enum ElementExceptionType
	{
		Unknown,
		AlreadyMember,
		FileExists,
		FileNameIsDead,
		BadSyntax,
		OpenDataError,
		ProjectElementNotFound,
		OpenProjectFailed,
		InvalidProjectFile,
		MigrationVersionTooLow,
		ProjectCollectionAlreadyEnded
	}
}
