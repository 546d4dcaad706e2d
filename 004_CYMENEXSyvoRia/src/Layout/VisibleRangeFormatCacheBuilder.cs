/*
 * Restricts cache building to the visible part of a print range. Hidden columns and then hidden
 * rows are cut out of it, and each remaining plain range is passed to the base Populate. When
 * GetVisibleRange returns null, nothing is added to the cache.
 */
namespace CYMENEX.SyvoRia.Layout {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	public class VisibleRangeFormatCacheBuilder : RangeFormatCacheBuilder {
		protected override void Populate(RangeFormatCache cache, CellRange printRange, FormattingOwnerType type) {
			CellRangeBase visibleRange = GetVisibleRange(printRange);
			if (visibleRange != null)
				PopulateRangeBase(cache, visibleRange, type);
		}
		CellRangeBase GetVisibleRange(CellRange printRange) {
			Worksheet spreadsheet = (Worksheet)printRange.Worksheet;
			CellRangeBase range = printRange;
			int leftColumnIndex = printRange.LeftColumnIndex;
			int rightColumnIndex = printRange.RightColumnIndex;
			int topRowIndex = printRange.TopRowIndex;
			int bottomRowIndex = printRange.BottomRowIndex;
			using (IEnumerator<Column> enumerator = new CYMENEX.SyvoRia.Model.ExistingNotVisibleColumnsEnumerator(spreadsheet.Columns.InnerList, leftColumnIndex, rightColumnIndex, false)) {
				while (enumerator.MoveNext()) {
					Column column = enumerator.Current;
					CellPosition topLeft = new CellPosition(column.StartIndex, topRowIndex);
					CellPosition bottomRight = new CellPosition(column.EndIndex, bottomRowIndex);
					CellRange notVisibleRange = new CellRange(spreadsheet, topLeft, bottomRight);
					// Each hidden column span is removed over the full row extent of the print
					// range, so the remaining area may split into several pieces.
					range = range.ExcludeRange(notVisibleRange);
				}
			}
			if (range == null)
				return null;
			// Row visibility is queried only inside the sheet. With MaxRowCount 100 and rows 90 to
			// 120, rows 90 to 99 are checked. If the top row is already at or past MaxRowCount,
			// only the column cuts apply.
			if (bottomRowIndex >= spreadsheet.MaxRowCount) {
				if (topRowIndex >= spreadsheet.MaxRowCount)
					return range;
				bottomRowIndex = spreadsheet.MaxRowCount - 1;
			}
			// Each index range yielded here is cut out across the print range's full column
			// extent, from its left column to its right column.
			foreach (CYMENEX.SyvoRia.Utils.IIndexRange rowIndexesRange in spreadsheet.Rows.RowsVisibility.GetRowsIndexesRangeEnumerable(topRowIndex, bottomRowIndex, false)) {
				CellPosition topLeft = new CellPosition(leftColumnIndex, rowIndexesRange.StartIndex);
				CellPosition bottomRight = new CellPosition(rightColumnIndex, rowIndexesRange.EndIndex);
				CellRange notVisibleRange = new CellRange(spreadsheet, topLeft, bottomRight);
				range = range.ExcludeRange(notVisibleRange);
			}
			return range;
		}
		void PopulateRangeBase(RangeFormatCache cache, CellRangeBase range, FormattingOwnerType type) {
			// Unions are split recursively, so nested unions also end up as plain ranges handed
			// one by one to the base builder.
			if (range.RangeType == CellRangeType.UnionRange) {
				List<CellRangeBase> ranges = ((CellUnion)range).InnerCellRanges;
				int count = ranges.Count;
				for (int i = 0; i < count; i++)
					PopulateRangeBase(cache, ranges[i], type);
			}
			else
				base.Populate(cache, range as CellRange, type);
		}
	}
}
