/*
 * Rescales stacked point values into fractions of the stack's total by dividing them by
 * PositiveSum minus NegativeSum. The max and min bounds and the per-point stacked values from the
 * base class all use that same divisor. For example, with PositiveSum 30 and NegativeSum -10 the
 * max becomes 30/40 = 0.75 and the min becomes -10/40 = -0.25.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class FullStackedPointInteraction : StackedPointInteraction {
        public override double MaxValue {
            get {
                // Returns 0 when the base stack has no positive extent or when the divisor is
                // zero, which avoids dividing by zero.
                if(base.MaxValue <= 0 || PositiveSum - NegativeSum == 0)
                    return 0;
                return PositiveSum / (PositiveSum - NegativeSum);
            }
        }
        public override double MinValue {
            get {
                if(base.MinValue >= 0 || PositiveSum - NegativeSum == 0)
                    return 0;
                return NegativeSum / (PositiveSum - NegativeSum);
            }
        }
        public FullStackedPointInteraction(List<RefinedSeries> series, int seriesIndex, RefinedPoint point) : base(series, seriesIndex, point) {
        }
        /// <summary>
        /// Yields NaN when there is no series view or the value is invalid, and 0 when the divisor
        /// is zero, so an all-zero stack stays on the axis.
        /// </summary>
        double GetNormalizedValue(double value) {
            if(SeriesView != null && GeometricUtils.IsValidDouble(value)) {
                double result = 0;
                if(PositiveSum - NegativeSum != 0)
                    result = value / (PositiveSum - NegativeSum);
                return result;
            }
            return double.NaN;
        }
        public override double GetStackedPointMinValue(int pointIndex) {
            double value = base.GetStackedPointMinValue(pointIndex);
            return GetNormalizedValue(value);
        }

        public override double GetStackedPointMaxValue(int pointIndex) {
            double value = base.GetStackedPointMaxValue(pointIndex);
            return GetNormalizedValue(value);
        }
    }
}
