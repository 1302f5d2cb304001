/*
 * Commands for a cube view: drilling, expanding, pivoting, filtering and its views. CanViewGraph
 * and CanViewCubeViewManager also report their checked state; IsolateMember, ExcludeMember and
 * ExceptionHilights have no Can property.
 */
namespace GARRETRA.EG.Utilities
{
	public interface IMDDBCommands
	{
		bool CanDrillUp { get; }
		bool CanDrillDown { get; }
		bool CanExpand { get; }
		bool CanCollapse { get; }
		bool CanLayout { get; }
		bool CanCreateMeasure { get; }
		bool CanPivot { get; }
		bool CanFilter { get; }
		bool CanBookMark { get; }
		bool CanViewMDX { get; }
		bool CanViewGraph(out bool isChecked);
		bool CanViewCubeViewManager(out bool isChecked);
		void DrillDown();
		void DrillUp();
		void Expand();
		void Collapse();
		void BookMark();
		void ExceptionHilights();
		void Pivot();
		void Layout();
		void IsolateMember();
		void ExcludeMember();
		void Filter();
		void ViewMDX();
		void CreateMeasure();
		void ViewGraph();
		void ViewCubeViewManager();
	}
}
