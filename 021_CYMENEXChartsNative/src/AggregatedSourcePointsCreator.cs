/*
 * Re-emits each point of a cluster as its own aggregated point instead of combining them. Each new
 * point keeps its source's four values, its low and high error bar values and its state, and is
 * placed at the aligned argument.
 */
using global::System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class AggregatedSourcePointsCreator : AggregatedPointsCreatorBase {

        public AggregatedSourcePointsCreator(RefinedSeries series, AxisScaleTypeMap axisXScaleTypeMap, AxisScaleTypeMap axisYScaleTypeMap)
            : base(series, axisXScaleTypeMap, axisYScaleTypeMap) {
        }

        double[] GetErrorBarValues(IErrorBarPoint point) {
            return new double[] { point.LowValue, point.HighValue };
        }
        public override IEnumerable<RefinedPoint> CreateAggregatedPoints(IList<RefinedPoint> sourcePoints, int clusterStartIndex, int clusterCount, double currentAlignedArgument) {
            for (int i = clusterStartIndex; i < clusterStartIndex + clusterCount; i++) {
                RefinedPoint point = sourcePoints[i];
                double[] values = new double[] { point.Value1, point.Value2, point.Value3, point.Value4 };
                double[] errorBarsValues = GetErrorBarValues(point);

                // Passing i with a count of 1 builds the new point from this single source point
                // only.
                RefinedPoint aggregatedPoint = CreateAggregatedPoint(sourcePoints, i, 1, currentAlignedArgument, values, errorBarsValues, point.State);
                // The new point takes over the source point's own Index.
                aggregatedPoint.Index = point.Index;
                yield return aggregatedPoint;
            }
        }
    }
}
