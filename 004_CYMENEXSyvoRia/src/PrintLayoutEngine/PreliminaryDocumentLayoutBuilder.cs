/*
 * Builds a preliminary, unscaled page layout for one print range. It gathers the merged cells,
 * drawing objects and sparklines that touch the range and widens the range to cover them, giving
 * the extended print range. It then creates row and column page-set grids, and stops with no pages
 * if either cannot be built. Pages are created in the sheet's print order and each is filled by a
 * content generator. The repeated rows and columns are then mapped from model indexes to grid
 * intervals, and finally a scale factor is computed from the page client size, the headings size
 * at scale 1 and the repeated area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using System.Drawing;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region PreliminaryDocumentLayoutBuilder
	public class PreliminaryDocumentLayoutBuilder  {
		readonly DisplayFormatBuilder formatBuilder = new DisplayFormatBuilder();
		public DisplayFormatBuilder FormatBuilder { get { return formatBuilder; } }
		public void Build(PreliminaryDocumentLayout layout, DocumentLayoutCache cache) {
			CellRange preliminaryPrintRange = layout.PrintRange;
			Worksheet sheet = layout.Sheet;
			List<CellRange> mergedCells = sheet.MergedCells.GetMergedCellRangesIntersectsRange(preliminaryPrintRange);
			List<DrawingObjectActualInfo> drawingObjects = sheet.DrawingObjectsByZOrderCollections.GetDrawingObjectsByActualPoints(preliminaryPrintRange);
			List<SparklinesForCopyInfo> sparklines = sheet.SparklineGroups.GetIntersectedSparklines(preliminaryPrintRange);
			// Drawing objects and sparklines are stored on the layout, while merged cells are only
			// handed to the page content generators.
			layout.DrawingObjects.AddRange(drawingObjects);
			layout.Sparklines.AddRange(sparklines);
			RepeatedAreaPageModelInterval repeatedAreaModelRange = CreateRepeatedAreaPageModelInterval(layout.PrintRange);
			layout.ExtendedPrintRange = CalculateExtendedRange(mergedCells, drawingObjects, sparklines, layout.HasPrintArea, preliminaryPrintRange, sheet, repeatedAreaModelRange);
			// Rows are built before columns. A null grid for either ends the build with no pages,
			// which the layout calculator then treats as an empty range.
			PreliminaryPageSetGrid preliminaryPageSetGridRows = PreliminaryPageGridCalculator.CreatePageSetGridRows(layout);
			if (preliminaryPageSetGridRows == null)
				return;
			PreliminaryPageSetGrid preliminaryPageSetGridColumns = PreliminaryPageGridCalculator.CreatePageSetGridColumns(layout, cache);
			if (preliminaryPageSetGridColumns == null)
				return;
			layout.GridColumns = preliminaryPageSetGridColumns;
			layout.GridRows = preliminaryPageSetGridRows;
			CalculatePages(layout, cache, preliminaryPageSetGridColumns, preliminaryPageSetGridRows, mergedCells);
			layout.RepeatedAreaModelRange = repeatedAreaModelRange;
			// The repeated area grid interval needs the finished page-set grids, and the scale
			// factor needs this interval, so these steps must run in this order.
			RepeatedAreaPageGridInterval repeatedAreaGridRange = CreateRepeatedAreaPageGridInterval(preliminaryPageSetGridColumns, preliminaryPageSetGridRows, repeatedAreaModelRange);
			layout.RepeatedAreaGridRange = repeatedAreaGridRange;
			CalculateScalingFactor(layout, preliminaryPageSetGridColumns, preliminaryPageSetGridRows, repeatedAreaGridRange);
		}
		private void CalculatePages(PreliminaryDocumentLayout layout, DocumentLayoutCache cache, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows, List<CellRange> mergedCells) {
			PagesBuilderBase pagesBuilder = CreatePreliminaryPagesBuilder(layout.Sheet.PrintSetup.PagePrintOrder, gridColumns.Count, gridRows.Count);
			pagesBuilder.ColumnRepeatedAreaIndex = gridColumns.RepeatedAreaGridIndex;
			pagesBuilder.RowRepeatedAreaIndex = gridRows.RepeatedAreaGridIndex;
			Page page = pagesBuilder.CreatePage(gridColumns, gridRows);
			// The pages builder hands out pages one at a time until it returns null. Each page is
			// added to the layout before its content is generated.
			while (page != null) {
				layout.PreliminaryPages.Add(page);
				PreliminaryCellsContentGenerator generator = CreateContentGenerator(page, layout, cache, mergedCells);
				generator.GenerateContent();
				page = pagesBuilder.CreatePage(gridColumns, gridRows);
			}
		}
		private PagesBuilderBase CreatePreliminaryPagesBuilder(PagePrintOrder order, int pageColumnsCount, int pageRowsCount) {
			// DownThenOver print order uses the N-ordered builder; any other order uses the
			// Z-ordered one. Both are sized by the page column and row counts.
			if(order == PagePrintOrder.DownThenOver)
				return new NOrderedPreliminaryPagesBuilder(pageColumnsCount, pageRowsCount);
			return new ZOrderedPreliminaryPagesBuilder(pageColumnsCount, pageRowsCount);
		}
		private void CalculateScalingFactor(PreliminaryDocumentLayout layout, PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows, RepeatedAreaPageGridInterval repeatedAreaGridRange) {
			Worksheet sheet = layout.Sheet;
			// The headings size is taken at scale 1 for the last actual row of the preliminary
			// page, because the scale factor is still being worked out.
			int lastRowIndex = layout.PreliminaryPage.GridRows.ActualLast.ModelIndex;
			Size headerSize = HeaderSizeCalculator.GetHeaderSize(sheet, lastRowIndex, 1.0f);
			float factor = CalculateScalingFactor(sheet, gridColumns, gridRows, headerSize, repeatedAreaGridRange);
			layout.ScaleFactor = factor;
		}
		private float CalculateScalingFactor(Worksheet sheet, PreliminaryPageSetGrid columnGrid, PreliminaryPageSetGrid rowGrid, Size headerSize, RepeatedAreaPageGridInterval repeatedAreaGridRange) {
			PageClientSizeCalculator pageClientSizeCalculator = new PageClientSizeCalculator(sheet);
			Size pageClientSize = pageClientSizeCalculator.CalculatePageClientSize();
			PageScalingCalculator scalingCalculator = new PageScalingCalculator(sheet.PrintSetup, pageClientSize);
			scalingCalculator.HeaderSize = headerSize;
			scalingCalculator.RepeatedArea = repeatedAreaGridRange;
			return scalingCalculator.CalculateScalingFactor(columnGrid, rowGrid);
		}
		private RepeatedAreaPageGridInterval CreateRepeatedAreaPageGridInterval(PreliminaryPageSetGrid gridColumns, PreliminaryPageSetGrid gridRows, RepeatedAreaPageModelInterval repeatedAreaModelRange) {
			PageModelInterval columnModelInterval = repeatedAreaModelRange.Column;
			PageModelInterval rowModelInterval = repeatedAreaModelRange.Row;
			PageGridInterval columnGridInterval = CalculatePageGridInterval(columnModelInterval, gridColumns);
			PageGridInterval rowGridInterval = CalculatePageGridInterval(rowModelInterval, gridRows);
			return new RepeatedAreaPageGridInterval(columnGridInterval, rowGridInterval);
		}
		private RepeatedAreaPageModelInterval CreateRepeatedAreaPageModelInterval(CellRange range) {
			CellIntervalRange[] repeatedRanges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges((Worksheet)range.Worksheet);
			CellIntervalRange repeatedColumns = repeatedRanges[0];
			CellIntervalRange repeatedRows = repeatedRanges[1];
			PageModelInterval columnModelInterval = (repeatedColumns == null) ? PageModelInterval.Empty : new PageModelInterval(repeatedColumns.LeftColumnIndex, repeatedColumns.RightColumnIndex);
			PageModelInterval rowModelInterval = (repeatedRows == null) ? PageModelInterval.Empty : new PageModelInterval(repeatedRows.TopRowIndex, repeatedRows.BottomRowIndex);
			return new RepeatedAreaPageModelInterval(columnModelInterval, rowModelInterval);
		}
		/// <summary>
		/// Maps a repeated model interval onto grid indexes. Without a separate repeated area grid,
		/// the common grid is searched with page grid index 0. With one, an interval lying wholly
		/// before the common grid's first model index is looked up in the repeated area grid with
		/// index 0; any other interval is looked up in the common grid with index 1.
		/// </summary>
		PageGridInterval CalculatePageGridInterval(PageModelInterval modelInterval, PreliminaryPageSetGrid pageSetGrid) {
			if (modelInterval.IsEmpty)
				return PageGridInterval.Empty;
			int firstModelIndex = modelInterval.FirstModelIndex;
			int lastModelIndex = modelInterval.LastModelIndex;
			PageGrid commonGrid = pageSetGrid.PreliminaryGrid;
			if (!pageSetGrid.HasRepeatedAreaGrid)
				return CreatePageGridIntervalCore(commonGrid, firstModelIndex, lastModelIndex, 0);
			PageGrid repeatedAreaGrid = pageSetGrid.RepeatedAreaGrid;
			int commonGridFirstIndex = commonGrid.First.ModelIndex;
			if (firstModelIndex < commonGridFirstIndex && lastModelIndex < commonGridFirstIndex)
				return CreatePageGridIntervalCore(repeatedAreaGrid, firstModelIndex, lastModelIndex, 0);
			else
				return CreatePageGridIntervalCore(commonGrid, firstModelIndex, lastModelIndex, 1);
		}
		PageGridInterval CreatePageGridIntervalCore(PageGrid grid, int firstModelIndex, int lastModelIndex, int pageGridIndex) {
			// The first item is the exact-or-far item for the first model index and the last is
			// the exact-or-near item for the last. The interval is empty when the first item lies
			// beyond lastModelIndex. Its size runs from the first item's Near to the last item's
			// Far; for example, Near 100 and Far 340 give 240.
			int firstIndex = grid.TryCalculateExactOrFarActualItem(firstModelIndex);
			// A negative index from the lookup means the model index is not found, so the
			// interval is treated as empty.
			if (firstIndex < 0)
				return PageGridInterval.Empty;
			PageGridItem firstItem = grid[firstIndex];
			if (firstItem.ModelIndex > lastModelIndex)
				return PageGridInterval.Empty;
			int lastIndex = grid.TryCalculateExactOrNearActualItem(lastModelIndex);
			if (lastIndex < 0)
				return PageGridInterval.Empty;
			PageGridItem lastItem = grid[lastIndex];
			int modelSize = lastItem.Far - firstItem.Near;
			return new PageGridInterval(firstItem.Index, lastItem.Index, modelSize, pageGridIndex);
		}
		private PreliminaryCellsContentGenerator CreateContentGenerator(Page page, PreliminaryDocumentLayout layout, DocumentLayoutCache cache, List<CellRange> mergedCells) {
			// A range without merged cells gets the plain generator; any merged cell selects the
			// generator that also takes the merged cell list.
			if (mergedCells.Count <= 0)
				return new PreliminaryCellsContentGenerator(page, layout, cache);
			return new PreliminaryCellsContentGeneratorWithMergedCells(page, layout, cache, mergedCells);
		}
		/// <summary>
		/// The range is widened in a fixed chain: existing content (only with a print area),
		/// repeated area, merged cells, sparklines, then drawing objects. Each step starts from the
		/// previous step's result.
		/// </summary>
		private CellRange CalculateExtendedRange(List<CellRange> mergedCells, List<DrawingObjectActualInfo> drawingObjects, List<SparklinesForCopyInfo> sparklines, bool hasPrintArea, CellRange printRange, Worksheet worksheet, RepeatedAreaPageModelInterval repeatedAreaModelRange) {
			CellRange rangeWithExistingCells = hasPrintArea ? CalculateExtendedRangeWithExistingCells(printRange, worksheet) : printRange;
			CellRange rangeWithRepeatedArea = CalculateExtendedRangeWithRepeatedArea(rangeWithExistingCells, repeatedAreaModelRange, worksheet);
			CellRange rangeWithMergedCells = CalculateMergedCellsExtendedRange(mergedCells, rangeWithRepeatedArea);
			CellRange rangeWithSparklines = CalculateSparklineExtendedRange(sparklines, rangeWithMergedCells);
			return CalculatePicturesExtendedRange(drawingObjects, rangeWithSparklines);
		}
		/// <summary>
		/// Widens only the columns, never the rows, to content just outside the print range. In
		/// each row, the cell lookups can move the left edge lower and the right edge out to the
		/// farthest content cell past the right column. For example, a range over columns 2-5 with
		/// content in column 8 of some row ends at column 8. Missing or empty rows are skipped, and
		/// the left lookup stops once left reaches column 0.
		/// </summary>
		private CellRange CalculateExtendedRangeWithExistingCells(CellRange printRange, Worksheet worksheet) {
			int left = printRange.LeftColumnIndex;
			int printRangeRightColumnIndex = printRange.RightColumnIndex;
			int right = printRangeRightColumnIndex;
			for (int row = printRange.TopRowIndex; row <= printRange.BottomRowIndex; row++) {
				Row worksheetRow = worksheet.Rows.TryGetRow(row);
				if (worksheetRow == null)
					continue;
				ICellCollection worksheetRowCells = worksheetRow.Cells;
				if (worksheetRowCells.IsEmpty)
					continue;
				if (left != 0) {
					ICell cell = worksheetRowCells.TryGetLastCellWith((c) => c.HasContent, -1, printRange.LeftColumnIndex);
					if (cell != null && cell.ColumnIndex < left)
						left = cell.ColumnIndex;
				}
				ICell cellInNextRange = worksheetRowCells.TryGetFirstCellWith((c) => c.ColumnIndex > printRangeRightColumnIndex && c.HasContent);
				if (cellInNextRange != null && cellInNextRange.ColumnIndex > right)
					right = cellInNextRange.ColumnIndex;
			}
			return new CellRange(worksheet, new CellPosition(left, printRange.TopRowIndex), new CellPosition(right, printRange.BottomRowIndex));
		}
		private CellRange CalculateExtendedRangeWithRepeatedArea(CellRange range, RepeatedAreaPageModelInterval repeatedAreaModelRange, Worksheet worksheet) {
			return range;
		}
		/// <summary>
		/// Each merged range's top-left and bottom-right corners are combined with the running
		/// corners through UnionPosition, so the result covers every merged range.
		/// </summary>
		private CellRange CalculateMergedCellsExtendedRange(List<CellRange> mergedCells, CellRange printRange) {
			CellPosition topLeft = printRange.TopLeft;
			CellPosition bottomRight = printRange.BottomRight;
			for (int i = 0, n = mergedCells.Count; i < n; i++) {
				CellRange mergedCell = mergedCells[i];
				topLeft = CellPosition.UnionPosition(topLeft, mergedCell.TopLeft, true);
				bottomRight = CellPosition.UnionPosition(bottomRight, mergedCell.BottomRight, false);
			}
			return new CellRange(printRange.Worksheet, topLeft, bottomRight);
		}
		/// <summary>
		/// Each intersected sparkline's cell position is folded into both corners, so the range
		/// reaches every sparkline cell.
		/// </summary>
		private CellRange CalculateSparklineExtendedRange(List<SparklinesForCopyInfo> sparklines, CellRange printRange) {
			CellPosition topLeft = printRange.TopLeft;
			CellPosition bottomRight = printRange.BottomRight;
			foreach (SparklinesForCopyInfo info in sparklines) {
				foreach (ModelSparkline sparkline in info.IntersectedSparklines) {
					topLeft = CellPosition.UnionPosition(topLeft, sparkline.Position, true);
					bottomRight = CellPosition.UnionPosition(bottomRight, sparkline.Position, false);
				}
			}
			return new CellRange(printRange.Worksheet, topLeft, bottomRight);
		}
		/// <summary>
		/// Drawing objects widen the range by their anchor cells. The From anchor can only lower
		/// the top-left column and row, and the To anchor can only raise the bottom-right ones. For
		/// example, a range over columns 2-6 and a picture anchored from column 1 to column 9 give
		/// columns 1-9.
		/// </summary>
		private CellRange CalculatePicturesExtendedRange(List<DrawingObjectActualInfo> drawingObjects, CellRange printRange) {
			CellPosition topLeft = printRange.TopLeft;
			CellPosition bottomRight = printRange.BottomRight;
			int allCount = drawingObjects.Count;
			for (int index = 0; index < allCount; index++) {
				AnchorPointPair pair = drawingObjects[index].AnchorPoints;
				AnchorPoint from = pair.From;
				AnchorPoint to = pair.To;
				if (from.Col < topLeft.Column)
					topLeft = new CellPosition(from.Col, topLeft.Row);
				if (from.Row < topLeft.Row)
					topLeft = new CellPosition(topLeft.Column, from.Row);
				if (to.Col > bottomRight.Column)
					bottomRight = new CellPosition(to.Col, bottomRight.Row);
				if (to.Row > bottomRight.Row)
					bottomRight = new CellPosition(bottomRight.Column, to.Row);
			}
			return new CellRange(printRange.Worksheet, topLeft, bottomRight);
		}
	}
	#endregion
}
