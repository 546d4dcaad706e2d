/*
 * Limits border property changes to the right edge of a range. The full enumeration yields every
 * cell in the last column. The existing-cells enumeration wraps the range's enumerator and keeps
 * only cells whose column offset from the top-left equals width minus one. Sheet-wide changes are
 * applied by column interval.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region RightRangeSideCellsEnumeratorAdapter
	public class RightRangeSideCellsEnumeratorAdapter : RangeSideCellsEnumeratorAdapter {
		readonly int lastRelativeColumnIndex;
		public RightRangeSideCellsEnumeratorAdapter(IEnumerator<ICellBase> innerEnumerator, int lastRelativeColumnIndex, CellPosition topLeft)
			: base(innerEnumerator, topLeft) {
			this.lastRelativeColumnIndex = lastRelativeColumnIndex;
		}
		protected override bool ConditionForValidCells(ICellBase current, CellPosition topLeft) {
			return current.ColumnIndex - topLeft.Column == lastRelativeColumnIndex;
		}
	}
	#endregion
	#region RightRangeSidePropertyAccessorBase
	public abstract class RightRangeSidePropertyAccessorBase<T> : RangeBordersPropertyAccessor<T> {
		protected RightRangeSidePropertyAccessorBase(CellRangeBase range)
			: base(range) {
		}

		protected internal override IEnumerable<ICellBase> GetRangeCellForModifyEnumerator(CellRange range) {
			// Zero-based relative index of the last column; for a range three wide this is 2.
			int columnIndex = range.Width - 1;
			int firstRelativeRow = 0;
			int lastRelativeRow = range.Height;
			// Visits rows 0 to Height-1. For a range 3 wide and 2 high, this yields relative cells
			// (2,0) and (2,1).
			for (int row = firstRelativeRow; row < lastRelativeRow; row++)
				yield return range.GetCellRelative(columnIndex, row);
		}
		protected internal override IEnumerable<ICellBase> GetRangeExistingCellForModifyEnumerator(CellRange range) {
			// For a range starting at column 4 and 3 wide, only existing cells in column 6 pass
			// the filter, since 6 - 4 = 2.
			return new Enumerable<ICellBase>(delegate() { return new RightRangeSideCellsEnumeratorAdapter(range.GetExistingCellsEnumerable().GetEnumerator(), range.Width - 1, range.TopLeft); });
		}
		protected override IEnumerable<Column> GetAffectedColumns(int firstColumnIndex, int lastColumnIndex) {
			// Only the last column is affected, and it is created if needed; the first index is
			// ignored.
			return ModelWorksheet.Columns.GetColumnRangesEnsureExist(lastColumnIndex, lastColumnIndex);
		}
		protected override IEnumerable<Row> GetAffectedRows(int first, int last) {
			// A right edge changes no whole rows, so the sequence is empty.
			yield break;
		}
		protected override void SetValueForSheet(BorderPropertyModifier<T> modifier, CellIntervalRange intervalRange) {
			SetValueForColumnInterval(modifier, intervalRange);
		}
	}
	#endregion
}
