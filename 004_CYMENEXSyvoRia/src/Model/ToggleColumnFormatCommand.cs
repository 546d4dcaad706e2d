/*
 * Sets a cell format on whole columns that intersect the range, for columns whose current format
 * differs from FormatIndex. For each such column it takes the part of Range inside that column. It
 * works out which rows fall outside the marked rows, and gives up if that region is larger than
 * half the sheet's row limit. Otherwise it isolates the column and assigns the format. On a
 * protected sheet it keeps the column's previous Locked state.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model {
	public class ToggleColumnFormatCommand : SpreadsheetModelCommand {
		public ToggleColumnFormatCommand(CellRangeBase range, int formatIndex)
			: base(range.Worksheet as Worksheet) {
			Range = range;
			FormatIndex = formatIndex;
		}
		public CellRangeBase Range { get; }
		public int FormatIndex { get; }
		protected internal override void ExecuteCore() {
			int leftColumnIndex = Range.TopLeft.Column;
			int rightColumnIndex = Range.BottomRight.Column;
			for (int columnIndex = leftColumnIndex; columnIndex <= rightColumnIndex; columnIndex++) {
				if (ShouldProcessColumn(columnIndex)) {
					// A one-column interval is built so each column's slice of Range can be
					// handled on its own.
					CellRange columnInterval = CellIntervalRange.CreateColumnInterval(Range.Worksheet, columnIndex, PositionType.Left, columnIndex, PositionType.Left);
					VariantValue intersection = Range.IntersectionWith(columnInterval);
					if (intersection.IsCellRange)
						ProcessTargetRange(intersection.CellRangeValue);
				}
			}
		}
		bool ShouldProcessColumn(int columnIndex) {
			Column column = Worksheet.Columns.GetColumnRangeForReading(columnIndex);
			// Columns that already have the target format are skipped.
			return column.FormatIndex != FormatIndex;
		}
		void ProcessTargetRange(CellRangeBase range) {
			// When the slice covers the whole column interval, this method makes no change.
			if (range.IsColumnRangeInterval())
				return;
			CellRangeBase notAffectedRange = CalculateNotAffectedRange(range);
			// The limit counts rows: GetCellCount sums range heights. A region over MaxRowCount /
			// 2 rows, or none at all, ends processing for this column.
			if (notAffectedRange == null || GetCellCount(notAffectedRange) > IndicesChecker.MaxRowCount / 2)
				return;
			foreach (Cell cell in notAffectedRange.GetAllCellsEnumerable()) {
			}
			// The column is isolated before SetFormatIndex writes to it.
			Column isolatedColumn = Worksheet.Columns.GetIsolatedColumn(range.TopLeft.Column);
			if (Worksheet.IsProtected) {
				bool oldLockValue = isolatedColumn.ActualProtection.Locked;
				SetFormatIndex(isolatedColumn);
				// The new format may change the effective lock. In that case protection is applied
				// on the column itself and the old lock value is set explicitly, so protection on
				// a protected sheet is unchanged.
				if (oldLockValue != isolatedColumn.ActualProtection.Locked) {
					isolatedColumn.ApplyProtection = true;
					isolatedColumn.Protection.Locked = oldLockValue;
				}
			}
			else
				SetFormatIndex(isolatedColumn);
		}
		void SetFormatIndex(Column column) {
			// DocumentModelChangeActions.None is passed, so the assignment requests no extra
			// change actions.
			column.ChangeIndexCore(Column.CellFormatIndexAccessor, FormatIndex, DocumentModelChangeActions.None);
		}
		CellRangeBase CalculateNotAffectedRange(CellRangeBase range) {
			// One flag per sheet row, all false at first. Rows marked true count as affected, and
			// the unmarked runs become the result.
			RleCollection<bool> affectedRows = new RleCollection<bool>(IndicesChecker.MaxRowCount, false);
			List<CellRange> filteredRanges = Worksheet.GetFilteredRanges(range);
			if (range.RangeType == CellRangeType.SingleRange) {
				CalculateNotAffectedSingleRange(range, affectedRows, filteredRanges);
			}
			else if (range.RangeType == CellRangeType.UnionRange) {
				CellUnion unionRange = (CellUnion)range;
				foreach (CellRangeBase innerRange in unionRange.InnerCellRanges)
					CalculateNotAffectedSingleRange(innerRange, affectedRows, filteredRanges);
			}
			List<CellRangeBase> ranges = new List<CellRangeBase>();
			// Runs are enumerated over the whole sheet, rows 0 to MaxRowIndex. Rows outside the
			// range stay false, so they are part of the result too. For example, a range covering
			// rows 3 to 5 that are all visible yields rows 0 to 2 and 6 to MaxRowIndex.
			foreach (IIndexRange notAffectedIndex in affectedRows.GetIndexRangeEnumerable(false, 0, IndicesChecker.MaxRowIndex))
				ranges.Add(new CellRange(range.Worksheet, range.TopLeft.Column, notAffectedIndex.StartIndex, range.BottomRight.Column, notAffectedIndex.EndIndex));
			// Returns null when every row is marked.
			return ranges.Count > 0 ? new CellUnion(ranges) : null;
		}
		void CalculateNotAffectedSingleRange(CellRangeBase range, RleCollection<bool> affectedRows, List<CellRange> filteredRanges) {
			int topRow = range.TopLeft.Row;
			int bottomRow = range.BottomRight.Row;
			for (int row = topRow; row <= bottomRow; row++) {
				// A row is marked if the filter does not hide it, or if it is visible anyway. So
				// only rows that are filtered and not visible stay unmarked.
				if (!Worksheet.IsRowFiltered(row, filteredRanges) || Worksheet.IsRowVisible(row))
					affectedRows[row] = true;
			}
		}
		int GetCellCount(CellRangeBase range) {
			if (range.RangeType == CellRangeType.SingleRange)
				return range.Height;
			else if (range.RangeType == CellRangeType.UnionRange) {
				CellUnion union = (CellUnion)range;
				return union.InnerCellRanges.Sum(x => x.Height);
			}
			else
				return 0;
		}
	}
}
