/*
 * Signature of handlers that are asked for a protected data set's password.
 */
namespace GARRETRA.EG.DataAccess.Credentials
{
	public delegate void DatasetPromptEventHandler(object reserved, DatasetPromptEventArgs e);
}
