/*
 * Supplies the downward-fill rules: which row is the source, which column each source cell fills,
 * and how targets are cleared.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands.Internal {
	#region RangeFillDownManager
	public class RangeFillDownManager : RangeFillManager {
		public RangeFillDownManager(IErrorHandler errorHandler)
			: base(errorHandler) {
		}
		internal override CellRange CalculateSourceRange(CellRange range) {
			int rowOffset;
			// A one-row selection copies from the row above, so B5:D5 reads from B4:D4. In the
			// first row there is nothing above it, so the method returns null.
			if (range.Height == 1) {
				if (range.TopLeft.Row <= 0)
					return null;
				rowOffset = -1;
			}
			else
				rowOffset = 0;
			CellPosition pos = range.TopLeft;
			return new CellRange(range.Worksheet, new CellPosition(pos.Column, pos.Row + rowOffset), new CellPosition(range.BottomRight.Column, pos.Row + rowOffset));
		}
		protected override Row CalculateSourceRow(CellRange range) {
			Worksheet sheet = (Worksheet)range.Worksheet;
			// A whole-row source applies only when the selection spans every column of the sheet.
			// If the row is not stored yet, a new Row object is built for that index.
			if (range.Width != sheet.MaxColumnCount)
				return null;
			return sheet.Rows.TryGetRow(range.TopLeft.Row) ?? new Row(range.TopLeft.Row, sheet);
		}
		protected override Column CalculateSourceColumn(CellRange range) {
			return null;
		}
		protected override CellRange CalculateVectorTargetRange(ICellBase sourceCell, CellRange range) {
			// Each source cell fills its own column, from the selection's top row down to its
			// bottom row.
			return new CellRange(range.Worksheet, new CellPosition(sourceCell.ColumnIndex, range.TopLeft.Row), new CellPosition(sourceCell.ColumnIndex, range.BottomRight.Row));
		}
		protected override IEnumerable<ICellBase> GetSourceCells(CellRange sourceRange) {
			return GetSourceCellsFromRow(sourceRange);
		}
		protected override void ClearTargetRange(CellRangeBase targetRangeToClear, Worksheet sheet) {
			ClearTargetRangeCore(targetRangeToClear, true, false, sheet, columnIndex => true);
		}
	}
	#endregion
}
