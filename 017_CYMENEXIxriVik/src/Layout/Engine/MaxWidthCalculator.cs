/*
 * Measures how far laid-out page content reaches to the right. The page-level method starts from
 * the page areas, scanning only the rows of each area's first column. Each row contributes the
 * right edge of its last visible box and, for an outermost table, the right edge of its table row.
 * That result is then widened by the right edges of every floating object, foreground and
 * background floating object, and floating table. GetMaxRight is a separate row scan that skips
 * trailing line breaks and white space.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using System;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class MaxWidthCalculator {
		public int GetMaxWidth(Page page) {
			int result = GetMaxWidth(page.Areas);
			if (page.FloatingObjects != null) {
				for (int i = 0; i < page.FloatingObjects.Count; i++)
					result = Math.Max(page.FloatingObjects[i].Bounds.Right, result);
			}
			if (page.ForegroundFloatingObjects != null) {
				for (int i = 0; i < page.ForegroundFloatingObjects.Count; i++)
					result = Math.Max(page.ForegroundFloatingObjects[i].Bounds.Right, result);
			}
			if (page.BackgroundFloatingObjects != null) {
				for (int i = 0; i < page.BackgroundFloatingObjects.Count; i++)
					result = Math.Max(page.BackgroundFloatingObjects[i].Bounds.Right, result);
			}
			foreach (FloatingTableBox fb in page.FloatingTables)
				result = Math.Max(fb.Bounds.Right, result);
			return result;
		}
		public int GetMaxWidth(PageAreaCollection areas) {
			// The start value is int.MinValue, so a collection with no areas, or none holding
			// columns, yields int.MinValue. The page method then lets floating objects decide: a
			// page with no columns and one floating object ending at 300 gives 300.
			int maxWidth = int.MinValue;
			int count = areas.Count;
			for (int i = 0; i < count; i++) {
				// Only the first column of an area is measured; further columns are not scanned.
				if (areas[i].Columns.Count > 0) {
					RowCollection rows = areas[i].Columns.First.Rows;
					maxWidth = Math.Max(maxWidth, GetMaxWidth(rows));
				}
			}
			return maxWidth;
		}
		public int GetMaxWidth(RowCollection rows) {
			int result = 0;
			int count = rows.Count;
			for (int i = 0; i < count; i++)
				result = Math.Max(result, GetMaxWidth(rows[i]));
			return result;
		}
		internal int GetMaxWidth(Row row) {
			int result = 0;
			TableCellRow tableRow = row as TableCellRow;
			// Only a table with no parent cell adds its row bounds. Rows inside nested tables are
			// measured through their boxes alone.
			if (tableRow != null && tableRow.CellViewInfo.TableViewInfo.ParentTableCellViewInfo == null)
				result = Math.Max(result, tableRow.CellViewInfo.GetTableRow().GetBounds().Right);
			// Trailing invisible boxes are skipped. A row whose boxes are all invisible
			// contributes nothing beyond the table check, so it gives 0.
			Box lastBox = GetLastVisibleBox(row);
			if (lastBox != null)
				result = Math.Max(result, lastBox.Bounds.Right);
			return result;
		}
		/// <summary>
		/// Unlike GetMaxWidth, this ignores trailing line breaks and white-space boxes even when
		/// they are visible. For a row with a word ending at 120 followed by a space ending at 130,
		/// it gives 120 where GetMaxWidth would give 130.
		/// </summary>
		public int GetMaxRight(RowCollection rows) {
			int result = 0;
			int count = rows.Count;
			for (int i = 0; i < count; i++) {
				Box lastNonLineBreakOrSpaceBox = GetLastNonLineBreakOrSpaceBox(rows[i]);
				if (lastNonLineBreakOrSpaceBox != null)
					result = Math.Max(result, lastNonLineBreakOrSpaceBox.Bounds.Right);
			}
			return result;
		}
		Box GetLastVisibleBox(Row row) {
			for (int i = row.Boxes.Count - 1; i >= 0; i--) {
				Box box = row.Boxes[i];
				if (box.IsVisible)
					return box;
			}
			return null;
		}
		Box GetLastNonLineBreakOrSpaceBox(Row row) {
			for (int i = row.Boxes.Count - 1; i >= 0; i--) {
				if (!row.Boxes[i].IsLineBreak && !row.Boxes[i].IsWhiteSpaceBox)
					return row.Boxes[i];
			}
			return null;
		}
	}
}
