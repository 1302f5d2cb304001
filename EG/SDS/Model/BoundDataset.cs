namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A data set bound to a library through metadata; the stand-in server lists none.
	/// </summary>
	public class BoundDataset : Dataset
	{
		internal BoundDataset(OpenName on) : base(on)
		{
		}
	}
}
