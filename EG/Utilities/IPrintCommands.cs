/*
 * Page setup, preview and printing for a view; Print takes the printer settings to use.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IPrintCommands
	{
		bool CanPageSetup { get; }
		bool CanPrintPreview { get; }
		bool CanPrint { get; }
		void PageSetup();
		void PrintPreview();
		void Print(System.Drawing.Printing.PrinterSettings settings);
	}
}
