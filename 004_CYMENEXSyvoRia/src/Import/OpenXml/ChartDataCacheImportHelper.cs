/*
 * Writes imported chart point values into the chart data cache by mapping each point's level and
 * index to a cell relative to the data range. A union range is walked piece by piece until the
 * index falls within one piece's height. The chosen cell then gets the parsed value and, when one
 * is given, the format string.
 */
using CYMENEX.Office.Compatibility;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class ChartDataCacheImportHelper {
		readonly ChartDataCache cache;
		readonly WorkbookDataContext context;
		readonly CellRangeBase dataRange;
		public ChartDataCacheImportHelper(ChartDataCache cache, WorkbookDataContext context, CellRangeBase dataRange) {
			this.cache = cache;
			this.context = context;
			this.dataRange = dataRange;
		}
		public void SetPointValue(int index, string value, string formatString) {
			SetPointValueToCellRangeBase(dataRange, -1, index, value, formatString);
		}
		public void SetPointValue(int level, int index, string value, string formatString) {
			SetPointValueToCellRangeBase(dataRange, level, index, value, formatString);
		}
		void SetPointValueToCellRangeBase(CellRangeBase range, int level, int index, string value, string formatString) {
			if(range.RangeType == CellRangeType.UnionRange) {
				CellUnion unionRange = (CellUnion)range;
				for(int I = 0; I < unionRange.InnerCellRanges.Count; I++) {
					CellRangeBase innerRange = unionRange.InnerCellRanges[I];
					long height = innerRange.Height;
					// The index counts across the whole union, so each skipped piece's height is
					// subtracted to make it relative to the next piece; e.g. with pieces of height
					// 3 and 4, index 5 lands in the second piece as index 2. An index past every
					// piece writes nothing.
					if(height > index) {
						SetPointValueToCellRangeBase(innerRange, level, index, value, formatString);
						return;
					}
					index -= (int)height;
				}
				return;
			}
			SetValueToCellRange(range as CellRange, level, index, value, formatString);
		}
		void SetValueToCellRange(CellRange range, int level, int index, string value, string formatString) {
			int column = 0;
			int row = 0;
			// Without a level, a one-row range lays points across columns and any taller range
			// lays them down rows. With a level, levels count from the right-most column: level 0
			// in a 3-column range is column 2.
			if(level < 0) {
				if(range.Height <= 1) {
					column = index;
				}
				else {
					row = index;
				}
			}
			else {
				column = range.Width - level - 1;
				row = index;
			}
			SetPointValueCore(range, column, row, value, formatString);
		}
		void SetPointValueCore(CellRange range, int relativeColumnIndex, int relativeRowIndex, string value, string formatString) {
			ChartCacheCell cell = GetRelativeCell(range, relativeColumnIndex, relativeRowIndex);
			// The text is parsed against the workbook context. A null or empty format string
			// leaves the cell's existing format untouched.
			cell.Value = CellValueFormatter.GetValueCore(value, context, false).Value;
			if(!string.IsNullOrEmpty(formatString)) {
				cell.FormatString = formatString;
			}
		}
		ChartCacheCell GetRelativeCell(CellRange range, int relativeColumnIndex, int relativeRowIndex) {
			int row = range.TopLeft.Row + relativeRowIndex;
			int column = range.TopLeft.Column + relativeColumnIndex;
			return cache.GetCell(column, row);
		}
	}
}
