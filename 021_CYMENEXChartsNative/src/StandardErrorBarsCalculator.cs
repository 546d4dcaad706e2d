/*
 * Adds bars of equal half-height, the standard error of the mean of all point values, around each
 * non-empty point's own value.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class StandardErrorBarsCalculator : ErrorBarsCalculator {
        /// <summary>
        /// Values 2, 4 and 6 give squared deviations summing to 8. Divided by n(n-1) = 6, that
        /// gives a standard error of about 1.155.
        /// </summary>
        double CalculateStandardError(IList<RefinedPoint> refinedPoints) {
            double arithmeticMean = 0;
            //m = (x1 + x2 + x3 + ... xn) / n ;          
            int count = refinedPoints.Count;
            for (int i = 0; i < count; i++)
                arithmeticMean += refinedPoints[i].GetValue(ValueLevelInternal.Value) / count;

            //err = sqrt(1/n(n-1) [(m - x1)^2 + (m - x2)^2 + ... (m - xn)^2]);
            double standardError = 0;
            for (int i = 0; i < count; i++) {
                double point = refinedPoints[i].GetValue(ValueLevelInternal.Value);
                standardError += Math.Pow(point - arithmeticMean, 2) / (count * (count - 1));
            }
            return Math.Sqrt(standardError);
        }
        public void Calculate(IRefinedSeries refinedSeries, IList<RefinedPoint> points) {
            Calculated = false;
            ErrorBarDataList.Clear();
            if (!IsParametersCorrect(refinedSeries, points))
                return;

            var refinedPoints = points;
            double standardError = CalculateStandardError(refinedPoints);
            // Leaving the special value at NaN keeps each bar on its own point and skips empty
            // points.
            CalculateForFixedErrors(points, standardError, standardError);
            Calculated = true;
        }
    }
}
