/*
 * Measures a worksheet's preliminary page grids. Each column or row of the extended print range
 * with a positive size gets one item, laid end to end from 0. The print range's bounds are then
 * passed to DetectActualRange. Rows check for cancellation periodically. Invalid or empty grids
 * yield null. EnsureColumnGridExists grows an existing column grid on demand.
 */
#region Using Directives

using System;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Fonts;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office.Services;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public static class PreliminaryPageGridCalculator {
        /// <summary>
        /// Checked by model index, at rows 0, 8192, 16384 and so on, and only when that row has a
        /// positive height.
        /// </summary>
        const int IntervalForCheckCancelIndicator = 8192;
        public static PreliminaryPageSetGrid CreatePageSetGridColumns(PreliminaryDocumentLayout layout, DocumentLayoutCache cache) {
            PageGrid grid = new PageGrid();
            CalculateColumnGrid(grid, layout, cache);
            // Null covers both an invalid and an empty grid.
            if (!grid.IsValid || grid.IsEmpty)
                return null;
            return new PreliminaryPageSetGrid(grid);
        }
        public static PreliminaryPageSetGrid CreatePageSetGridRows(PreliminaryDocumentLayout layout) {
            PageGrid grid = new PageGrid();
            CalculateRowGrid(grid, layout);
            if (!grid.IsValid || grid.IsEmpty)
                return null;
            return new PreliminaryPageSetGrid(grid);
        }
        /// <summary>
        /// Extends an existing column grid to the right until it reaches the given width, a manual
        /// column break or the sheet's last column. Returns the index of the last grid item.
        /// </summary>
        public static short EnsureColumnGridExists(Worksheet sheet, PageGrid grid, int width, IColumnWidthCalculationService service, DocumentLayoutCache cache) {
            // Already wide enough: the grid is left unchanged.
            if (width <= grid.Last.Far)
                return (short)(grid.Count - 1);
            int startActualIndex = grid.ActualFirstIndex;
            // Continues from the model index after the last item, with near edges continuing from
            // its far edge.
            int startModelIndex = grid.Last.ModelIndex;
            int near = grid.Last.Far;
            int lastIndex = grid.Count - 1;
            // This loop ends at a break, once the width is reached, or at the sheet's last column.
            // Hidden columns with zero width add no progress toward the width.
            while (startModelIndex < sheet.MaxColumnCount - 1) {
                startModelIndex++;
                int extent = service.CalculateColumnWidth(sheet, startModelIndex, cache.MaxDigitWidth, cache.MaxDigitWidthInPixels);
                if (extent > 0) {
                    // A manual break stops the extension without adding that column.
                    if (grid.Count > 0 && IsColumnBreakBefore(sheet, startModelIndex)) {
                        break;
                    }
                    lastIndex = grid.Count;
                    PageGridItem item = new PageGridItem(lastIndex, startModelIndex, near, extent);
                    grid.Add(item);
                    near += extent;
                    // The column that reaches width is kept: near 950, width 1000 and a 120-unit
                    // column end at 1070.
                    if (near >= width) {
                        break;
                    }
                }
            }
            // The actual range keeps its first index and ends at the last added item, or at the
            // old last item if nothing was added.
            grid.SetActualIndices(startActualIndex, lastIndex);
            return (short)lastIndex;
        }
        static void CalculateColumnGrid(PageGrid grid, PreliminaryDocumentLayout layout, DocumentLayoutCache cache) {
            Guard.ArgumentNotNull(layout, "layout");
            Guard.ArgumentNotNull(cache, "columnWidthCache");
            float maxDigitWidth = cache.MaxDigitWidth;
            float maxDigitWidthInPixels = cache.MaxDigitWidthInPixels;
            CellRange sourceRange = layout.ExtendedPrintRange;
            Worksheet sheet = (Worksheet)sourceRange.Worksheet;
            LogCalculateColumnGridBefore(sheet);
            IColumnWidthCalculationService service = layout.ColumnService;
            int start = sourceRange.TopLeft.Column;
            int end = sourceRange.BottomRight.Column;
            int near = 0;
            for (int i = start; i <= end; i++) {
                int extent = service.CalculateColumnWidth(sheet, i, maxDigitWidth, maxDigitWidthInPixels);
                // Skipping sizeless columns makes grid and model indices diverge: if column 2 has
                // width 0, columns 0, 1 and 3 get indices 0, 1 and 2.
                if (extent <= 0)
                    continue;
                PageGridItem item = new PageGridItem(grid.Count, i, near, extent);
                grid.Add(item);
                near += extent;
            }
            CellRange range = layout.PrintRange;
            // Items cover the extended range, but only the print range's first and last columns
            // are passed as the actual bounds.
            grid.DetectActualRange(range.TopLeft.Column, range.BottomRight.Column);
        }
        static void CalculateRowGrid(PageGrid grid, PreliminaryDocumentLayout layout) {
            Guard.ArgumentNotNull(layout, "layout");
            Worksheet sheet = layout.Sheet;
            DocumentModel workbook = sheet.Workbook;
            LogCalculateRowGridBefore(workbook);
            CellRange sourceRange = layout.ExtendedPrintRange;
            int start = sourceRange.TopLeft.Row;
            int end = sourceRange.BottomRight.Row;
            int near = 0;
            IColumnWidthCalculationService service = layout.ColumnService;
            ICancellationTokenProvider cancellationTokenProvider = workbook.GetService<ICancellationTokenProvider>();
            for (int i = start; i <= end; i++) {
                int extent = service.CalculateRowHeight(sheet, i);
                if (extent <= 0)
                    continue;
                PageGridItem item = new PageGridItem(grid.Count, i, near, extent);
                grid.Add(item);
                near += extent;
                // Without a cancellation provider, the loop never checks.
                if (cancellationTokenProvider != null && i % IntervalForCheckCancelIndicator == 0)
                    cancellationTokenProvider.ThrowIfCancellationRequested();
            }
            CellRange range = layout.PrintRange;
            grid.DetectActualRange(range.TopLeft.Row, range.BottomRight.Row);
        }
        static void LogCalculateRowGridBefore(DocumentModel workbook) {
            LogServiceHelper.LogMessage(workbook, LogCategory.Measurement, "{ \"name\": \"PreliminaryPageGridCalculator.CalculateRowGrid\" }");
        }
        static void LogCalculateColumnGridBefore(Worksheet sheet) {
            LogServiceHelper.LogMessage(sheet.Workbook, LogCategory.Measurement, "{\"name\": \"PreliminaryPageGridCalculator.CalculateColumnGrid\" }");
        }
        static bool IsColumnBreakBefore(Worksheet sheet, int columnIndex) {
            // Fit-to-page with a nonzero page count across disables manual column breaks, matching
            // the checker choice in PageSetGridBuilderContextFactory.
            if (sheet.PrintSetup.FitToPage && sheet.PrintSetup.FitToWidth != 0)
                return false;
            return sheet.ColumnBreaks.Contains(columnIndex);
        }
    }
}
