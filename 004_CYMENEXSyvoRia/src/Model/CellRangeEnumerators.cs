/*
 * Provides enumerators over worksheet cells. One walks a rectangle column by column. One chains
 * the existing cells of each range in a union, optionally in reverse. One yields the existing
 * visible cells of a rectangle, asking each row for visible cells only when hidden columns are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region CellRangeForSearchEnumeratorByColumns
	public class CellRangeForSearchEnumeratorByColumns : CellRangeForSearchEnumerator {
		public CellRangeForSearchEnumeratorByColumns(Worksheet worksheet, CellPosition topLeft, CellPosition bottomRight)
			: base(worksheet, topLeft, bottomRight) {
			// Reset places the cursor before the first cell, so the first MoveNext can land on it.
			Reset();
		}
		/// <summary>
		/// Moves down the current column. Past the last row it moves to row 0 of the next column,
		/// and past the last column it returns false. With Height 2 and Width 2 the order is row 0
		/// col 0, row 1 col 0, row 0 col 1, row 1 col 1.
		/// </summary>
		protected override bool MoveNextCore() {
			if (++RelativeRow >= Height) {
				if (++RelativeColumn >= Width)
					return false;
				RelativeRow = 0;
			}
			return true;
		}
		public override void Reset() {
			RelativeColumn = 0;
			// Row starts at -1 so the first increment lands on row 0 of column 0.
			RelativeRow = -1;
		}
	}
	#endregion
	#region CellUnionExistingCellsEnumerator
	public class CellUnionExistingCellsEnumerator : CellUnionEnumeratorBase<ICellBase> {
		readonly bool reversed;
		public CellUnionExistingCellsEnumerator(List<CellRangeBase> innerList)
			: this(innerList, false) {
		}
		public CellUnionExistingCellsEnumerator(List<CellRangeBase> innerList, bool reversed)
			: base(innerList) {
			this.reversed = reversed;
			Reset();
		}
		/// <summary>
		/// Each range in the union supplies its own existing-cells enumerator, and every one
		/// receives the same reversed flag.
		/// </summary>
		protected internal override IEnumerator<ICellBase> GetEnumeratorForRange(CellRangeBase range) {
			return range.GetExistingCellsEnumerator(reversed);
		}
	}
	#endregion
	#region CellRangeExistingVisibleCellsEnumerator
	public class CellRangeExistingVisibleCellsEnumerator : CellRangeExistingVisibleCellsEnumeratorBase {
		public CellRangeExistingVisibleCellsEnumerator(ICellTable worksheet, CellPosition topLeft, CellPosition bottomRight)
			: base(worksheet, topLeft, bottomRight) {
		}
		public CellRangeExistingVisibleCellsEnumerator(ICellTable worksheet, CellPosition topLeft, CellPosition bottomRight, bool ignoreHiddenColumns, bool ignoreHiddenRows)
			: base(worksheet, topLeft, bottomRight, ignoreHiddenColumns, ignoreHiddenRows) {
		}
		/// <summary>
		/// When hidden columns are ignored, the row is asked for its existing visible cells from
		/// the left to the right column; otherwise the base enumeration is used unchanged.
		/// </summary>
		protected override IEnumerator CreateCellsEnumerator(IRowBase row) {
			if (IgnoreHiddenColumns)
				return row.Cells.GetExistingVisibleCells(TopLeft.Column, BottomRight.Column, false).GetEnumerator();
			else
				return base.CreateCellsEnumerator(row);
		}
	}
	#endregion
}
