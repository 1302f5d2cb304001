namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A script file, edited as text.</summary>
	public class VBSFile : ExternalFile
	{
		internal VBSFile()
		{
		}

		public VBSFile(string fileName, string container) : base(fileName, ExternalFileType.VbsFile, container)
		{
		}
	}
}
