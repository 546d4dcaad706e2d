/*
 * Base for error bar calculators. Subclasses validate their input, fill ErrorBarDataList, and set
 * YRange to the span of all bar ends and Calculated to true, or leave Calculated false when the
 * input is rejected.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public abstract class ErrorBarsCalculator {
        public static bool IsCompatible(ISeriesView view) {
            // A null view fails the first type test, so PointInterfaceType is never read for it.
            // Views whose point interface is IRangePoint, or one it inherits, are also rejected.
            return view is IXYSeriesView && !(view is IXYWSeriesView) && !(view is IFinancialSeriesView) && !(view is IStackedView) && !view.PointInterfaceType.IsAssignableFrom(typeof(IRangePoint));
        }
        /// <summary>
        /// Stays null until a subclass's Calculate first runs.
        /// </summary>
        public bool? Calculated { get; protected set; }
        public MinMaxValues YRange { get; protected set; }
        public List<ErrorBarData> ErrorBarDataList { get; private set; }

        protected ErrorBarsCalculator() {
            Calculated = null;
            YRange = MinMaxValues.Empty;
            ErrorBarDataList = new List<ErrorBarData>();
        }
        protected virtual bool IsParametersCorrect(IRefinedSeries refinedSeries, IList<RefinedPoint> points) {
            return refinedSeries != null && IsCompatible(refinedSeries.SeriesView) && points != null && refinedSeries.SeriesView != null && points.Count > 0;
        }
        protected void CalculateForFixedErrors(IList<RefinedPoint> refinedPoints, double negativeError, double positiveError, double specialValue = double.NaN) {
            double min = double.MaxValue;
            double max = double.MinValue;
            // A NaN specialValue centers each bar on its point's own value and skips empty points.
            // Any other value centers every bar on that value, empty points included.
            bool isSpecialValueSpecified = double.IsNaN(specialValue);
            foreach (RefinedPoint point in refinedPoints) {
                double center;
                if (isSpecialValueSpecified) {
                    if (point.IsEmpty) {
                        continue;
                    }
                    center = point.GetValue(ValueLevelInternal.Value);
                }
                else {
                    center = specialValue;
                }
                // For center 10, negative error 2 and positive error 3, the bar runs from 8 to 13.
                double top = center + positiveError;
                if (top > max)
                    max = top;
                double bottom = center - negativeError;
                if (bottom < min)
                    min = bottom;
                ErrorBarData data = new ErrorBarData(point, center, top, bottom, false);
                ErrorBarDataList.Add(data);
            }
            YRange = new MinMaxValues(min, max);
        }
    }
}
