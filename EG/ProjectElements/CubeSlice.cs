namespace GARRETRA.EG.ProjectElements
{
	/// <summary>The facts of a cube written to a data file; a child of the cube.</summary>
	public class CubeSlice : Data
	{
		internal CubeSlice()
		{
		}

		public CubeSlice(Cube cube, string path) : base(path, cube.CubeName, null, null)
		{
			SetLabel(cube.Label + " slice");
			Parent = cube.ID;
			Container = cube.Container;
		}
	}
}
