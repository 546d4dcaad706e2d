/*
 * Computes bars with the same fixed negative and positive error around each non-empty point's
 * value.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class FixedErrorBarsCalculator : ErrorBarsCalculator {
        bool IsParametersCorrect(IRefinedSeries refinedSeries, IList<RefinedPoint> points, double negativeError, double positiveError) {
            return base.IsParametersCorrect(refinedSeries, points) && !double.IsNaN(negativeError) && !double.IsNaN(positiveError) && !double.IsInfinity(negativeError) && !double.IsInfinity(positiveError);
        }
        public void Calculate(IRefinedSeries refinedSeries, IList<RefinedPoint> points, double negativeError, double positiveError) {
            // State is reset before validation, so a rejected call, such as one with a NaN or
            // infinite error, leaves no bars from an earlier run.
            Calculated = false;
            ErrorBarDataList.Clear();
            if (!IsParametersCorrect(refinedSeries, points, negativeError, positiveError))
                return;
            CalculateForFixedErrors(points, negativeError, positiveError);
            Calculated = true;
        }
    }
}
