/*
 * Aggregates a 3D series by two arguments, the X axis and the Z axis, using
 * RefinedPointsAggregator3D to group points that share internal X and Z values. If the aggregate
 * function yields a calculator, each group becomes one computed point. Otherwise every source
 * point is rewrapped individually as an aggregated point carrying its original index. The cache
 * key pairs the ScaleOptionsInfo of both axes, saved in SaveParameters. Changed options invalidate
 * the cache, and changed scale types clear it.
 */
using System.Collections.Generic;
using CYMENEX.Data.ValueObjects;
using CYMENEX.Data.ValueObjects.ScaleTypeMap;

namespace CYMENEX.Charts.Native
{
    public class AggregationPointFilter3D : AggregationPointFilterBase
    {
        /// <summary>
        /// ScaleOptionsInfo for X and Z saved by SaveParameters; they form the cache key and are
        /// compared against live axis options in IsNeedInvalidate.
        /// </summary>
        ScaleOptionsInfo measureUnitX;
        ScaleOptionsInfo measureUnitZ;

        ActualScaleTypeCore scaleTypeX;
        ActualScaleTypeCore scaleTypeZ;

        public AggregationPointFilter3D(RefinedSeries refinedSeries)
            : base(refinedSeries)
        {
        }
        
        
        RefinedPoint CreateAggregatedPoint(RefinedPointsCluster3D cluster, double[] values, AxisScaleTypeMap axisXScaleTypeMap, CorePointState state)
        {
            // Non-normal states yield null, which both callers skip, so such groups produce no
            // output point.
            if (state != CorePointState.Normal)
                return null;
            
            AxisScaleTypeMap axisZScaleMap = AxisDataZ.AxisScaleTypeMap;
            Scale argumentScale = DataItemsHelper.ConvertToScale(RefinedSeries.ArgumentScaleType);
            Scale argument2Scale = DataItemsHelper.ConvertToScale(RefinedSeries.ArgumentScaleType2);

            // The point's internal arguments come from the averages the cluster reports, converted
            // with the exact mapping of each axis.
            double internalArgument = axisXScaleTypeMap.RefinedToInternalExact(cluster.GetAverageX());
            double internalArgument2 = axisZScaleMap.RefinedToInternalExact(cluster.GetAverageY());

            // Qualitative axes get string.Empty as native argument instead of a value converted
            // from the internal position.
            object nativeArgument = axisXScaleTypeMap.ScaleType != ActualScaleTypeCore.Qualitative
                ? axisXScaleTypeMap.InternalToNative(internalArgument) : string.Empty;
            object nativeArgument2 = axisZScaleMap.ScaleType != ActualScaleTypeCore.Qualitative
                ? axisZScaleMap.InternalToNative(internalArgument2) : string.Empty;

            AggregatedSeriesPoint aggregatedSeriesPoint = new AggregatedSeriesPoint(RefinedSeries,
                argumentScale, argument2Scale, nativeArgument, nativeArgument2, values,
                cluster.Points, 0, cluster.Points.Count, state);

            return ObjectsFactory.Default.Create(aggregatedSeriesPoint, internalArgument, internalArgument2, values, state);
        }

        IList<RefinedPoint> GetAggregatedFunctionPoints(IList<RefinedPointsCluster3D> clusteredPoints, IAggregationCalculator calculator, AxisScaleTypeMap axisXScaleTypeMap)
        {
            List<RefinedPoint> newAggregatedPoints = new List<RefinedPoint>(clusteredPoints.Count);
            for (int i = 0; i < clusteredPoints.Count; i++)
            {
                List<RefinedPoint> points = clusteredPoints[i].Points;

                #region Check whether arguments of clustered points are equal then calculation isn't needed.
                // A lone point already sitting at the cluster's arguments is passed through
                // unchanged when the calculator allows it, skipping calculation and wrapping.
                if ((calculator.CanKeepSinglePoint) && points.Count == 1 && points[0].Argument == 
                    clusteredPoints[i].ArgumentX && points[0].ArgumentY == clusteredPoints[i].ArgumentY)
                {
                    newAggregatedPoints.Add(points[0]);
                    continue;
                }
                #endregion

                CorePointState state;
                double[] values = calculator.Calculate(points, 0, points.Count, out state);
                RefinedPoint currentPoint = CreateAggregatedPoint(clusteredPoints[i], values, axisXScaleTypeMap, state);
                if (currentPoint != null)
                    newAggregatedPoints.Add(currentPoint);
            }

            return newAggregatedPoints;
        }

        IList<RefinedPoint> GetAggregatedSourcePoints(IList<RefinedPointsCluster3D> clusteredPoints, AxisScaleTypeMap axisXScaleTypeMap)
        {
            List<RefinedPoint> resultList = new List<RefinedPoint>();
            for (int i = 0; i < clusteredPoints.Count; i++)
            {
                RefinedPointsCluster3D cluster = clusteredPoints[i];
                foreach (RefinedPoint currentPoint in cluster.Points)
                {
                    // Each point gets a fresh one-point cluster with the original cluster's
                    // arguments, so the wrapped point is built from that point alone.
                    RefinedPointsCluster3D newCluster = new RefinedPointsCluster3D(clusteredPoints[i].ArgumentX, clusteredPoints[i].ArgumentY);
                    newCluster.AddPoint(currentPoint);
                    RefinedPoint newPoint = CreateAggregatedPoint(newCluster, 
                                new double[]  { currentPoint.Value1, currentPoint.Value2, currentPoint.Value3, currentPoint.Value4 },
                                axisXScaleTypeMap, currentPoint.State);
                    if (newPoint == null)
                        continue;
                    // Keeps the source point's index on the wrapper so it still refers to the
                    // original point.
                    newPoint.Index = currentPoint.Index;
                    resultList.Add(newPoint);                   
                }
            }
            return resultList;
        }
        protected override PointsCacheEntry GetAggregatedPointsEntry(IList<RefinedPoint> points, AxisScaleTypeMap axisXScaleTypeMap)
        {
            // The aggregation-supported flag is passed as true here. A null result selects the
            // per-point path below.
            IAggregationCalculator calculator = AggregationCalculator.Create(AggregateFunction, RefinedSeries.SeriesView.PointDimension, RefinedSeries.SeriesView.PointInterfaceType, true);

            RefinedPointsAggregator3D aggregator = new RefinedPointsAggregator3D(
                AxisDataX.AxisScaleTypeMap, AxisDataZ.AxisScaleTypeMap);
            
            IList<RefinedPointsCluster3D> clusteredPoints = aggregator.ClusterPoints(points);
            
            IList<RefinedPoint> newPoints;
            if (calculator == null)           
                newPoints = GetAggregatedSourcePoints(clusteredPoints, axisXScaleTypeMap);           
            else          
                newPoints = GetAggregatedFunctionPoints(clusteredPoints, calculator, axisXScaleTypeMap);

            return PointsCacheEntry.Create(newPoints, axisXScaleTypeMap);
        }

        protected override object GetPointsCacheKey()
        {
            return new MeasureUnitPair(measureUnitX, measureUnitZ);
        }

        protected override bool IsEnabled()
        {
            return IsAxisAggregationEnabled(AxisDataX, RefinedSeries.SeriesView, RefinedSeries.ArgumentScaleType)
                   || IsAxisAggregationEnabled(AxisDataZ, RefinedSeries.SeriesView, RefinedSeries.ArgumentScaleType2);
        }

        protected override bool IsNeedInvalidate()
        {
            // Either axis' scale options differing from those saved by SaveParameters requests
            // invalidation.
            return !object.Equals(measureUnitX, GetScaleOptionsInfo(AxisDataX)) ||
                   !object.Equals(measureUnitZ, GetScaleOptionsInfo(AxisDataZ));
        }

        protected override bool IsNeedClearCache()
        {
            return base.IsNeedClearCache() ||
                   scaleTypeX != RefinedSeries.ArgumentScaleType ||
                   scaleTypeZ != RefinedSeries.ArgumentScaleType2;
        }

        protected override void SaveParameters()
        {
            base.SaveParameters();
            scaleTypeX = RefinedSeries.ArgumentScaleType;
            measureUnitX = GetScaleOptionsInfo(AxisDataX);
            scaleTypeZ = RefinedSeries.ArgumentScaleType2;
            measureUnitZ = GetScaleOptionsInfo(AxisDataZ);
        }
    }
}
