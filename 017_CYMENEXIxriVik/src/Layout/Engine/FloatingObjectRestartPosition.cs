/*
 * Holds a box together with restart data: a model position, an optional vertical position, a
 * table-restart flag, and page area, column and column count values that start at -1.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region FloatingObjectRestartPosition
	public class FloatingObjectRestartPosition {
		public FloatingObjectRestartPosition(Box box) {
			this.Box = box;
		}
		#region Properties
		public DocumentModelPosition LogicalPosition { get; set; }
		public int? VerticalPosition { get; set; }
		public Box Box { get; }
		public bool ForceRestartTable { get; set; }
		public int TargetPageAreaIndex { get; set; } = -1;
		public int TargetColumnIndex { get; set; } = -1;
		public int ColumnCount { get; set; } = -1;
		#endregion
	}
	#endregion
}
