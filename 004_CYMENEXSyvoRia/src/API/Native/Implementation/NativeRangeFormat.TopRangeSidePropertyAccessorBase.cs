/*
 * Limits border property changes to the top edge of a range. The full enumeration yields every
 * cell in relative row 0. The existing-cells enumeration wraps the range's enumerator and keeps
 * only cells on the top-left row. The affected rows are just the first row, and no columns are
 * affected.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region TopRangeSideCellsEnumeratorAdapter
	public class TopRangeSideCellsEnumeratorAdapter : RangeSideCellsEnumeratorAdapter {
		public TopRangeSideCellsEnumeratorAdapter(IEnumerator<ICellBase> innerEnumerator, CellPosition topLeft)
			: base(innerEnumerator, topLeft) {
		}
		protected override bool ConditionForValidCells(ICellBase current, CellPosition topLeft) {
			return current.RowIndex == topLeft.Row;
		}
	}
	#endregion
	#region TopRangeSidePropertyAccessorBase
	public abstract class TopRangeSidePropertyAccessorBase<T> : RangeBordersPropertyAccessor<T> {
		protected TopRangeSidePropertyAccessorBase(CellRangeBase range)
			: base(range) {
		}
		protected internal override IEnumerable<ICellBase> GetRangeCellForModifyEnumerator(CellRange range) {
			int rowIndex = 0;
			int firstRelativeColumn = 0;
			int lastRelativeColumn = range.Width;
			// Visits relative columns 0 to Width-1 of the first row. A range 4 wide yields (0,0)
			// through (3,0).
			for (int column = firstRelativeColumn; column < lastRelativeColumn; column++)
				yield return range.GetCellRelative(column, rowIndex);
		}
		protected internal override IEnumerable<ICellBase> GetRangeExistingCellForModifyEnumerator(CellRange range) {
			// The filter compares absolute row indexes, so a range whose top row is 7 keeps only
			// existing cells with RowIndex 7.
			return new Enumerable<ICellBase>(delegate() { return new TopRangeSideCellsEnumeratorAdapter(range.GetExistingCellsEnumerator(false), range.TopLeft); });
		}
		protected override IEnumerable<Column> GetAffectedColumns(int firstColumnIndex, int lastColumnIndex) {
			// A top edge changes no whole columns, so the sequence is empty.
			yield break;
		}
		protected override IEnumerable<Row> GetAffectedRows(int first, int last) {
			// Only the row at the first index is returned, and the last index is ignored.
			return new List<Row> { ModelWorksheet.Rows[first] };
		}
		protected override void SetValueForSheet(BorderPropertyModifier<T> modifier, CellIntervalRange intervalRange) {
			SetValueForColumnInterval(modifier, intervalRange);
		}
	}
	#endregion
}
