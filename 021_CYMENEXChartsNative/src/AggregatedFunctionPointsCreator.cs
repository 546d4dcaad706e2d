/*
 * Turns one cluster of source points into aggregated output points, using an injected aggregation
 * calculator and an optional error bar calculator. CreateAggregatedPoints either passes a lone
 * point through unchanged, or asks the calculator for the cluster's values and state and hands
 * them to the base class's CreateAggregatedPoint.
 */
using global::System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class AggregatedFunctionPointsCreator : AggregatedPointsCreatorBase {
        readonly IAggregationCalculator calculator;
        readonly ErrorBarsPointsCalculator errorBarsPointsCalculator;

        public AggregatedFunctionPointsCreator(RefinedSeries series, AxisScaleTypeMap axisXScaleTypeMap, AxisScaleTypeMap axisYScaleTypeMap, IAggregationCalculator calculator, ErrorBarsPointsCalculator errorBarsPointsCalculator)
            : base(series, axisXScaleTypeMap, axisYScaleTypeMap) {
            this.calculator = calculator;
            this.errorBarsPointsCalculator = errorBarsPointsCalculator;
        }

        /// <summary>
        /// Returns null, meaning no error bars, for an empty cluster, when the calculator cannot
        /// support error bars, or when no error bar calculator was supplied.
        /// </summary>
        double[] CalculateClusterErrorBarValues(IAggregationCalculator calculator, IList<RefinedPoint> points, int index, int count) {
            if(count > 0 && calculator.CanSupportErrorBars && errorBarsPointsCalculator != null)
                return errorBarsPointsCalculator.CalculateErrorBars(points, index, count);
            return null;
        }
        public override IEnumerable<RefinedPoint> CreateAggregatedPoints(IList<RefinedPoint> sourcePoints, int clusterStartIndex, int clusterCount, double currentAlignedArgument) {
            // A cluster of exactly one point that already sits on the aligned argument is yielded
            // as the same object, so no new point is built.
            if (calculator.CanKeepSinglePoint && clusterCount == 1 && sourcePoints[clusterStartIndex].Argument == currentAlignedArgument) {
                yield return sourcePoints[clusterStartIndex];
            }
            else {
                CorePointState pointState;
                // The calculator reduces the whole cluster to one value array and reports the
                // resulting point state through pointState.
                double[] values = calculator.Calculate(sourcePoints, clusterStartIndex, clusterCount, out pointState);
                double[] errorBarsValues = CalculateClusterErrorBarValues(calculator, sourcePoints, clusterStartIndex, clusterCount);
                yield return CreateAggregatedPoint(sourcePoints, clusterStartIndex, clusterCount, currentAlignedArgument, values, errorBarsValues, pointState);
            }
        }
    }
}
