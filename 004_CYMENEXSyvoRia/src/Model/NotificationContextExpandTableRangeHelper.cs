/*
 * Widens a range computed after an insert when the insert, on this sheet, shifts cells down with
 * table expansion on. The widening applies only if the original range starts at a table and spans
 * exactly the rows of that table's data range. In that case the original range is merged into the
 * new range. Otherwise the new range is returned unchanged.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class NotificationContextExpandTableRangeHelper {
		static bool IsInsertShiftDownOnTable(InsertRemoveRangeNotificationContextBase notificationContext, Worksheet sheet) {
			if(notificationContext.Range.Worksheet != sheet)
				return false;
			InsertRangeNotificationContext insertNotificationContext = notificationContext as InsertRangeNotificationContext;
			if(insertNotificationContext == null)
				return false;
			return insertNotificationContext.ExpandTable && insertNotificationContext.Mode == InsertCellMode.ShiftCellsDown;
		}
		public static CellRangeBase CorrectNewRange(CellRangeBase newRange, CellRangeBase originRange, Worksheet sheet, InsertRemoveRangeNotificationContextBase notificationContext) {
			if(!IsInsertShiftDownOnTable(notificationContext, sheet))
				return newRange;
			bool success;
			// For a union, each inner range is tried in turn; the first one that passes the table
			// test decides the result.
			if(originRange.RangeType == CellRangeType.UnionRange) {
				CellUnion union = originRange as CellUnion;
				foreach(CellRange range in union.InnerCellRanges) {
					CellRangeBase corrected = CorrectNewRangeCore(newRange, range, sheet, out success);
					if(success)
						return corrected;
				}
				return newRange;
			}
			else
				return CorrectNewRangeCore(newRange, originRange as CellRange, sheet, out success);
		}
		static CellRangeBase CorrectNewRangeCore(CellRangeBase newRange, CellRange range, Worksheet sheet, out bool success) {
			success = false;
			Table table = sheet.Tables.TryGetItem(range.TopLeft);
			if(table == null)
				return newRange;
			CellRange dataRange = table.GetDataRange();
			// Both row bounds must match. For example, a table with data rows 5–9 accepts an
			// origin covering rows 5–9 inside its columns but rejects rows 5–8.
			if(dataRange.Includes(range) && range.TopRowIndex == dataRange.TopRowIndex && range.BottomRowIndex == dataRange.BottomRowIndex) {
				success = true;
				return newRange.MergeWithRange(range);
			}
			return newRange;
		}
	}
}
