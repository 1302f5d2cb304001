/*
 * Signature of handlers that are asked for a log-in and fill in the arguments.
 */
namespace GARRETRA.EG.DataAccess.Credentials
{
	public delegate void PromptEventHandler(object reserved, PromptEventArgs e);
}
