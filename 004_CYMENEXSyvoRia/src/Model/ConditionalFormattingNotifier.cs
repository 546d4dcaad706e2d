/*
 * Works out how the ranges of a conditional format change when cells on a sheet are deleted (shift
 * up or left) or inserted (shift down or right). GetRangeNotificationInfo is the entry point and
 * dispatches on the shift mode to per-direction wrappers. Each wrapper splits a union range into
 * its parts and passes each part to a per-range method. That method keeps the parts outside the
 * affected band of columns or rows as they are, then hands the overlapping band to a Core method
 * that trims, grows or moves it. Each surviving piece is added to one shared
 * RangeNotificationInfo, either as unshifted or as shifted by the row or column count.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ConditionalFormattingNotifier
	public class ConditionalFormattingNotifier : ParsedThingVisitor {
		/// <summary>
		/// Returns an empty result when either range is null, and sets the whole CF range as
		/// unshifted when the affected range lies on another sheet. The insert modes get a format
		/// mode only when the context is an InsertRangeNotificationContext; otherwise their
		/// wrappers fall back to ClearFormat.
		/// </summary>
		public static RangeNotificationInfo GetRangeNotificationInfo(CellRange removableRange, CellRangeBase cfRange, ICellTable cfSheet, 
				InsertRemoveRangeNotificationContextBase notificationContextCellRange, ShiftCellsNotificationMode mode, bool splitIfInsertedInto) {
			RangeNotificationInfo result = new RangeNotificationInfo();
			if (removableRange == null || cfRange == null)
				return result;
			if (removableRange.Worksheet != cfSheet) {
				result.NonShiftedRange = cfRange;
				return result;
			}
			switch (mode) { 
				case ShiftCellsNotificationMode.ShiftDown:
					ProcessRangeShiftDown(removableRange, cfRange, result, notificationContextCellRange as InsertRangeNotificationContext, splitIfInsertedInto);
					break;
				case ShiftCellsNotificationMode.ShiftLeft:
					ProcessRangeShiftLeft(removableRange, cfRange, result);
					break;
				case ShiftCellsNotificationMode.ShiftRight:
					ProcessRangeShiftRight(removableRange, cfRange, result, notificationContextCellRange as InsertRangeNotificationContext, splitIfInsertedInto);
					break;
				case ShiftCellsNotificationMode.ShiftUp:
					ProcessRangeShiftUp(removableRange, cfRange, result);
					break;
				default:
					result.AddNonShiftedRange(cfRange);
					break;
			}
			return result;
		}
		#region Up
		/// <summary>
		/// Handles a deletion that pulls the cells below it upward. A part lying fully inside the
		/// deleted block is dropped by adding nothing. Whole-column ranges, and ranges lying above
		/// or beside the block, are kept as they are.
		/// </summary>
		static void ProcessRangeShiftUp(CellRange removableRange, CellRange processableRange, RangeNotificationInfo info) {
			if (removableRange.Includes(processableRange)) 
				return;
			if (processableRange.IsColumnRangeInterval()) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			if (processableRange.BottomRight.Row < removableRange.TopLeft.Row || processableRange.BottomRight.Column < removableRange.TopLeft.Column ||
				processableRange.TopLeft.Column > removableRange.BottomRight.Column) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			// Columns left and right of the deleted block are not moved by an upward shift, so
			// they are split off unchanged. leftPoint and rightPoint end up as the overlapping
			// columns, as indices relative to the range.
			int leftPoint = 0;
			if (processableRange.TopLeft.Column < removableRange.TopLeft.Column) {
				leftPoint = removableRange.TopLeft.Column - processableRange.TopLeft.Column;
				CellRange updateRange = processableRange.GetSubColumnRange(0, leftPoint - 1);
				info.AddNonShiftedRange(updateRange);
			}
			int rightPoint = processableRange.Width - 1;
			if (processableRange.BottomRight.Column > removableRange.BottomRight.Column) {
				rightPoint = removableRange.BottomRight.Column - processableRange.TopLeft.Column;
				CellRange updateRange = processableRange.GetSubColumnRange(rightPoint + 1, processableRange.Width - 1);
				info.AddNonShiftedRange(updateRange);
			}
			// Once narrowed to the overlapping columns, the part may now sit wholly inside the
			// deleted block, in which case it is dropped.
			processableRange = processableRange.GetSubColumnRange(leftPoint, rightPoint);
			if (removableRange.Includes(processableRange))
				return;
			ProcessRangeShiftUpCore(removableRange, processableRange, info);
		}
		/// <summary>
		/// Expects a range whose columns all lie within the deleted block's columns. The top moves
		/// up by the deleted height when it is below the block, or snaps to the block's top when it
		/// is inside it. When the range starts at or above the block, rangeSplitIndex counts the
		/// rows above the deletion.
		/// </summary>
		static void ProcessRangeShiftUpCore(CellRange removableRange, CellRange processableRange, RangeNotificationInfo info) {
			int topChange = 0;
			int bottomChange = 0;
			int rangeSplitIndex = 0;
			if (processableRange.TopRowIndex > removableRange.TopRowIndex) {
				if (processableRange.TopRowIndex > removableRange.BottomRowIndex) {
					topChange = -removableRange.Height;
				} else {
					topChange = removableRange.TopRowIndex - processableRange.TopRowIndex;
				}
			} else {
				rangeSplitIndex = removableRange.TopRowIndex - processableRange.TopRowIndex;
			}
			// A range that ends inside the block is cut so it ends just above the block, and is
			// kept unshifted. Example: rows 2..6 with rows 5..9 deleted gives bottomChange 5-6-1 =
			// -2, so rows 2..4.
			if (processableRange.BottomRowIndex < removableRange.BottomRowIndex) {
				bottomChange = removableRange.TopLeft.Row - processableRange.BottomRight.Row - 1;
				processableRange = processableRange.GetResized(0, topChange, 0, bottomChange);
				info.AddNonShiftedRange(processableRange);
			} else {
				// Otherwise the bottom moves up by the deleted height, the rows above the split
				// stay unshifted, and the rest is recorded as shifted. Example: rows 2..12 with
				// rows 5..7 deleted gives rows 2..9 and split 3, so rows 2..4 are unshifted and
				// rows 5..9 are shifted by 3.
				bottomChange = -removableRange.Height;
				processableRange = processableRange.GetResized(0, topChange, 0, bottomChange);
				if (rangeSplitIndex > 0) {
					CellRange nonModifiedRowsRange = processableRange.GetSubRowRange(0, rangeSplitIndex - 1);
					info.AddNonShiftedRange(nonModifiedRowsRange);
				}
				if (rangeSplitIndex <= processableRange.Height - 1) {
					CellRange modifiedRowsRange = processableRange.GetSubRowRange(rangeSplitIndex, processableRange.Height - 1);
					info.AddShiftedRange(modifiedRowsRange, removableRange.Height);
				}
			}
		}
		/// <summary>
		/// Each inner range of a union is processed separately against the same result.
		/// </summary>
		static void ProcessRangeShiftUp(CellRange removableRange, CellRangeBase cfRange, RangeNotificationInfo info) {
			if (cfRange.RangeType == CellRangeType.UnionRange) {
				CellUnion un = cfRange as CellUnion;
				foreach (CellRange item in un.InnerCellRanges)
					ProcessRangeShiftUp(removableRange, item, info);
			} else ProcessRangeShiftUp(removableRange, cfRange as CellRange, info);
		}
		#endregion
		#region Left
		/// <summary>
		/// Mirrors the upward case with rows and columns swapped: deleted cells pull the cells to
		/// their right leftward. Whole-row ranges, and ranges above, below or left of the block,
		/// are kept as they are.
		/// </summary>
		static void ProcessRangeShiftLeft(CellRange removableRange, CellRange processableRange, RangeNotificationInfo info) {
			if (removableRange.Includes(processableRange))
				return;
			if (processableRange.IsRowRangeInterval()) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			if (processableRange.BottomRight.Column < removableRange.TopLeft.Column || processableRange.BottomRight.Row < removableRange.TopLeft.Row ||
				processableRange.TopLeft.Row > removableRange.BottomRight.Row) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			int topPoint = 0;
			if (processableRange.TopLeft.Row < removableRange.TopLeft.Row) {
				topPoint = removableRange.TopLeft.Row - processableRange.TopLeft.Row;
				CellRange updateRange = processableRange.GetSubRowRange(0, topPoint - 1);
				info.AddNonShiftedRange(updateRange);
			}
			int bottomPoint = processableRange.Height - 1;
			if (processableRange.BottomRight.Row > removableRange.BottomRight.Row) {
				bottomPoint = removableRange.BottomRight.Row - processableRange.TopLeft.Row;
				CellRange updateRange = processableRange.GetSubRowRange(bottomPoint + 1, processableRange.Height - 1);
				info.AddNonShiftedRange(updateRange);
			}
			processableRange = processableRange.GetSubRowRange(topPoint, bottomPoint);
			if (removableRange.Includes(processableRange))
				return;
			ProcessRangeShiftLeftCore(removableRange, processableRange, info);
		}
		/// <summary>
		/// Uses the same arithmetic as ProcessRangeShiftUpCore, applied to column indices and the
		/// deleted width.
		/// </summary>
		static void ProcessRangeShiftLeftCore(CellRange removableRange, CellRange processableRange, RangeNotificationInfo info) {
			int leftChange = 0;
			int rightChange = 0;
			int rangeSplitIndex = 0;
			if (processableRange.LeftColumnIndex > removableRange.LeftColumnIndex) {
				if (processableRange.LeftColumnIndex > removableRange.RightColumnIndex) {
					leftChange = -removableRange.Width;
				} else {
					leftChange = removableRange.LeftColumnIndex - processableRange.LeftColumnIndex;
				}
			} else {
				rangeSplitIndex = removableRange.LeftColumnIndex - processableRange.LeftColumnIndex;
			}
			if (processableRange.RightColumnIndex < removableRange.RightColumnIndex) {
				rightChange = removableRange.TopLeft.Column - processableRange.BottomRight.Column - 1;
				processableRange = processableRange.GetResized(leftChange, 0, rightChange, 0);
				info.AddNonShiftedRange(processableRange);
			} else {
				rightChange = -removableRange.Width;
				processableRange = processableRange.GetResized(leftChange, 0, rightChange, 0);
				if (rangeSplitIndex > 0) {
					CellRange nonModifiedColumnsRange = processableRange.GetSubColumnRange(0, rangeSplitIndex - 1);
					info.AddNonShiftedRange(nonModifiedColumnsRange);
				}
				if (rangeSplitIndex <= processableRange.Width - 1) {
					CellRange modifiedColumnsRange = processableRange.GetSubColumnRange(rangeSplitIndex, processableRange.Width - 1);
					info.AddShiftedRange(modifiedColumnsRange, removableRange.Width);
				}
			}
		}
		static void ProcessRangeShiftLeft(CellRange removableRange, CellRangeBase cfRange, RangeNotificationInfo info) {
			if (cfRange.RangeType == CellRangeType.UnionRange) {
				CellUnion un = cfRange as CellUnion;
				foreach (CellRange item in un.InnerCellRanges)
					ProcessRangeShiftLeft(removableRange, item, info);
			} else ProcessRangeShiftLeft(removableRange, cfRange as CellRange, info);
		}
		#endregion
		#region Down
		/// <summary>
		/// Handles an insertion that pushes cells down. Whole-column ranges are kept as they are
		/// unless the format mode is ClearFormat.
		/// </summary>
		static void ProcessRangeShiftDown(CellRange insertableRange, CellRange processableRange, RangeNotificationInfo info, 
				InsertCellsFormatMode formatMode, bool splitIfInsertedInto) {
			if (processableRange.IsColumnRangeInterval() && formatMode != InsertCellsFormatMode.ClearFormat) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			// The range is untouched when the insertion misses its columns or starts below it.
			// With FormatAsPrevious, an insertion directly under the last row still counts, so the
			// range can grow into the new rows.
			if (insertableRange.TopLeft.Column > processableRange.BottomRight.Column || 
				insertableRange.BottomRight.Column < processableRange.TopLeft.Column ||
				insertableRange.TopLeft.Row > processableRange.BottomRight.Row + ((formatMode == InsertCellsFormatMode.FormatAsPrevious) ? 1 : 0)) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			// As with deletion, columns outside the inserted block are split off unchanged, and
			// only the overlapping columns reach the Core step.
			int leftPoint = 0;
			if (processableRange.TopLeft.Column < insertableRange.TopLeft.Column) {
				leftPoint = insertableRange.TopLeft.Column - processableRange.TopLeft.Column;
				CellRange updateRange = processableRange.GetSubColumnRange(0, leftPoint - 1);
				info.AddNonShiftedRange(updateRange);
			}
			int rightPoint = processableRange.Width - 1;
			if (processableRange.BottomRight.Column > insertableRange.BottomRight.Column) {
				rightPoint = insertableRange.BottomRight.Column - processableRange.TopLeft.Column;
				CellRange updateRange = processableRange.GetSubColumnRange(rightPoint + 1, processableRange.Width - 1);
				info.AddNonShiftedRange(updateRange);
			}
			CellRange modifiedColumns = processableRange.GetSubColumnRange(leftPoint, rightPoint);
			var interval = modifiedColumns as CellIntervalRange;
			if (interval != null && interval.IsColumnInterval && formatMode != InsertCellsFormatMode.ClearFormat) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			ProcessRangeShiftDownCore(insertableRange, modifiedColumns, info, formatMode, splitIfInsertedInto);
		}
		static void ProcessRangeShiftDownCore(CellRange insertableRange, CellRange modifiedColumns, RangeNotificationInfo info, InsertCellsFormatMode formatMode, bool splitIfInsertedInto) {
			int shift = insertableRange.Height;
			int topChange = modifiedColumns.TopLeft.Row - insertableRange.TopLeft.Row;
			// Ranges that start below the insertion row, or at that row unless the mode is
			// FormatAsNext, move down by the inserted height. A range whose top would pass
			// MaxRowIndex is dropped.
			if (topChange > 0 || (topChange == 0 && formatMode != InsertCellsFormatMode.FormatAsNext)) {
				if (modifiedColumns.TopLeft.Row + shift > Utils.IndicesChecker.MaxRowIndex)
					return;
				modifiedColumns = modifiedColumns.GetResizedLimited(0, shift, 0, shift);
				info.AddShiftedRange(modifiedColumns, shift);
				return;
			}
			// Here the range starts above the insertion, or at it with FormatAsNext, so its bottom
			// is extended by the inserted height before it is split.
			modifiedColumns = modifiedColumns.GetResizedLimited(0, 0, 0, shift);
			// rangeSplitIndex is the first row after the inserted block, or the insertion row
			// itself for FormatAsNext without splitting. lastNonModifiedIndex is the row above the
			// insertion when splitting or clearing, and otherwise the row before the split, which
			// places the inserted rows in the unshifted piece.
			int rangeSplitIndex = formatMode != InsertCellsFormatMode.FormatAsNext || splitIfInsertedInto ? 
				(insertableRange.BottomRight.Row - modifiedColumns.TopLeft.Row + 1) : -topChange;
			int lastNonModifiedIndex = splitIfInsertedInto || formatMode == InsertCellsFormatMode.ClearFormat ? (-topChange - 1) : rangeSplitIndex - 1;
			// Example: rows 2..6 with 2 rows inserted at row 4 and FormatAsPrevious gives
			// topChange -2, the range grows to 2..8 and split is 4, so rows 2..5 are unshifted and
			// rows 6..8 are shifted by 2. With splitIfInsertedInto the unshifted part is only rows
			// 2..3, and the inserted rows 4..5 belong to neither piece.
			if (lastNonModifiedIndex >= 0) {
				CellRange nonModifiedRowsRange = modifiedColumns.GetSubRowRange(0, lastNonModifiedIndex);
				info.AddNonShiftedRange(nonModifiedRowsRange);
			}
			if (rangeSplitIndex <= modifiedColumns.Height - 1) {
				CellRange modifiedRowsRange = modifiedColumns.GetSubRowRange(rangeSplitIndex, modifiedColumns.Height - 1);
				info.AddShiftedRange(modifiedRowsRange, shift);
			}
		}
		static void ProcessRangeShiftDown(CellRange insertableRange, CellRangeBase cfRange, RangeNotificationInfo info, InsertRangeNotificationContext notificationContext, bool splitIfInsertedInto) {
			// A missing context, or one that is not an insert context, falls back to ClearFormat.
			// Union parts are processed one by one into the same result.
			InsertCellsFormatMode formatMode = notificationContext?.FormatMode ?? InsertCellsFormatMode.ClearFormat;
			if (cfRange.RangeType == CellRangeType.UnionRange) {
				CellUnion un = cfRange as CellUnion;
				foreach (CellRange item in un.InnerCellRanges)
					ProcessRangeShiftDown(insertableRange, item, info, formatMode, splitIfInsertedInto);
			} else ProcessRangeShiftDown(insertableRange, cfRange as CellRange, info, formatMode, splitIfInsertedInto);
		}
		#endregion
		#region Right
		/// <summary>
		/// Mirrors the downward case for an insertion that pushes cells right. Whole-row ranges are
		/// kept unless the mode is ClearFormat, and FormatAsPrevious lets an insertion just right
		/// of the range extend it.
		/// </summary>
		static void ProcessRangeShiftRight(CellRange insertableRange, CellRange processableRange, RangeNotificationInfo info, 
				InsertCellsFormatMode formatMode, bool splitIfInsertedInto) {
			if (processableRange.IsRowRangeInterval() && formatMode != InsertCellsFormatMode.ClearFormat) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			if (insertableRange.TopLeft.Row > processableRange.BottomRight.Row || insertableRange.BottomRight.Row < processableRange.TopLeft.Row ||
				insertableRange.TopLeft.Column > processableRange.BottomRight.Column + ((formatMode == InsertCellsFormatMode.FormatAsPrevious) ? 1 : 0)) {
				info.AddNonShiftedRange(processableRange);
				return;
			}
			int topPoint = 0;
			if (processableRange.TopLeft.Row < insertableRange.TopLeft.Row) {
				topPoint = insertableRange.TopLeft.Row - processableRange.TopLeft.Row;
				CellRange updateRange = processableRange.GetSubRowRange(0, topPoint - 1);
				info.AddNonShiftedRange(updateRange);
			}
			int bottomPoint = processableRange.Height - 1;
			if (processableRange.BottomRight.Row > insertableRange.BottomRight.Row) {
				bottomPoint = insertableRange.BottomRight.Row - processableRange.TopLeft.Row;
				CellRange updateRange = processableRange.GetSubRowRange(bottomPoint + 1, processableRange.Height - 1);
				info.AddNonShiftedRange(updateRange);
			}
			CellRange modifiedRows = processableRange.GetSubRowRange(topPoint, bottomPoint);
			ProcessRangeShiftRightCore(insertableRange, modifiedRows, info, formatMode, splitIfInsertedInto);
		}
		/// <summary>
		/// Applies the same rules as ProcessRangeShiftDownCore to columns, the inserted width and
		/// MaxColumnIndex.
		/// </summary>
		static void ProcessRangeShiftRightCore(CellRange insertableRange, CellRange modifiedRows, RangeNotificationInfo info, InsertCellsFormatMode formatMode, bool splitIfInsertedInto) {
			int shift = insertableRange.Width;
			int leftChange = modifiedRows.TopLeft.Column - insertableRange.TopLeft.Column;
			if (leftChange > 0 || (leftChange == 0 && formatMode != InsertCellsFormatMode.FormatAsNext)) {
				if (modifiedRows.TopLeft.Column + shift > Utils.IndicesChecker.MaxColumnIndex)
					return;
				modifiedRows = modifiedRows.GetResizedLimited(shift, 0, shift, 0);
				info.AddShiftedRange(modifiedRows, shift);
				return;
			}
			modifiedRows = modifiedRows.GetResizedLimited(0, 0, shift, 0);
			int rangeSplitIndex = formatMode != InsertCellsFormatMode.FormatAsNext || splitIfInsertedInto ? 
				(insertableRange.BottomRight.Column - modifiedRows.TopLeft.Column + 1) : -leftChange;
			int lastNonModifiedIndex = splitIfInsertedInto || formatMode == InsertCellsFormatMode.ClearFormat ? (-leftChange - 1) : rangeSplitIndex - 1;
			if (lastNonModifiedIndex >= 0) {
				CellRange nonModifiedColumnsRange = modifiedRows.GetSubColumnRange(0, lastNonModifiedIndex);
				info.AddNonShiftedRange(nonModifiedColumnsRange);
			}
			if (rangeSplitIndex <= modifiedRows.Width - 1) {
				CellRange modifiedColumnsRange = modifiedRows.GetSubColumnRange(rangeSplitIndex, modifiedRows.Width - 1);
				info.AddShiftedRange(modifiedColumnsRange, shift);
			}
		}
		static void ProcessRangeShiftRight(CellRange insertableRange, CellRangeBase cfRange, RangeNotificationInfo info, InsertRangeNotificationContext notificationContext, bool splitIfInsertedInto) {
			// The format mode falls back to ClearFormat when there is no context. Each part of a
			// union is processed separately into the same result.
			InsertCellsFormatMode formatMode = notificationContext?.FormatMode ?? InsertCellsFormatMode.ClearFormat;
			if (cfRange.RangeType == CellRangeType.UnionRange) {
				CellUnion un = cfRange as CellUnion;
				foreach (CellRange item in un.InnerCellRanges)
					ProcessRangeShiftRight(insertableRange, item, info, formatMode, splitIfInsertedInto);
			} else ProcessRangeShiftRight(insertableRange, cfRange as CellRange, info, formatMode, splitIfInsertedInto);
		}
		#endregion
	}
	#endregion
}
