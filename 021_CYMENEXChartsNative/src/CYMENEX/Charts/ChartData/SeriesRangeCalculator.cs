/*
 * Computes the minimum and maximum of a series over a range of point indexes. GetMinMaxFromSeries
 * walks the range from both ends toward the middle and skips empty points. It hands each remaining
 * point to a subclass hook, which decides which values count: the stacked totals, a single max
 * value, or the view's own min and max. The nested container collects the extremes for one call.
 */
using System.Linq;
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.ChartData {
    abstract class SeriesRangeCalculatorBase {
        /// <summary>
        /// Starts at the opposite extremes so the first update replaces both. If no point is ever
        /// added, Min stays double.MaxValue and Max stays double.MinValue.
        /// </summary>
        protected class MinMaxValuesContainer {
            double min = double.MaxValue;
            double max = double.MinValue;
            public double Min { get { return min; } }
            public double Max { get { return max; } }
            public void UpdateMinMax(double pointMin, double pointMax) {
                if(min > pointMin) min = pointMin;
                if(max < pointMax) max = pointMax;
            }
        }
        protected abstract void UpdateMinMaxValues(MinMaxValuesContainer minMaxValues, ISeriesView view, RefinedPoint point);
        public MinMaxValues GetMinMaxFromSeries(MinMaxValues totalRange,
            ISeriesView view, SortedArgumentRefinedPointCollection points, int minIndexX, int maxIndexX) {
            int i = minIndexX;
            int j = maxIndexX;
            MinMaxValuesContainer minMaxValues = new MinMaxValuesContainer();
            while(i <= j) {
                RefinedPoint point = points[i];
                if(!point.IsEmpty)
                    UpdateMinMaxValues(minMaxValues, view, point);
                point = points[j];
                if(!point.IsEmpty) 
                    UpdateMinMaxValues(minMaxValues, view, point);
                // Stops early once the running range equals the known total range, since no
                // further point can widen it. When i equals j the middle point is processed twice,
                // which leaves the range unchanged.
                if(minMaxValues.Min == totalRange.Min && minMaxValues.Max == totalRange.Max) {
                    break;
                }
                i++;
                j--;
            }
            return new MinMaxValues(minMaxValues.Min, minMaxValues.Max);
        }
    }
    class StackedSeriesRangeCalculator : SeriesRangeCalculatorBase {
        protected override void UpdateMinMaxValues(MinMaxValuesContainer minMaxValues, ISeriesView view, RefinedPoint point) {
            IStackedPoint stackedPoint = point;
            minMaxValues.UpdateMinMax(stackedPoint.TotalMinValue, stackedPoint.TotalMaxValue);
        }
    }
    class SingleValueSeriesRangeCalculator : SeriesRangeCalculatorBase {
        protected override void UpdateMinMaxValues(MinMaxValuesContainer minMaxValues, ISeriesView view, RefinedPoint point) {
            double value = view.GetRefinedPointMax(point);
            minMaxValues.UpdateMinMax(value, value);
        }
    }
    class SeriesRangeCalculator : SeriesRangeCalculatorBase {
        protected override void UpdateMinMaxValues(MinMaxValuesContainer minMaxValues, ISeriesView view, RefinedPoint point) {
            minMaxValues.UpdateMinMax(view.GetRefinedPointMin(point), view.GetRefinedPointMax(point));
        }
    }
}
