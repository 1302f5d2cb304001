namespace GARRETRA.EG.ProjectElements
{
	/// <summary>The detail rows behind a cube cell, kept as a data file (read from project files).</summary>
	public class CubeDetail : Data
	{
		internal CubeDetail()
		{
		}
	}
}
