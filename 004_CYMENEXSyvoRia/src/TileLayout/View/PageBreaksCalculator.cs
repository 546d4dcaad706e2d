/*
 * Computes the row and column page breaks of a worksheet for page-layout display. Calculate
 * temporarily replaces the workbook's chart and shape image services with printing wrappers and
 * builds a GridCalculator, ShapeCachedActualInfoHelper and PageCalculator over the shared GridRows
 * and GridColumns. It then takes one of three paths: the prepared print range, an empty sheet
 * without a print area, or an empty print area. Breaks come from the PageGridIntervals that the
 * PageCalculator yields, mapped from layout coordinates back to model row and column indices.
 * Initialize must run before any other step, since every later step uses the fields it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#region using
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout.Print;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.XtraPrinting.Native;

#endregion
namespace CYMENEX.SyvoRia.TileLayout.View {
    public class PageBreaksCalculator {
        readonly CellRange visibleRange;
        GridCalculator gridCalculator;
        PageCalculator pageCalculator;
        ShapeCachedActualInfoHelper drawingHelper;
        public PageBreaksCalculator(Worksheet sheet, CellRange visibleRange) {
            this.visibleRange = visibleRange;
            this.Sheet = sheet;
            // The divisors 128 and 32 are the same values later passed as the row and column tile
            // sizes to CalculateAndAddPageBreaks.
            this.GridRows = new GridItems(IndicesChecker.MaxRowCount / 128);
            this.GridColumns = new GridItems(IndicesChecker.MaxColumnCount / 32);
            // At -1, CalculatePrintRanges leaves every area at its own right edge; a caller must
            // set this public field to widen areas when there is no print area.
            LastColumnIndex = -1;
        }
        Worksheet Sheet { get; }
        GridItems GridRows { get; }
        GridItems GridColumns { get; }

		GridCalculator CreateGridCalculator() {
            return new GridCalculator(Sheet);
        }
        /// <summary>
        /// Returns null when the client bounds check fails or when tile offsets or print ranges
        /// cannot be prepared; otherwise returns a result that may still hold no breaks.
        /// </summary>
        public LayoutPageBreaks Calculate() {
            DocumentModel workbook = Sheet.Workbook;
            workbook.SetPrintLayoutManager();

            // The original services are kept so the finally block can register them again; a null
            // service is neither wrapped nor restored.
            IChartImageService originalChartImageService = workbook.GetService<IChartImageService>();
            IShapeImageService originalShapeImageService = workbook.GetService<IShapeImageService>();
            try {
                if(originalChartImageService != null) {
                    PrintingChartImageService printingChartImageService = new PrintingChartImageService(originalChartImageService);
                    workbook.RemoveService(typeof(IChartImageService));
                    workbook.AddService(typeof(IChartImageService), printingChartImageService);
                }
                if(originalShapeImageService != null) {
                    PrintingShapeImageService printingShapeImageService = new PrintingShapeImageService(originalShapeImageService) { RenderUnsupportedItems = workbook.PrintOptions.PrintPlaceholders };
                    workbook.RemoveService(typeof(IShapeImageService));
                    workbook.AddService(typeof(IShapeImageService), printingShapeImageService);
                }

                // Initialize runs after the swap, so the calculators are created while the
                // printing services are registered.
                Initialize();

                if(!pageCalculator.CheckClientBounds()) return null;
                // A false result means there is no printable data: the print area's own intervals
                // are used if one exists, otherwise the sheet from cell (0,0) to the visible
                // range's bottom-right.
                if(!pageCalculator.PreparePrintRange()) {
                    if(pageCalculator.HasPrintArea) return CalculatePageBreaksForEmptyRangeForPrintArea();
                    return CalculatePageBreaksForEmptyRange();
                }
                return CalculateCore(pageCalculator.PrintRange);
            } finally {
                // Restores the originals and removes the print layout manager even when a
                // calculation throws or returns early.
                if(originalChartImageService != null) {
                    workbook.RemoveService(typeof(IChartImageService));
                    workbook.AddService(typeof(IChartImageService), originalChartImageService);
                }
                if(originalShapeImageService != null) {
                    workbook.RemoveService(typeof(IShapeImageService));
                    workbook.AddService(typeof(IShapeImageService), originalShapeImageService);
                }
                workbook.RemovePrintLayoutManager();
            }
        }
        void Initialize() {
            this.gridCalculator = CreateGridCalculator();
            this.drawingHelper = new ShapeCachedActualInfoHelper(Sheet, gridCalculator, GridRows, false);
            this.pageCalculator = new PageCalculator(Sheet, GridRows, GridColumns, gridCalculator, drawingHelper, 0);
        }
        /// <summary>
        /// Print ranges and the last row must be known before CalculatePageInfo runs, because the
        /// page intervals read in CalculatePageBreaks depend on it.
        /// </summary>
        LayoutPageBreaks CalculateCore(CellRangeBase printRange) {
            int lastRow;
            if(!CalculateRanges(printRange, out lastRow))
                return null;
            pageCalculator.CalculatePageInfo(lastRow);
            return CalculatePageBreaks();
        }
        protected bool CalculateRanges(CellRangeBase printRange, out int lastRow) {
            lastRow = -1;
            if(!PrepareTileOffset())
                return false;
            return CalculatePrintRanges(printRange, ref lastRow);
        }
        bool PrepareTileOffset() {
            if(!gridCalculator.PrepareTileColumnOffsets(GridColumns.TileOffsets))
                return false;
            if(!gridCalculator.PrepareTileRowOffsets(GridRows.TileOffsets))
                return false;
            return true;
        }
        /// <summary>
        /// Returns true if at least one area maps to a non-empty grid range; lastRow becomes the
        /// highest model row index reached by such a range and is left unchanged otherwise.
        /// </summary>
        protected bool CalculatePrintRanges(CellRangeBase printRange, ref int lastRow) {
            bool hasResult = false;
            foreach(CellRange range in printRange.GetAreasEnumerable()){
                Sheet.Workbook.EnsureOperationIsNotCancelled();
                // Without a print area, and with LastColumnIndex beyond the area's right edge, the
                // area is widened to LastColumnIndex, keeping its top-left and bottom row; e.g.
                // columns 0..5 with LastColumnIndex 9 are added as columns 0..9.
                GridRange gridRange = pageCalculator.AddPrintRange(!pageCalculator.HasPrintArea && LastColumnIndex > range.RightColumnIndex ? new CellRange(range.Worksheet, range.TopLeft, new CellPosition(LastColumnIndex, range.BottomRowIndex)) : range);
                if(gridRange.IsEmpty)
                    continue;
                hasResult = true;
                lastRow = Math.Max(lastRow, GridRows[gridRange.Rows.Last].ModelIndex);
            }
            return hasResult;
        }
        LayoutPageBreaks CalculatePageBreaks() {
            LayoutPageBreaks result = new LayoutPageBreaks();
            IEnumerable<PageGridIntervals> intervalsInfo = pageCalculator.CalculatePageIntervals();
            foreach(PageGridIntervals pageIntervals in intervalsInfo){
                if(pageIntervals.ColumnIntervals.Count <= 0 || pageIntervals.RowIntervals.Count <= 0) continue;
                // Row limits become the Start/End of the column breaks and column limits those of
                // the row breaks, so each break spans the page's extent across it.
                Tuple<int, int> rowLimits = GetLimits(pageIntervals.RowIntervals, GridRows);
                Tuple<int, int> columnLimits = GetLimits(pageIntervals.ColumnIntervals, GridColumns);

                CalculateAndAddPageBreaks(result.ColumnBreaks, pageIntervals.ColumnIntervals, rowLimits.Item1, rowLimits.Item2, GridColumns, 32, Sheet.ColumnBreaks);
                CalculateAndAddPageBreaks(result.RowBreaks, pageIntervals.RowIntervals, columnLimits.Item1, columnLimits.Item2, GridRows, 128, Sheet.RowBreaks);
            }
            return result;
        }
        /// <summary>
        /// First is the model index at the start of the first interval's last sub-interval; last is
        /// the index at the end of the final interval's last sub-interval.
        /// </summary>
        Tuple<int, int> GetLimits(List<IGridInterval> intervals, GridItems gridItems) {
            int first = GetModelIndex(gridItems, intervals[0].Last().First);
            int last = GetModelIndex(gridItems, intervals[intervals.Count - 1].Last().Last);
            return new Tuple<int, int>(first, last);
        }
        /// <summary>
        /// Drops the closing entry a previous page appended, so only the current page's closing
        /// break stays at the tail. It then adds one break after every interval except the last,
        /// plus a non-custom closing break at the end of the last interval.
        /// </summary>
        void CalculateAndAddPageBreaks(List<LayoutPageBreak> result, List<IGridInterval> intervals, int first, int last, GridItems gridItems, int tileSize, PageBreakCollection customBreaks) {
            if (result.Count > 0)
                result.RemoveAt(result.Count - 1);
            int customIdx = -1;
            // This call only moves customIdx past custom breaks at or before the page's first
            // item; its result is ignored.
            IsCustomPageBreak(customBreaks, ref customIdx, GetModelIndex(gridItems, intervals[0].Last().First));
            for(int i = 0; i < intervals.Count - 1; i++) {
                LayoutCoordinate position = intervals[i].Last().Last;
                // The break Position comes from the coordinate after Increment(tileSize), not from
                // the interval's last item, unlike the closing break added after the loop.
                position.Increment(tileSize);
                int index = GetModelIndex(gridItems, position);
                bool isCustom = IsCustomPageBreak(customBreaks, ref customIdx, index);
                AddPageBreak(result, index , first, last, isCustom);
            }
            AddPageBreak(result, gridItems, intervals[intervals.Count - 1].Last().Last, first, last, false);
        }
        /// <summary>
        /// Uses index as a cursor into the custom break list, which must be sorted for
        /// BinarySearch. On first use it searches for modelGridIndex and, if that is not found,
        /// steps to the largest break below it. E.g. breaks [5, 20] and 10: the search gives ~1, so
        /// index 0; 5 &lt;= 10 returns true and index becomes 1. A later call with 15 returns false
        /// because 20 &gt; 15.
        /// </summary>
        bool IsCustomPageBreak(PageBreakCollection customBreaks, ref int index, int modelGridIndex) {
            if(index < 0) {
                index = customBreaks.InnerList.BinarySearch(modelGridIndex);
                if(index < 0)
                    index = ~index - 1;
            }
            // An index of -1, meaning every break lies after the value, fails this check and stays
            // negative, so the next call searches again.
            if(index >= 0 && index < customBreaks.Count) {
                if(customBreaks[index] <= modelGridIndex) {
                    index++;
                    return true;
                }

            }
            return false;
        }
        void AddPageBreak(List<LayoutPageBreak> result, GridItems gridItems, LayoutCoordinate layoutPosition, int first, int last, bool isCustom) {
            result.Add(new LayoutPageBreak() { Position = GetModelIndex(gridItems, layoutPosition), Start = first, End = last, IsCustom = isCustom });
        }
        void AddPageBreak(List<LayoutPageBreak> result, int position, int first, int last, bool isCustom) {
            result.Add(new LayoutPageBreak() { Position = position, Start = first, End = last, IsCustom = isCustom });
        }
        int GetModelIndex(GridItems gridItems, LayoutCoordinate layoutPosition) {
            return gridItems[layoutPosition].ModelIndex;
        }
        LayoutPageBreaks CalculatePageBreaksForEmptyRange() {
            if(!PrepareTileOffset())
                return null;
            LayoutPageBreaks result = new LayoutPageBreaks();
            CellRange range = new CellRange(Sheet, new CellPosition(0, 0), visibleRange.BottomRight);
            CalculatePageBreaksForEmptyRangeCore(result, range, true, true);
            return result;
        }
        LayoutPageBreaks CalculatePageBreaksForEmptyRangeForPrintArea() {
            if (!PrepareTileOffset())
                return null;
            PrintTileLayoutAreaCalculator calculator = new PrintTileLayoutAreaCalculator(Sheet, drawingHelper);
            CellRangeBase range = calculator.GetActualPrintArea();
            LayoutPageBreaks result = new LayoutPageBreaks();
            // Only CellIntervalRange areas are handled: a row interval extends to the right, a
            // column interval extends downward, and other area kinds are skipped.
            foreach (CellRange pageRangeCore in range.GetAreasEnumerable())
            {
                if (!(pageRangeCore is CellIntervalRange pageRange))
                    continue;
                CalculatePageBreaksForEmptyRangeCore(result, pageRange, pageRange.IsRowInterval, pageRange.IsColumnInterval);
            }
            return result;
        }
        /// <summary>
        /// Grows the range tile by tile until its first page stops changing, then adds that page's
        /// right and bottom edges as one column break and one row break.
        /// </summary>
        void CalculatePageBreaksForEmptyRangeCore(LayoutPageBreaks result, CellRange range, bool expandRight, bool expandDown) {
            int tileRight = GridColumns.GetTileIndex(expandRight ? visibleRange.BottomRight.Column : range.BottomRight.Column);
            int tileBottom = GridRows.GetTileIndex(expandDown ? visibleRange.BottomRight.Row : range.BottomRight.Row);
            while(true) {
                // Clears the ranges added in the previous pass, so each pass lays out only the
                // current pageRange.
                pageCalculator.ClearPrintRanges();
                int tileR = tileRight;
                int tileB = tileBottom;
                int colR = expandRight ? GetLastModelIndexInTile(GridColumns, tileRight) : range.BottomRight.Column;
                int rowB = expandDown ? GetLastModelIndexInTile(GridRows, tileBottom) : range.BottomRight.Row;
                CellRange pageRange = new CellRange(Sheet, range.TopLeft, new CellPosition(colR, rowB));
                int lastRow = -1;
                // Returns without adding breaks if nothing maps to the grid or if the first page
                // lacks column or row intervals.
                if(!CalculatePrintRanges(pageRange, ref lastRow))
                    return;
                pageCalculator.CalculatePageInfo(lastRow);
                IEnumerator<PageGridIntervals> enumerator = pageCalculator.CalculatePageIntervals().GetEnumerator();
                if(!enumerator.MoveNext()) return;
                PageGridIntervals pageIntervals = enumerator.Current;
                if(pageIntervals.ColumnIntervals.Count <= 0 || pageIntervals.RowIntervals.Count <= 0) return;
                LayoutPageBreak[] bounds = CalculateOnePageBreaks(pageIntervals);
                // A single column interval means the whole width still fits on one page, so one
                // more tile is tried if any remain; e.g. tileRight 2 out of 5 tiles becomes 3 and
                // the loop repeats. Rows follow the same rule.
                if(pageIntervals.ColumnIntervals.Count == 1 & expandRight && tileRight < GridColumns.TileOffsets.Count - 1)
                    tileRight++;
                if(pageIntervals.RowIntervals.Count == 1 & expandDown && tileBottom < GridRows.TileOffsets.Count - 1)
                    tileBottom++;
                // The loop ends only in a pass where neither tile index moved, so the added breaks
                // come from the largest range tried.
                if(tileR >= tileRight && tileB >= tileBottom) {
                    result.ColumnBreaks.Add(bounds[0]);
                    result.RowBreaks.Add(bounds[1]);
                    break;
                }
            }
        }
        int GetLastModelIndexInTile(GridItems gridItems, int tileIndex) {
            // For any tile except the last, the result is the next tile's offset minus one; e.g.
            // offsets [0, 32, 64] and tile 1 give 63.
            if(tileIndex < gridItems.TileOffsets.Count - 1)
                return gridItems.TileOffsets[tileIndex + 1] - 1;
            return IndicesChecker.MaxColumnIndex;
        }
        /// <summary>
        /// Takes the last sub-interval of the first column and first row interval. It returns a
        /// column break at the last column spanning the top to bottom rows, then a row break at the
        /// bottom row spanning the first to last columns, with IsCustom left at its default.
        /// </summary>
        LayoutPageBreak[] CalculateOnePageBreaks(PageGridIntervals pageIntervals) {
            GridInterval columns = pageIntervals.ColumnIntervals[0].Last();
            int first = GetModelIndex(GridColumns, columns.First);
            int last = GetModelIndex(GridColumns, columns.Last);
            GridInterval rows = pageIntervals.RowIntervals[0].Last();
            int top = GetModelIndex(GridRows, rows.First);
            int bottom = GetModelIndex(GridRows, rows.Last);
            return new[] { new LayoutPageBreak() { Position = last, Start = top, End = bottom }, new LayoutPageBreak() { Position = bottom, Start = first, End = last } };
        }
        public int LastColumnIndex;
    }
}
