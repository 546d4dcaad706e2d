/*
 * Computes the mean and sample standard deviation of one value per point, pooled over every point
 * of all given series, with subclasses choosing that value through GetValue. Calculate makes two
 * passes over the series: the first sums values and counts points to get the mean, the second sums
 * squared deviations from it. The argument-based subclasses read the point argument, and the
 * date-time and time-span ones snap it down to the axis measure unit when a map is given.
 */
namespace CYMENEX.Charts.Native {
    using System;
    using System.Collections.Generic;

    public abstract class SimpleStandardDeviationCalculator {

        protected abstract double GetValue(RefinedPoint point);
        /// <summary>
        /// Outputs are zeroed first, so a false return leaves average, deviation and count at zero.
        /// </summary>
        public bool Calculate(IList<RefinedSeries> seriesList, out double standardDeviation, out double average, out int pointsCount) {
            average = 0;
            standardDeviation = 0;
            pointsCount = 0;
            if (seriesList == null)
                return false;
            double valuesSum = 0;

            foreach (RefinedSeries refinedSeries in seriesList) {
                IList<RefinedPoint> points = refinedSeries.Points;
                pointsCount += points.Count;
                for (int i = 0; i < points.Count; i++)
                    valuesSum += GetValue(points[i]);
            }
            // Mean over all points of all series together, e.g. values 2, 4, 6 give 12 / 3 = 4.
            double sma = valuesSum / pointsCount;
            if (!GeometricUtils.IsValidDouble(sma))
                return false;
            average = sma;
            double standardDeviationSum = 0;

            foreach (RefinedSeries refinedSeries in seriesList) {
                IList<RefinedPoint> points = refinedSeries.Points;
                for (int i = 0; i < points.Count; i++) {
                    double val = GetValue(points[i]);
                    standardDeviationSum += (val - sma) * (val - sma);
                }
            }
            // Divides by count minus one: for 2, 4, 6 the squared deviations 4 + 0 + 4 = 8, 8 / 2
            // = 4, square root 2.
            standardDeviation = Math.Sqrt(standardDeviationSum / (pointsCount - 1));
            return true;
        }
    }

    public class NumericArgumentSimpleStandardDeviationCalculator : SimpleStandardDeviationCalculator {
        protected override double GetValue(RefinedPoint point) {
            return point.Argument;
        }
    }

    public class DateTimeArgumentSimpleStandardDeviationCalculator : SimpleStandardDeviationCalculator {
        readonly AxisDateTimeMap map;

        public DateTimeArgumentSimpleStandardDeviationCalculator(AxisDateTimeMap map) {
            this.map = map;
        }

        protected override double GetValue(RefinedPoint point) {
            double arg = point.Argument;
            // Converts the argument to a DateTime, floors it to the map's measure unit, then
            // converts it back, so points within one unit share a value.
            if (map != null)
                return map.NativeToRefined(DateTimeUtils.Floor((DateTime)map.RefinedToNative(arg), map.MeasureUnit));
            return arg;
        }
    }

    public class TimeSpanArgumentSimpleStandardDeviationCalculator : SimpleStandardDeviationCalculator {
        readonly AxisTimeSpanMap map;

        public TimeSpanArgumentSimpleStandardDeviationCalculator(AxisTimeSpanMap map) {
            this.map = map;
        }

        protected override double GetValue(RefinedPoint point) {
            double arg = point.Argument;
            // Same round trip as the date-time calculator, flooring the TimeSpan to the map's
            // measure unit.
            if (map != null)
                return map.NativeToRefined(DateTimeUtilsExt.Floor((TimeSpan)map.RefinedToNative(arg), map.MeasureUnit));
            return arg;
        }
    }
}
