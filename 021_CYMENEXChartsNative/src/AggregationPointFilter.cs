/*
 * Groups a 2D series' refined points into consecutive measure-unit buckets along the X axis and
 * turns each bucket into aggregated points. GetAggregatedPointsEntry builds the calculators, and
 * ClusterPoints walks the points once, widening or closing the current bucket. Where enabled,
 * ClusterPoints also inserts synthetic points for empty units. It records the argument ranges
 * covered without gaps, and the result is filtered and cached. SaveParameters stores the argument
 * scale type and a ScaleOptionsInfo built from the X axis. That ScaleOptionsInfo is the cache key
 * used by GetPointsCacheKey and GetArgumentsWithoutGaps.
 */
using System.Collections.Generic;
using CYMENEX.Data.SeriesBase;
using CYMENEX.Data.ValueObjects.DoubleLimits;
using CYMENEX.Data.ValueObjects.DoubleLimits.Calculators;
using CYMENEX.Data.ValueObjects.ScaleTypeMap;
using CYMENEX.Data.ValueObjects.ScaleTypeMap.Implementations;
using CYMENEX.Data.ValueObjects.ValueGrid;
using CYMENEX.Data.ValueObjects.ValueGrid.Comparers;

namespace CYMENEX.Charts.Native
{

    public class AggregationPointFilter : AggregationPointFilterBase
    {
        /// <summary>
        /// Argument scale type captured by SaveParameters; IsNeedClearCache compares it with the
        /// series' current one.
        /// </summary>
        ActualScaleTypeCore scaleTypeX;
        /// <summary>
        /// Cache key captured by SaveParameters, so lookups use the options of the last save rather
        /// than live axis settings.
        /// </summary>
        ScaleOptionsInfo scaleOptionsInfo;

        public AggregationPointFilter(RefinedSeries refinedSeries)
            : base(refinedSeries)
        {
        }

        /*
        * Check whether the series has error bars
        */
        bool IsSeriesContainsErrorBars()
        {
            // Any indicator on the series counts; a null or empty list means no error-bar
            // calculator is built.
            IList<IDataSourceIndicator> indicators = RefinedSeries.Series.Indicators;
            return indicators != null && indicators.Count > 0;
        }

        bool ShouldAddMissingPoints(AxisScaleTypeMap axisXScaleMap, MissingArgumentsCalculator missingPointsCreator,
            double nextInternalArg, double refinedArg)
        {
            if (missingPointsCreator == null)
                return false;
            // The caller has already pre-incremented nextInternalArg, so this asks whether the
            // real point lies at or beyond the unit after that next internal position. Only then
            // is a synthetic point warranted.
            return refinedArg >= axisXScaleMap.GetNextRefinedValueByMeasureUnit(axisXScaleMap.InternalToRefined(nextInternalArg));
        }

        double AlignArgument(double argument, AxisScaleTypeMap axisXScaleMap)
        {
            // The date-time map without gaps needs its with-gaps conversions so the round trip
            // lands on a real calendar position; other maps use the plain conversions.
            AxisDateTimeWithoutGapsMap axisDateWithoutGapsMap = axisXScaleMap as AxisDateTimeWithoutGapsMap;
            double internalArg;
            if (axisDateWithoutGapsMap != null)
            {
                internalArg = axisDateWithoutGapsMap.RefinedToInternalWithGaps(argument);
                return axisDateWithoutGapsMap.InternalToRefinedWithGaps(internalArg);
            }

            // Round-tripping refined to internal and back yields the refined value the map assigns
            // to the argument's internal position, which serves as a bucket's left boundary.
            internalArg = axisXScaleMap.RefinedToInternal(argument);
            return axisXScaleMap.InternalToRefined(internalArg);
        }

        PointsCacheEntry ClusterPoints(IList<RefinedPoint> points, AxisScaleTypeMap axisXScaleMap, AggregatedPointsCreatorBase aggregatedPointsCreator, MissingArgumentsCalculator missingPointsCreator)
        {
            // currentCluster below keeps every processed point, including synthetic ones, and is
            // never cleared. Each bucket is the slice starting at indexOfFirstPointOfCluster with
            // currentPointsCounter items.
            List<RefinedPoint> clusteredPoints = new List<RefinedPoint>();
            List<DoubleLimits> argumentsWithoutGaps = new List<DoubleLimits>();

            if (points.Count > 0)
            {
                List<RefinedPoint> currentCluster = new List<RefinedPoint> { points[0] };
                int currentPointsCounter = 1;
                int currentPointIndex = 1;
                int indexOfFirstPointOfCluster = 0;
                double internalArgumentOfFirstPointInCluster = axisXScaleMap.RefinedToInternal(currentCluster[0].Argument);
                // The first bucket spans [aligned first argument, next measure unit). The right
                // boundary is the exclusive end that later points are tested against.
                double groupLeftBoundary = AlignArgument(currentCluster[0].Argument, axisXScaleMap);
                double groupRightBoundary = axisXScaleMap.GetNextRefinedValueByMeasureUnit(groupLeftBoundary);

                while (currentPointIndex < points.Count)
                {
                    RefinedPoint curPoint = points[currentPointIndex];

                    // A point before the right boundary joins the open bucket; only the count
                    // grows, because the point itself is appended at the end of the loop body.
                    if (curPoint.Argument < groupRightBoundary)
                    {
                        currentPointsCounter++;
                    }
                    else
                    {
                        // The bucket is closed and aggregated at the internal argument of its
                        // first point, before curPoint starts the next bucket.
                        clusteredPoints.AddRange(
                            aggregatedPointsCreator.CreateAggregatedPoints(
                                currentCluster, 
                                indexOfFirstPointOfCluster, 
                                currentPointsCounter, 
                                internalArgumentOfFirstPointInCluster));
                        // curPoint is appended after this branch, so the current count is exactly
                        // its index, making it the first point of the new bucket.
                        indexOfFirstPointOfCluster = currentCluster.Count;
                        currentPointsCounter = 1;

                        // The point skips at least one whole empty unit. Example, with one unit
                        // equal to 1: right boundary 2 and point at 4.0 gives 4.0 ≥ 3.
                        if (curPoint.Argument >= axisXScaleMap.GetNextRefinedValueByMeasureUnit(groupRightBoundary))
                        {
                            #region AddMissingPoints
                            // The pre-increment happens even when the result is false; the else
                            // branch then overwrites the internal argument from the real point.
                            if (ShouldAddMissingPoints(axisXScaleMap, missingPointsCreator, ++internalArgumentOfFirstPointInCluster, curPoint.Argument))
                            {
                                // A synthetic point fills the next empty unit. Stepping the index
                                // back makes the loop revisit the real point, so each pass fills
                                // one more unit. Continuing the example: synthetic points at
                                // internal 2 and 3, then 4.0 lands in the unit [4,5).
                                curPoint = missingPointsCreator.CreatePointForMissingArgument(internalArgumentOfFirstPointInCluster);
                                --currentPointIndex;
                                groupRightBoundary = axisXScaleMap.GetNextRefinedValueByMeasureUnit(groupRightBoundary);
                            }
                            #endregion
                            else
                            {
                                // Without missing points, the gap is kept: the new bucket restarts
                                // at curPoint's own internal argument and aligned boundary.
                                internalArgumentOfFirstPointInCluster = axisXScaleMap.RefinedToInternal(curPoint.Argument);
                                double refinedArgumentOfFirstPoint = AlignArgument(curPoint.Argument, axisXScaleMap);

                                #region Aggregation gap processing
                                // Closes the gap-free range from its left boundary to the last
                                // point before the gap. Points at 0, 0.5, 1.2 and 4.0 give ranges
                                // (0, 1.2) and (4, 4.0).
                                argumentsWithoutGaps.Add(new DoubleLimits(groupLeftBoundary, currentCluster[currentCluster.Count - 1].Argument));
                                groupLeftBoundary = refinedArgumentOfFirstPoint;
                                groupRightBoundary = axisXScaleMap.GetNextRefinedValueByMeasureUnit(refinedArgumentOfFirstPoint);
                                #endregion
                            }
                        }
                        else
                        {
                            // The point lies in the unit directly after the closed bucket. The
                            // internal argument and right boundary advance by one unit while
                            // groupLeftBoundary stays, so the gap-free range keeps growing.
                            internalArgumentOfFirstPointInCluster++;
                            groupRightBoundary = axisXScaleMap.GetNextRefinedValueByMeasureUnit(groupRightBoundary);
                        }
                    }

                    currentPointIndex++;
                    currentCluster.Add(curPoint);
                }

                // Flushes the last open bucket, which the loop never closes itself.
                clusteredPoints.AddRange(aggregatedPointsCreator.CreateAggregatedPoints(currentCluster, indexOfFirstPointOfCluster, currentPointsCounter, internalArgumentOfFirstPointInCluster));

                // The final gap-free range ends at the last point processed, real or synthetic.
                argumentsWithoutGaps.Add(new DoubleLimits(groupLeftBoundary, currentCluster[currentCluster.Count - 1].Argument));
            }

            // Runs the series view's empty-point handling on the aggregated result before it is
            // cached.
            clusteredPoints = EmptyPointsFilter.ProcessPointsWithoutCache(clusteredPoints, RefinedSeries.SeriesView);

            return PointsCacheEntry.Create(clusteredPoints, axisXScaleMap, argumentsWithoutGaps);
        }

        IAggregationCalculator CreateAggregationCalculator(AxisScaleTypeMap axisXScaleTypeMap)
        {
            // Custom uses the user's calculator only when one is set; Custom without one falls
            // through to the factory below.
            if (AggregateFunction == AggregateFunctionNative.Custom && UserCalculator != null)
                return new UserAggregateFunctionCalculator(axisXScaleTypeMap, UserCalculator);

            ISeriesView seriesView = RefinedSeries.SeriesView;
            return AggregationCalculator.Create(
                AggregateFunction, seriesView.PointDimension,
                seriesView.PointInterfaceType, seriesView.IsPointAggregationSupported);
           
        }

        protected override PointsCacheEntry GetAggregatedPointsEntry(IList<RefinedPoint> points, AxisScaleTypeMap axisXScaleTypeMap)
        {
            AxisScaleTypeMap axisYScaleMap = AxisDataX.AxisScaleTypeMap;
            MissingArgumentsCalculator missingPointsCreator =
                MissingArgumentsCalculator.Create(axisYScaleMap, RefinedSeries.Series,
                RefinedSeries.SeriesView.PointDimension, ProcessMissingPoints);
            // Error bars get their own calculator only when the series carries indicators;
            // otherwise null is passed on.
            ErrorBarsPointsCalculator errorBarsCalculator = IsSeriesContainsErrorBars() ? new ErrorBarsPointsCalculator() : null;
            IAggregationCalculator calculator = CreateAggregationCalculator(axisXScaleTypeMap);
            AggregatedPointsCreatorBase aggregatedPointsCreator = AggregatedPointsCreatorBase.Create(RefinedSeries, axisXScaleTypeMap,
                AxisDataY.AxisScaleTypeMap, calculator, errorBarsCalculator);

            return ClusterPoints(points, axisXScaleTypeMap, aggregatedPointsCreator, missingPointsCreator);
        }

        protected override object GetPointsCacheKey()
        {
            return scaleOptionsInfo;
        }

        protected override bool IsEnabled()
        {
            return IsAxisAggregationEnabled(AxisDataX, RefinedSeries.SeriesView, RefinedSeries.ArgumentScaleType);
        }

        protected override bool IsNeedInvalidate()
        {
            return false;
        }

        protected override bool IsNeedClearCache()
        {
            // Besides the base conditions, a change of argument scale type since the last
            // SaveParameters discards all cached entries.
            return base.IsNeedClearCache() || scaleTypeX != RefinedSeries.ArgumentScaleType;
        }

        protected override void SaveParameters()
        {
            base.SaveParameters();
            scaleTypeX = RefinedSeries.ArgumentScaleType;
            scaleOptionsInfo = GetScaleOptionsInfo(AxisDataX);
        }
        
        public ArgumentsWithoutGapsInfo GetArgumentsWithoutGaps()
        {           
            object key = GetPointsCacheKey();
            PointsCacheEntry cacheEntry;
            // Returns null when nothing is cached under the saved options, for example before
            // aggregation has run with them.
            if (PointsCache.TryGetValue(key, out cacheEntry))
                return new ArgumentsWithoutGapsInfo
                {
                    ArgumentsWithoutGaps = cacheEntry.ArgumentsWithoutGaps,
                    ScaleTypeMap = cacheEntry.ScaleMap
                };

            return null;
        }
    }
    public struct ScaleOptionsInfo : System.IEquatable<ScaleOptionsInfo>
    {
        public bool Equals(ScaleOptionsInfo other)
        {
            // Measure unit and multiplier are always compared. Interval info counts only when this
            // instance's scale mode is Interval, and the scale mode itself is not compared.
            return
                object.Equals(other.measureUnit, measureUnit) &&
                object.Equals(other.measureUnitMultiplier, measureUnitMultiplier) &&
                (scaleMode != ScaleModeNative.Interval || object.Equals(other.aggregationIntervalsInfo, aggregationIntervalsInfo));
        }

        public override bool Equals(object obj)
        {
            ScaleOptionsInfo other = (ScaleOptionsInfo)obj;
            return Equals(other);
        }

        readonly ScaleModeNative scaleMode;
        readonly object measureUnit;
        readonly int measureUnitMultiplier;
        readonly AggregationIntervalsInfo aggregationIntervalsInfo;

        public static bool operator ==(ScaleOptionsInfo a, ScaleOptionsInfo b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ScaleOptionsInfo a, ScaleOptionsInfo b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public ScaleOptionsInfo(ScaleModeNative scaleMode, object measureUnit, int measureUnitMultiplier) : 
            this(scaleMode, measureUnit, measureUnitMultiplier, null)
        {
        }
        public ScaleOptionsInfo(ScaleModeNative scaleMode, object measureUnit, int measureUnitMultiplier, AggregationIntervalsInfo aggregationIntervalsInfo)
        {
            this.measureUnit = measureUnit;
            this.measureUnitMultiplier = measureUnitMultiplier;
            this.aggregationIntervalsInfo = aggregationIntervalsInfo;
            this.scaleMode = scaleMode;
        }
    }
}
