/*
 * Holds one reference found in a formula: the referenced cell range, whether it is marked as
 * crossing, the corners that describe it, and whether it came from a multi-sheet 3D span. All
 * fields are readonly. Moving a reference to another cell therefore yields a new wrapper rather
 * than a changed one.
 */
#region USINGS
using System;
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region CellrangeReferenceWrapper
	public class CellrangeReferenceWrapper {
		readonly Corners corners;
		readonly bool hasCrossing;
		readonly bool is3D;
		readonly CellRange range;
		public CellrangeReferenceWrapper(CellRange range, bool hasCrossing, Corners corners, bool is3D) {
			this.range = range;
			this.hasCrossing = hasCrossing;
			this.corners = corners;
			this.is3D = is3D;
		}
		public CellRange Range { get { return this.range; } }
		public bool HasCrossing { get { return this.hasCrossing; } }
		public Corners Corners { get { return this.corners; } }
		public bool IsRelative { get { return this.corners.IsRelative; } }
		public bool Is3D { get { return this.is3D; } }
		public override string ToString() {
			string ret;
			if(corners.IsRelative)
				ret = $"Relative reference on {range} ";
			else
				ret = $"Reference on {range} ";
			if (this.hasCrossing)
				ret += "with crossing";
			return ret ;
		}
		/// <summary>
		/// Only relative references move. The corners are cloned before shifting so this wrapper
		/// keeps its own. The range is then rebuilt from the shifted corners on the same worksheet.
		/// An absolute reference returns this same instance.
		/// </summary>
		public CellrangeReferenceWrapper GetShiftedCopyIfRelative(CellKey cellKey) {
			if(IsRelative) {
				Corners shiftedCorners = this.corners.Clone();
				shiftedCorners.ShiftByCellPosition(cellKey);
				return new CellrangeReferenceWrapper(shiftedCorners.ToCellRange(this.range.Worksheet), this.hasCrossing, shiftedCorners, this.Is3D);
			}
			else
				return this;
		}
	}
	#endregion
}
