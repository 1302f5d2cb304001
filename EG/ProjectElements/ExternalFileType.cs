/*
 * Kinds of file an ExternalFile can be; saved in projects by name, so renaming a member breaks
 * reading older projects.
 */
namespace GARRETRA.EG.ProjectElements
{
	public enum ExternalFileType
	{
		TextFile,
		GARRETRA,
		HtmlFile,
		PDFFile,
		RichTextFile,
		WordFile,
		ExcelFile,
		PowerPointFile,
		VbsFile
	}
}
