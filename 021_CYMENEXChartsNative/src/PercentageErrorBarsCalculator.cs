/*
 * Computes bars whose half-height is a percentage of each point's own absolute value, tracking the
 * lowest bottom and highest top for YRange.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class PercentageErrorBarsCalculator : ErrorBarsCalculator {
        /// <summary>
        /// The percent must be finite and greater than zero.
        /// </summary>
        bool IsParametersCorrect(IRefinedSeries refinedSeries, IList<RefinedPoint> points, double percent) {
            return base.IsParametersCorrect(refinedSeries, points) && !double.IsNaN(percent) && !double.IsInfinity(percent) && percent > 0;
        }
        public void Calculate(IRefinedSeries refinedSeries, IList<RefinedPoint> points, double percent) {
            Calculated = false;
            ErrorBarDataList.Clear();
            if (!IsParametersCorrect(refinedSeries, points, percent))
                return;

            var refinedPoints = points;
            double min = double.MaxValue;
            double max = double.MinValue;
            // Every point gets a bar here, empty ones included, unlike the fixed-error path in the
            // base class.
            foreach (RefinedPoint point in refinedPoints) {
                double center = point.GetValue(ValueLevelInternal.Value);
                // The half-height is the given percent of the magnitude of the point's own value: 10 percent of 50
                // gives 5, so the bar spans 45 to 55.
                double delta = 0.01 * percent * Math.Abs(center);
                // A zero value gives a delta of 0, so top and bottom both equal the center.
                double top = center + delta;
                if (top > max)
                    max = top;
                double bottom = center - delta;
                if (bottom < min)
                    min = bottom;
                ErrorBarData data = new ErrorBarData(point, center, top, bottom, false);
                ErrorBarDataList.Add(data);
            }
            YRange = new MinMaxValues(min, max);
            Calculated = true;
        }
    }
}
