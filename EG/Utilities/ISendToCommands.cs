/*
 * Sending a view to mail, Excel or Word, each with a Can property.
 */
namespace GARRETRA.EG.Utilities
{
	public interface ISendToCommands
	{
		bool CanSendToMailRecipient { get; }
		bool CanSendToExcel { get; }
		bool CanSendToWord { get; }
		void SendToMailRecipient();
		void SendToExcel();
		void SendToWord();
	}
}
