/*
 * Maps the visible part of a heatmap to screen pixels and answers drawing, hit-testing and bounds
 * queries. Calculate turns the axes' visual ranges into refined coordinates, finds the visible
 * cell range on each axis, and converts cell edge coordinates to clamped pixel separators. The
 * constructor rebases the separators to the drawing bounds and picks, per axis, which separator
 * forms a cell's left or top edge. CreateHeatmap paints a row-major color buffer, and the cell,
 * row, column and hit-test queries reuse the same separators offset by the first visible indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Charts.Native;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Heatmap.Native {
    public class HeatmapGeometry {
        private readonly IAdditionalValuesProvider emptyCellsProvider;
        /// <summary>
        /// Map a visible cell offset to the separator index of its edge. On a reversed axis the
        /// left or top edge is offset + 1, so widths and heights stay non-negative.
        /// </summary>
        private readonly Func<int, int> getLeftIndex, getTopIndex, getRightIndex, getBottomIndex;
        public static HeatmapGeometry Calculate(HeatmapRefinedSeries series, IAxisData axisX, IAxisData axisY, Func<double, double, DXPoint> getScreenPoint) {
            double minValueX = axisX.AxisScaleTypeMap.InternalToRefined(axisX.VisualRange.Min);
            double maxValueX = axisX.AxisScaleTypeMap.InternalToRefined(axisX.VisualRange.Max);
            double minValueY = axisY.AxisScaleTypeMap.InternalToRefined(axisY.VisualRange.Min);
            double maxValueY = axisY.AxisScaleTypeMap.InternalToRefined(axisY.VisualRange.Max);
            Limits xIndexLimits = CalculateVisualCellIndexes(series.CellXCoords, minValueX, maxValueX);
            Limits yIndexLimits = CalculateVisualCellIndexes(series.CellYCoords, minValueY, maxValueY);
            if(!xIndexLimits.IsValid || !yIndexLimits.IsValid) return null;
            // Pairs min X with max Y for one corner and max X with min Y for the other; the
            // absolute differences give the pixel size whichever way the axes run.
            DXPoint topLeft = getScreenPoint(minValueX, maxValueY);
            DXPoint bottomRight = getScreenPoint(maxValueX, minValueY);
            int screenWidth = Math.Abs(bottomRight.X - topLeft.X);
            int screenHeight = Math.Abs(bottomRight.Y - topLeft.Y);
            double refinedScreenWidth = maxValueX - minValueX;
            double refinedScreenHeight = maxValueY - minValueY;
            // Takes separators from Start through End + 1, the edges of the visible cells, and
            // clamps each pixel to the visible size so partly visible edge cells stop at the
            // border. The Y conversion inverts the reverse flag because pixel rows grow downward.
            IList<int> xSeparators = ConvertToScreenCoord(series.CellXCoords, xIndexLimits.Start, xIndexLimits.End + 1, x => Math.Min(Math.Max(0, ToVisualRangePixelCoord(x, minValueX, refinedScreenWidth, screenWidth, axisX.Reverse)), screenWidth));
            IList<int> ySeparators = ConvertToScreenCoord(series.CellYCoords, yIndexLimits.Start, yIndexLimits.End + 1, y => Math.Min(Math.Max(0, ToVisualRangePixelCoord(y, minValueY, refinedScreenHeight, screenHeight, !axisY.Reverse)), screenHeight));
            return new HeatmapGeometry(xSeparators, ySeparators, xIndexLimits.Start, yIndexLimits.Start, new DXPoint(Math.Min(topLeft.X, bottomRight.X), Math.Min(topLeft.Y, bottomRight.Y)), series.HeatmapData);
        }
        private static IList<int> ConvertToScreenCoord(IList<double> coords, int start, int end, Func<double, int> convert) {
            List<int> separators = new List<int>();
            for(int i = start; i <= end; i++)
                separators.Add(convert(coords[i]));
            return separators;
        }
        /// <summary>
        /// Start is the last edge at or below the range minimum and End the last edge at or below
        /// the maximum, ignoring the final edge, so both are cell indexes. With edges [0, 1, 2, 3]
        /// and range 0.5 to 2.5, Start is 0 and End is 2. A range lying wholly past either end
        /// gives Invalid.
        /// </summary>
        static Limits CalculateVisualCellIndexes(IList<double> values, double minRangeValue, double maxRangeValue) {
            if(values.Count == 0 || values[values.Count - 1] <= minRangeValue || values[0] >= maxRangeValue) return Limits.Invalid;
            int start = Int32.MinValue;
            int end = Int32.MinValue;
            for(int i = 0; i < values.Count - 1; i++) {
                if(values[i] <= minRangeValue)
                    start = i;
                if(values[i] <= maxRangeValue)
                    end = i;
            }
            if(start == Int32.MinValue)
                start = 0;
            if(end == Int32.MinValue)
                end = values.Count - 1;
            return new Limits(start, end);
        }
        /// <summary>
        /// Scales the offset linearly and truncates: value 1, min 0, size 4 and width 200 give 50,
        /// or 150 when reversed.
        /// </summary>
        static int ToVisualRangePixelCoord(double value, double min, double size, int visualRangePixelWidth, bool reverse) {
            double ratio = (value - min) / size;
            return (int)((reverse ? 1 - ratio : ratio) * visualRangePixelWidth);
        }

        bool ReverseX { get; }
        bool ReverseY { get; }
        public IList<int> XSeparators { get; }
        public IList<int> YSeparators { get; }
        public int FirstVisibleXIndex { get; }
        public int FirstVisibleYIndex { get; }
        public DXRectangle Bounds { get; }
        public HeatmapGeometry(IList<int> xSeparators, IList<int> ySeparators, int firstVisibleXIndex, int firstVisibleYIndex, DXPoint location, IAdditionalValuesProvider emptyCellsProvider) {
            this.emptyCellsProvider = emptyCellsProvider;
            XSeparators = xSeparators;
            YSeparators = ySeparators;
            FirstVisibleXIndex = firstVisibleXIndex;
            FirstVisibleYIndex = firstVisibleYIndex;
            // A first separator greater than the last means the axis runs reversed on screen.
            ReverseX = xSeparators[0] > xSeparators[xSeparators.Count - 1];
            ReverseY = ySeparators[0] > ySeparators[ySeparators.Count - 1];
            if(ReverseX) {
                getLeftIndex = x => x + 1;
                getRightIndex = x => x;
            } else {
                getLeftIndex = x => x;
                getRightIndex = x => x + 1;
            }
            if(ReverseY) {
                getTopIndex = y => y + 1;
                getBottomIndex = y => y;
            } else {
                getTopIndex = y => y;
                getBottomIndex = y => y + 1;
            }
            // Bounds come from the smallest and largest separators shifted by the location. The
            // separators are then rebased so the bounds' left and top edges sit at 0.
            int left = xSeparators[ReverseX ? xSeparators.Count - 1 : 0] + location.X;
            int top = ySeparators[ReverseY ? ySeparators.Count - 1 : 0] + location.Y;
            int right = xSeparators[ReverseX ? 0 : xSeparators.Count - 1] + location.X;
            int bottom = ySeparators[ReverseY ? 0 : ySeparators.Count - 1] + location.Y;
            Bounds = xSeparators.Count == 0 || ySeparators.Count == 0 ? DXRectangle.Empty : new DXRectangle(left, top, right - left, bottom - top);
            XSeparators = xSeparators.Select(x => x + location.X - left).ToList();
            YSeparators = ySeparators.Select(y => y + location.Y - top).ToList();
        }
        /// <summary>
        /// Counts separators passed before the coordinate. With increasing [0, 50, 100], a
        /// coordinate of 60 gives 1. With decreasing [100, 50, 0], it gives 0, the cell between 100
        /// and 50. A coordinate before the first separator gives -1.
        /// </summary>
        int CalculateViewportCellAxisIndex(IList<int> separators, double coord, bool isIncreasing) {
            int cellAxisIndex = -1;
            for(int i = 0; i < separators.Count; i++) {
                if((isIncreasing && coord < separators[i]) || (!isIncreasing && coord >= separators[i])) break;
                cellAxisIndex++;
            }
            return cellAxisIndex;
        }
        bool AreBoundsCorrect(int leftSeparatorIndex, int topSeparatorIndex, int rightSeparatorIndex, int bottomSeparatorIndex) {
            return leftSeparatorIndex < 0 || leftSeparatorIndex > XSeparators.Count - 1 || rightSeparatorIndex < 0 || rightSeparatorIndex > XSeparators.Count - 1 || topSeparatorIndex < 0 || topSeparatorIndex > YSeparators.Count - 1 || bottomSeparatorIndex < 0 || bottomSeparatorIndex > YSeparators.Count - 1;
        }
        DXRectangle GetAbsoluteBounds(int leftSeparatorIndex, int topSeparatorIndex, int rightSeparatorIndex, int bottomSeparatorIndex, bool shouldCalcRelative = false) {
            if(AreBoundsCorrect(leftSeparatorIndex, topSeparatorIndex, rightSeparatorIndex, bottomSeparatorIndex)) return new DXRectangle();
            return new DXRectangle(XSeparators[leftSeparatorIndex] + (shouldCalcRelative ? 0 : Bounds.Left), YSeparators[topSeparatorIndex] + (shouldCalcRelative ? 0 : Bounds.Top), XSeparators[rightSeparatorIndex] - XSeparators[leftSeparatorIndex], YSeparators[bottomSeparatorIndex] - YSeparators[topSeparatorIndex]);
        }
        /// <summary>
        /// Fills the half-open area [left, right) by [top, bottom) in a row-major buffer
        /// screenWidth pixels wide.
        /// </summary>
        void DrawRect(int[] heatmap, int left, int top, int right, int bottom, int color, int screenWidth) {
            for(int i = top; i < bottom; i++) {
                int c = i * screenWidth;
                for(int j = left; j < right; j++)
                    heatmap[c + j] = color;
            }
        }
        /// <summary>
        /// Joins runs of consecutive non-empty rectangles, and an empty one ends a run: [A, B,
        /// empty, C] becomes [A ∪ B, C].
        /// </summary>
        List<DXRectangle> MergeLineCells(List<DXRectangle> cells) {
            List<DXRectangle> mergedCells = new List<DXRectangle>();
            DXRectangle current = DXRectangle.Empty;
            foreach(DXRectangle rect in cells) {
                if(!rect.IsEmpty)
                    current = current.IsEmpty ? rect : DXRectangle.Union(current, rect);
                else if(!current.IsEmpty) {
                    mergedCells.Add(current);
                    current = DXRectangle.Empty;
                }
            }
            if(!current.IsEmpty)
                mergedCells.Add(current);
            return mergedCells;
        }
        public int[] CreateHeatmap(HeatmapData heatmapData) {
            // Returns null for zero-area bounds. Otherwise each visible cell i, j is filled with
            // the color at row FirstVisibleYIndex + j, column FirstVisibleXIndex + i.
            if(Bounds.Height == 0 || Bounds.Width == 0) return null;
            int[] heatmap = new int[Bounds.Width * Bounds.Height];
            int columnIndex = FirstVisibleXIndex, rowIndex = FirstVisibleYIndex;
            IList<int> xSeparators = XSeparators, ySeparators = YSeparators;
            int xCount = xSeparators.Count, yCount = ySeparators.Count, screenWidth = Bounds.Width;
            int[,] heatmapData_Colors = heatmapData.Colors;
            for(int i = 0; i < xCount - 1; i++) {
                for(int j = 0; j < ySeparators.Count - 1; j++)
                    DrawRect(heatmap, xSeparators[getLeftIndex(i)], ySeparators[getTopIndex(j)], xSeparators[getRightIndex(i)], ySeparators[getBottomIndex(j)], heatmapData_Colors[rowIndex + j, columnIndex + i], screenWidth);
            }
            return heatmap;
        }
        public DXRectangle GetCellBounds(CellIndex cellIndex, bool shouldCalcRelative = false) {
            // Empty cells report an empty rectangle. Other cells convert their absolute index to
            // an offset from the first visible cell. A cell outside the visible range gets
            // separator indexes outside the lists, so GetAbsoluteBounds returns a default
            // rectangle.
            if(emptyCellsProvider.IsCellEmpty(cellIndex.X, cellIndex.Y)) return DXRectangle.Empty;
            return GetAbsoluteBounds(getLeftIndex(cellIndex.X - FirstVisibleXIndex), getTopIndex(cellIndex.Y - FirstVisibleYIndex), getRightIndex(cellIndex.X - FirstVisibleXIndex), getBottomIndex(cellIndex.Y - FirstVisibleYIndex), shouldCalcRelative);
        }
        public List<DXRectangle> GetRowBounds(int rowIndex, bool shouldCalcRelative = false) {
            List<DXRectangle> rects = new List<DXRectangle>();
            // Walks only the visible columns, one fewer than the separators, and merges adjacent
            // non-empty cells so a row yields one rectangle per unbroken run.
            for(int i = FirstVisibleXIndex; i < FirstVisibleXIndex + XSeparators.Count - 1; i++)
                rects.Add(GetCellBounds(new CellIndex(i, rowIndex), shouldCalcRelative));
            return MergeLineCells(rects);
        }
        public List<DXRectangle> GetColumnBounds(int columnIndex, bool shouldCalcRelative = false) {
            List<DXRectangle> rects = new List<DXRectangle>();
            for(int i = FirstVisibleYIndex; i < FirstVisibleYIndex + YSeparators.Count - 1; i++)
                rects.Add(GetCellBounds(new CellIndex(columnIndex, i), shouldCalcRelative));
            return MergeLineCells(rects);
        }
        public CellIndex CalculateCellIndex(DXPoint point) {
            // Points outside Bounds give Invalid. Other points are made relative to the bounds and
            // resolved per axis, with direction taken from the reverse flags.
            if(!Bounds.Contains(point)) return CellIndex.Invalid;
            DXPoint relativePoint = new DXPoint(point.X - Bounds.Left, point.Y - Bounds.Top);
            return new CellIndex(FirstVisibleXIndex + CalculateViewportCellAxisIndex(XSeparators, relativePoint.X, !ReverseX), FirstVisibleYIndex + CalculateViewportCellAxisIndex(YSeparators, relativePoint.Y, !ReverseY));
        }
    }
}
