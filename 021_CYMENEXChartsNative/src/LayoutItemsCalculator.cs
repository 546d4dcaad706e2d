/*
 * Turns grid cell assignments into pixel rectangles. Each axis is split into cells with
 * LengthCalculator, and each item's rectangle runs from the start of its first cell to the end of
 * its last spanned cell.
 */
using System.Collections.Generic;
using System;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native
{
    public static class LayoutItemsCalculator
    {

        /// <summary>
        /// Space for count-1 gaps is removed before the length is distributed; for example, 3 cells
        /// in 100 pixels with distance 5 share 90. Each cell's start and end are rounded from a
        /// running offset, and the last cell ends exactly at start + length so rounding never
        /// leaves a gap. Returns null when LengthCalculator reports failure.
        /// </summary>
        static Limits[]? CalculateCellsSizes(int count, IList<ILinearLayoutItem>? definitions, int start, int length, int cellsDistance)
        {
            var info = new List<LinearLayoutInfo>();

            for (var i = 0; i < count; i++)
                info.Add(LinearLayoutInfo.Create(definitions != null && i < definitions.Count ? definitions[i] : null, null));

            if (!LengthCalculator.Calculate(info, length - cellsDistance * (count - 1)))
                return null;

            var sizes = new Limits[count];

            var offset = (double)start;
            int i1 = 0;
            for (; i1 < count - 1; i1++) {
                var end = GeometricUtils.StrongRound(offset + info[i1].SizeInPixels);
                sizes[i1] = new Limits(GeometricUtils.StrongRound(offset), GeometricUtils.StrongRound(end));
                offset = end + cellsDistance;
            }
            sizes[i1] = new Limits((int)offset, start + length);

            return sizes;
        }

        /// <summary>
        /// firstRow holds column limits along the width, and firstColumn holds row limits along the
        /// height. Spans are clipped to the grid, and a null item or one starting outside the grid
        /// gets (-1, -1, 0, 0). Widths and heights include the gaps between spanned cells.
        /// </summary>
        public static DXRectangle[]? CalculateGridItemsBounds(IList<GridLayoutInfo> items, int rowsCount, int columnsCount, DXRectangle availableSize, int itemsDistance, IList<ILinearLayoutItem>? rowDefinitions, IList<ILinearLayoutItem>? columnDefinitions, out Limits[]? firstColumn, out Limits[]? firstRow)
        {
            firstRow = null;
            firstColumn = null;
            if (rowsCount < 1 || columnsCount < 1 || availableSize.IsCollapsed)
                return null;

            firstRow = CalculateCellsSizes(columnsCount, columnDefinitions, availableSize.Left, availableSize.Width, itemsDistance);
            firstColumn = CalculateCellsSizes(rowsCount, rowDefinitions, availableSize.Top, availableSize.Height, itemsDistance);
            if (firstRow == null || firstColumn == null)
                return null;

            var result = new DXRectangle[items.Count];
            var i = 0;

            foreach (var item in items) {
                if (item != null && item.Column < columnsCount && item.Row < rowsCount) {
                    var left = firstRow[item.Column].Start;
                    var top = firstColumn[item.Row].Start;
                    var right = Math.Min(item.Column + item.ColumnSpan, columnsCount) - 1;
                    var bottom = Math.Min(item.Row + item.RowSpan, rowsCount) - 1;
                    int width = firstRow[right].End - left,
                        height = firstColumn[bottom].End - top;
                    result[i++] = new DXRectangle(left, top, width, height);
                }
                else result[i++] = new DXRectangle(-1, -1, 0, 0);
            }

            return result;
        }

        /// <summary>
        /// Pads a copy with default definitions up to count; a longer list is left as is.
        /// </summary>
        public static IList<ILinearLayoutItem>? EnsureDefinitions(int count, IList<ILinearLayoutItem>? definitions) {
            IList<ILinearLayoutItem> result = new List<ILinearLayoutItem>(definitions);
            for (int i = definitions.Count; i < count; i++)
                result.Add(LinearLayoutInfo.Create(null, null));
            return result;
        }

    }
}
