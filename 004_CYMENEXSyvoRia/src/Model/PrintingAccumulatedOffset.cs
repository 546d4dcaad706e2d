/*
 * Converts between anchor points and model-unit distances on one worksheet, measuring rows and
 * columns through the workbook's height and width services and a grid calculator. Init lazily
 * caches those services, the max digit widths and the default row height, guarded by
 * defaultRowHeight being negative. Most public methods call it first, and ResetDefaultRowHeight
 * makes the next call reload. Span sizes add measured existing rows or columns to the default size
 * times the remainder, then convert to model units. Position methods walk cell by cell, forward or
 * backward, until summed sizes pass the requested distance, flagging when the last usable row or
 * column stops the walk.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region PrintingAccumulatedOffset
	public class PrintingAccumulatedOffset : IAccumulatedOffset {
		#region Fields
		readonly Worksheet sheet;
		/// <summary>
		/// -1 means the services and default row height are not loaded yet; Init tests for a
		/// negative value, and ResetDefaultRowHeight restores -1.
		/// </summary>
		int defaultRowHeight = -1;
		CYMENEX.SyvoRia.TileLayout.IRowHeightCalculationService rowHeightCalculator;
		/// <summary>
		/// Fetched by Init only when enhanced row height or enhanced column width is off, which are
		/// the only cases whose code paths read it.
		/// </summary>
		IColumnWidthCalculationService calculator;
		float maxDigitWidth;
		float maxDigitWidthInPixels;
		readonly CYMENEX.SyvoRia.TileLayout.GridCalculator gridCalculator;
		readonly CYMENEX.SyvoRia.TileLayout.GridItems gridRows;
		#endregion
		public PrintingAccumulatedOffset(Worksheet sheet, CYMENEX.SyvoRia.TileLayout.GridCalculator gridCalculator, CYMENEX.SyvoRia.TileLayout.GridItems gridRows) {
			this.sheet = sheet;
			this.gridCalculator = gridCalculator;
			this.gridRows = gridRows;
		}
		#region IAccumulatedOffset members
		/// <summary>
		/// Rows and columns are walked independently from the same starting point;
		/// needRecalculateSize is true when either walk stopped at the sheet's end.
		/// </summary>
		public AnchorPoint AnchorPointCalculatorCore(AnchorPoint startingPoint, float coordinateX, float coordinateY, out bool needRecalculateSize) {
			needRecalculateSize = false;
			if (CYMENEX.SyvoRia.Utils.DoubleComparer.AreEqual(coordinateX, 0) && CYMENEX.SyvoRia.Utils.DoubleComparer.AreEqual(coordinateY, 0))
				return startingPoint.Clone();
			bool reachedEndRow;
			PositionPair position = CalculateRowPosition(startingPoint, coordinateY, out reachedEndRow);
			bool reachedEndColumn;
			PositionPair point = CalculateColumnPosition(startingPoint, coordinateX, out reachedEndColumn);
			needRecalculateSize = reachedEndRow || reachedEndColumn;
			return new AnchorPoint(sheet.SheetId, point.CellIndex, position.CellIndex, point.Offset, position.Offset);
		}
		public PositionPair CalculateColumnPosition(AnchorPoint startingPoint, float coordinateX, out bool reachedEndOfSheet) {
			int startingColumnIndex = startingPoint.CellKey.ColumnIndex;
			PositionPair point = CalculateNewPositionPair(false, new PositionPair(startingColumnIndex, startingPoint.ColOffset), coordinateX, out reachedEndOfSheet);
			return point;
		}
		public PositionPair CalculateRowPosition(AnchorPoint startingPoint, float coordinateY, out bool reachedEndOfSheet) {
			int startingRowIndex = startingPoint.CellKey.RowIndex;
			PositionPair position = CalculateNewPositionPair(true, new PositionPair(startingRowIndex, startingPoint.RowOffset), coordinateY, out reachedEndOfSheet);
			return position;
		}
		/// <summary>
		/// A zero coordinate returns the pair unchanged; otherwise the forward walk's position is
		/// kept and its covered distance discarded.
		/// </summary>
		public PositionPair CalculateNewPositionPair(bool calcRow, PositionPair positionPair, float coordinate, out bool reachedEndOfSheet) {
			Init();
			reachedEndOfSheet = false;
			if (CYMENEX.SyvoRia.Utils.DoubleComparer.AreEqual(coordinate, 0))
				return positionPair;
			return CalculateNewPositionPairCore(calcRow, positionPair, coordinate, out reachedEndOfSheet).PositionPair;
		}
		/// <summary>
		/// indexTo is exclusive: CellKeyToHeight(2, 5) sums rows 2, 3 and 4.
		/// </summary>
		public float CellKeyToHeight(int indexFrom, int indexTo) {
			return GetRowsHeight(indexFrom, indexTo - 1);
		}
		public float CellKeyToWidth(int indexFrom, int indexTo) {
			return GetColumnsWidth(indexFrom, indexTo - 1);
		}
		/// <summary>
		/// Indexes are clamped to the sheet. Columns covered by existing column ranges are measured
		/// and subtracted from count, and the rest get the default width. For 0..9 with one range
		/// 3..4, two columns use that range's width and eight use the default.
		/// </summary>
		public float GetColumnsWidth(int startIndex, int endIndex) {
			Init();
			startIndex = Math.Max(startIndex, 0);
			endIndex = Math.Min(endIndex, sheet.MaxColumnCount - 1);
			if (startIndex > endIndex)
				return 0;
			float size = 0f;
			int count = endIndex - startIndex + 1;
			IEnumerator<IColumnRange> en = sheet.Columns.GetExistingColumnRangesEnumerator(startIndex, endIndex, false);
			while (en.MoveNext()) {
				IColumnRange column = en.Current;
				int tempStartIndex = Math.Max(column.StartIndex, startIndex);
				int tempEndIndex = Math.Min(column.EndIndex, endIndex);
				int range = tempEndIndex - tempStartIndex + 1;
				// Each range is measured once, at its first column, and multiplied by the number
				// of its columns inside the requested span.
				float value = GetColumnWidth(column.StartIndex) * range;
				size += value;
				count -= range;
			}
			if (sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
				size += sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet) * count;
			else
				size += calculator.CalculateDefaultColumnWidth(sheet, maxDigitWidth, maxDigitWidthInPixels) * count;
			return ConvertLayoutUnitToModelUnit(size);
		}
		public float GetOneColumnWidth(int columnIndex) {
			Init();
			if (columnIndex >= sheet.MaxColumnCount)
				return 0;
			return ConvertLayoutUnitToModelUnit(GetOneColumnWidthCore(columnIndex));
		}
		public float GetOneRowHeight(int rowIndex) {
			Init();
			if (rowIndex >= sheet.MaxRowCount)
				return 0;
			return ConvertLayoutUnitToModelUnit(GetOneRowHeightCore(rowIndex));
		}
		/// <summary>
		/// Rows in the span go through the grid calculator before measuring. Hidden rows count as
		/// zero, existing visible rows are measured one by one, and the rest use defaultRowHeight.
		/// For 0..9 with two hidden and three existing visible rows, five default heights are
		/// added.
		/// </summary>
		public float GetRowsHeight(int startIndex, int endIndex) {
			gridCalculator.EnsureRowsAreCalculated(startIndex, endIndex, gridRows);
			Init();
			startIndex = Math.Max(startIndex, 0);
			endIndex = Math.Min(endIndex, sheet.MaxRowCount - 1);
			if (endIndex < startIndex)
				return 0;
			float size = 0f;
			int count = endIndex - startIndex + 1;
			count -= sheet.Rows.RowsVisibility.GetHiddenRowsCount(startIndex, endIndex);
			IEnumerable<Row> rows = sheet.Rows.GetExistingVisibleRows(startIndex, endIndex, false);
			foreach (var row in rows) {
				size += GetRowHeight(row);
				count--;
			}
			size += defaultRowHeight * count;
			return ConvertLayoutUnitToModelUnit(size);
		}
		/// <summary>
		/// Positive offsets walk forward and report the requested offset as moved, or the distance
		/// actually covered when the sheet end was hit; negative offsets walk backward.
		/// </summary>
		public CalculateNewPositionPairResult MovePositionPair(bool calcRow, PositionPair positionPair, float offset) {
			if (CYMENEX.SyvoRia.Utils.DoubleComparer.AreEqual(offset, 0))
				return new CalculateNewPositionPairResult(positionPair, 0);
			Init();
			if (offset > 0) {
				bool isReachedendOfSheet;
				CalculateNewPositionPairResult result = CalculateNewPositionPairCore(calcRow, positionPair, offset, out isReachedendOfSheet);
				if (isReachedendOfSheet)
					return new CalculateNewPositionPairResult(result.PositionPair, result.Offset);
				return new CalculateNewPositionPairResult(result.PositionPair, offset);
			}
			else
				return MovePositionPairReverse(positionPair, offset, calcRow);
		}
		#endregion
		public void ResetDefaultRowHeight() {
			defaultRowHeight = -1;
		}
		public void Init() {
			if (defaultRowHeight < 0) {
				// The calculator and max digit widths are loaded whenever either enhanced option
				// is off, since the non-enhanced row and column paths use them.
				if (!sheet.Workbook.CompatibilityOptions.EnhancedRowHeight || !sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth) {
					calculator = sheet.Workbook.GetService<IColumnWidthCalculationService>();
					maxDigitWidth = calculator.CalculateMaxDigitWidthInLayoutUnits(sheet.Workbook);
					maxDigitWidthInPixels = calculator.CalculateMaxDigitWidthInPixels(sheet.Workbook);
				}
				gridCalculator.EnsureRowsAreCalculated(gridRows);
				if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight) {
					rowHeightCalculator = sheet.Workbook.GetService<CYMENEX.SyvoRia.TileLayout.IRowHeightCalculationService>();
					defaultRowHeight = rowHeightCalculator.GetLayoutHeight(sheet);
				}
				else
					defaultRowHeight = calculator.CalculateDefaultRowHeight(sheet);
			}
		}
		float GetOneRowHeightCore(int rowIndex) {
			if (!sheet.IsRowVisible(rowIndex))
				return 0;
			return GetRowHeight(rowIndex);
		}
		private int GetRowHeight(int rowIndex) {
			gridCalculator.EnsureRowsAreCalculated(rowIndex, rowIndex, gridRows);
			if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
				return rowHeightCalculator.GetLayoutHeight(sheet, rowIndex);
			else
				return calculator.CalculateRowHeight(sheet, rowIndex, defaultRowHeight);
		}
		private int GetRowHeight(Row row) {
			gridCalculator.EnsureRowsAreCalculated(row.Index, row.Index, gridRows);
			if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
				return rowHeightCalculator.GetLayoutHeight(row);
			else
				return calculator.CalculateRowHeight(sheet, row);
		}
		float GetOneColumnWidthCore(int columnIndex) {
			return GetColumnWidth(columnIndex);
		}
		private int GetColumnWidth(int columnIndex) {
			if (sheet.Workbook.CompatibilityOptions.EnhancedColumnWidth)
				return sheet.Workbook.LayoutUnitManager.ColumnWidthCalculator.GetLayoutWidth(sheet, columnIndex);
			else
				return calculator.CalculateColumnWidth(sheet, columnIndex, maxDigitWidth, maxDigitWidthInPixels);
		}
		#region CalculateNewPositionPair
		/// <summary>
		/// The target dsize is measured from the start of the starting cell. Sizes are summed in
		/// layout units and the running total is converted each step. The walk stops in the first
		/// cell whose end passes dsize, with offset equal to dsize minus the previous cell's end.
		/// Start cell 2 offset 10, move 50, cells 40 model units each: dsize is 60, cell 2 ends at
		/// 40 and cell 3 at 80, giving cell 3 offset 20.
		/// </summary>
		CalculateNewPositionPairResult CalculateNewPositionPairCore(bool calcRow, PositionPair positionPair, float coordinate, out bool reachedEndOfSheet) {
			float dsize = positionPair.Offset + coordinate;
			float doffset = 0;
			float nextOffset = 0;
			int columnCount = calcRow ? CalculateMaxRowCount() : CalculateMaxColumnCount(positionPair.CellIndex);
			// The starting index is clamped to the last usable row or column.
			int min = Math.Min(positionPair.CellIndex, columnCount - 1);
			reachedEndOfSheet = false;
			float offset = 0.0f;
			float outCoordinate = 0.0f;
			while (true) {
				float edSize = GetCellSize(min, calcRow);
				doffset += edSize;
				float modelSize = ConvertLayoutUnitToModelUnit(doffset);
				if (modelSize > dsize) {
					offset = dsize - nextOffset;
					outCoordinate = coordinate;
					break;
				}
				// At the last usable cell the position stops there with that cell's full size as
				// offset, and outCoordinate becomes the distance actually covered.
				if (min >= columnCount - 1) {
					offset = ConvertLayoutUnitToModelUnit(edSize);
					outCoordinate = modelSize - positionPair.Offset;
					reachedEndOfSheet = true;
					break;
				}
				min++;
				nextOffset = modelSize;
			}
			return new CalculateNewPositionPairResult(new PositionPair(min, offset), outCoordinate);
		}
		/// <summary>
		/// Stays in the same cell while the shifted offset remains positive; otherwise steps back,
		/// summing earlier cell sizes until they cover the overshoot. Cell 5 offset 10 moved by -30
		/// gives shift -20 and, with 40-unit cells, cell 4 offset 20. A shift of exactly zero lands
		/// at the end of the previous cell.
		/// </summary>
		CalculateNewPositionPairResult MovePositionPairReverse(PositionPair positionPair, float offset, bool isRow) {
			int index = positionPair.CellIndex;
			float shift = offset + positionPair.Offset;
			if (shift > 0) {
				PositionPair returnedValue = new PositionPair(index, shift);
				return new CalculateNewPositionPairResult(returnedValue, offset);
			}
			float coordinate = offset;
			float tmpSize = 0;
			float edSize = 0;
			do {
				index--;
				// Passing the first cell clamps to cell 0 offset 0 and reports the distance to the
				// sheet start, the earlier cells plus the original offset, as a negative
				// coordinate.
				if (index == -1) {
					index = 0;
					coordinate = -(edSize + positionPair.Offset);
					shift = -edSize;
					break;
				}
				tmpSize += GetCellSize(index, isRow);
				edSize = ConvertLayoutUnitToModelUnit(tmpSize);
			} while (edSize < -shift);
			PositionPair newPositionPair = new PositionPair(index, edSize + shift);
			return new CalculateNewPositionPairResult(newPositionPair, coordinate);
		}
		float ConvertLayoutUnitToModelUnit(float size) {
			return sheet.Workbook.ToDocumentLayoutUnitConverter.ToModelUnits(size);
		}
		/// <summary>
		/// If the first hidden column range returned from the current index reaches the sheet's
		/// last column, the walk limit becomes that range's start, so trailing hidden columns are
		/// never entered.
		/// </summary>
		int CalculateMaxColumnCount(int currentIndex) {
			int maxColumnCount = sheet.MaxColumnCount;
			IEnumerator<Column> enumerator = sheet.Columns.GetExistingNotVisibleColumnsEnumerator(currentIndex, maxColumnCount, true);
			if (enumerator.MoveNext()) {
				if (enumerator.Current.EndIndex >= maxColumnCount - 1)
					return enumerator.Current.StartIndex;
			}
			return maxColumnCount;
		}
		int CalculateMaxRowCount() {
			// Rows end after the last visible row, capped at MaxRowCount.
			int maxRowCount = Math.Min(sheet.Rows.RowsVisibility.GetLastVisibleRowIndex() + 1, sheet.MaxRowCount);
			return maxRowCount;
		}
		float GetCellSize(int index, bool isRow) {
			if (isRow)
				return GetOneRowHeightCore(index);
			else
				return GetOneColumnWidthCore(index);
		}
		#endregion
	}
	#endregion
}
