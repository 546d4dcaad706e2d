/*
 * A layer for a collapsed resource that hands its height, padding and cells to the base and always
 * reports itself as not expanded.
 */
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	#region CollapsedCellsLayerInfo
	public class CollapsedCellsLayerInfo : CellsLayerInfo {
		public CollapsedCellsLayerInfo(int collapsedResourceHeight, int bottomPadding, VisuallyContinuousCellsInfo cells) : base(collapsedResourceHeight, bottomPadding, cells) { }
		internal override bool IsExpanded { get { return false; } }
	}
	#endregion
}
