/*
 * Centers every bar on the mean of all point values, with a half-height equal to the sample
 * standard deviation times a multiplier.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class StandardDeviationErrorBarsCalculator : ErrorBarsCalculator {
        /// <summary>
        /// Values 2, 4 and 6 give a mean of 4 and squared deviations of 4, 0 and 4. Their sum, 8,
        /// divided by n-1 = 2 gives 4, so the deviation is 2.
        /// </summary>
        double CalculateStandardDeviation(IList<RefinedPoint> refinedPoints, out double arithmeticMean) {
            arithmeticMean = 0;

            //m = (x1 + x2 + x3 + ... xn) / n ;          
            int count = refinedPoints.Count;
            for (int i = 0; i < count; i++)
                arithmeticMean += refinedPoints[i].GetValue(ValueLevelInternal.Value) / count;

            //s = sqrt(1/n-1 [(m - x1)^2 + (m - x2)^2 + ... (m - xn)^2]);
            double standardDeviation = 0;
            for (int i = 0; i < count; i++)
                standardDeviation += Math.Pow(refinedPoints[i].GetValue(ValueLevelInternal.Value) - arithmeticMean, 2) / (count - 1);
            return Math.Sqrt(standardDeviation);
        }
        public void Calculate(IRefinedSeries refinedSeries, IList<RefinedPoint> points, double multiplier) {
            Calculated = false;
            ErrorBarDataList.Clear();
            if (!IsParametersCorrect(refinedSeries, points))
                return;

            var refinedPoints = points;
            double arithmeticMean = double.NaN;
            double standardDeviation = CalculateStandardDeviation(refinedPoints, out arithmeticMean);
            // The mean is passed in as the special value, so with multiplier 1.5 and deviation 2
            // every bar spans 1 to 7.
            CalculateForFixedErrors(points, standardDeviation * multiplier, standardDeviation * multiplier, arithmeticMean);
            Calculated = true;
        }
    }
}
