/*
 * Builds one aggregated chart point from a run of source points. The static Create picks a
 * function-based creator when an aggregation calculator is supplied, otherwise a source-points
 * creator. Subclasses implement CreateAggregatedPoints and share CreateAggregatedPoint. That
 * helper converts the cluster argument through the X scale map and the values through the Y scale
 * map, then passes the result to ObjectsFactory.Default.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public  abstract class AggregatedPointsCreatorBase
    {
        private readonly AxisScaleTypeMap axisXScaleTypeMap;
        private readonly AxisScaleTypeMap axisYScaleTypeMap;
        private readonly RefinedSeries series;

        public abstract IEnumerable<RefinedPoint> CreateAggregatedPoints(IList<RefinedPoint> sourcePoints, int index, int count, double currentAlignedArgument);

        public static AggregatedPointsCreatorBase Create(RefinedSeries series, AxisScaleTypeMap axisXScaleTypeMap, AxisScaleTypeMap axisYScaleTypeMap, IAggregationCalculator calculator, ErrorBarsPointsCalculator errorBarsPointsCalculator)
        {
            // A null calculator selects the source-points creator, and the error bars calculator
            // is then not used; only the function-based creator receives it.
            if (calculator != null)
                return new AggregatedFunctionPointsCreator(series, axisXScaleTypeMap, axisYScaleTypeMap, calculator, errorBarsPointsCalculator);
            return new AggregatedSourcePointsCreator(series, axisXScaleTypeMap, axisYScaleTypeMap);
        }

        public AggregatedPointsCreatorBase(RefinedSeries series, AxisScaleTypeMap axisXScaleTypeMap, AxisScaleTypeMap axisYScaleTypeMap)
        {
            this.series = series;
            this.axisXScaleTypeMap = axisXScaleTypeMap;
            this.axisYScaleTypeMap = axisYScaleTypeMap;
        }

        /// <summary>
        /// Converts each internal Y value to native type T through the Y scale map. NaN entries are
        /// skipped and keep default(T), for example DateTime.MinValue or TimeSpan.Zero, at the same
        /// index.
        /// </summary>
        T[] InternalToNative<T>(double[] values)
        {
            T[] result = new T[values.Length];
            for (int i = 0; i < values.Length; i++)
                if (!double.IsNaN(values[i]))
                    result[i] = (T) axisYScaleTypeMap.InternalToNative(values[i]);
            return result;
        }

        protected RefinedPoint CreateAggregatedPoint(IList<RefinedPoint> sourcePoints, int clusterStartIndex, int clusterCount, double clusterArgument, double[] values, double[] errorBarsValues, CorePointState state)
        {
            Scale scale = DataItemsHelper.ConvertToScale(series.ArgumentScaleType);
            AggregatedSeriesPoint aggregatedPoint;
            object argumentValue = axisXScaleTypeMap.InternalToNative(clusterArgument);

            // Date-time and time-span Y scales get a typed native array alongside the raw values.
            // Every other scale passes only the raw doubles.
            if (axisYScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime)
            {
                DateTime[] dates = InternalToNative<DateTime>(values);
                aggregatedPoint = new AggregatedSeriesPoint(series, scale, argumentValue, dates, values, sourcePoints, clusterStartIndex, clusterCount, state);
            }
            else if (axisYScaleTypeMap.ScaleType == ActualScaleTypeCore.TimeSpan)
            {
                TimeSpan[] timeSpans = InternalToNative<TimeSpan>(values);
                aggregatedPoint = new AggregatedSeriesPoint(series, scale, argumentValue, timeSpans, values, sourcePoints, clusterStartIndex, clusterCount, state);
            }
            else
                aggregatedPoint = new AggregatedSeriesPoint(series, scale, argumentValue, values, sourcePoints, clusterStartIndex, clusterCount, state, false);
            // The state handed to the factory is read back from the constructed aggregated point
            // rather than taken straight from the state argument.
            return ObjectsFactory.Default.Create(aggregatedPoint, clusterArgument, values, errorBarsValues, aggregatedPoint.State);
        }
    }
}
