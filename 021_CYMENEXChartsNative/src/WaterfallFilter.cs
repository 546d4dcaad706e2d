/*
 * Adds waterfall start, subtotal and total points to a series' point list. WaterfallFilter copies
 * the incoming points into a cache and lets a WaterfallFilterBehavior, obtained from the view's
 * value options, edit that cache. The filter is enabled only for the first series of its
 * interaction container with a qualitative argument scale. The base behavior inserts new subtotal
 * points and folds in any existing points that carry the same label, while
 * XCelWaterfallFilterBehavior turns existing points into subtotal points in place.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class WaterfallFilter : PointsFilter
    {
        readonly IPointProcessorProvider processorProvider;
        readonly WaterfallFilterBehavior filterBehavior;
        List<RefinedPoint> cache;

        IWaterfallSeriesView WaterfallSeriesView
        {
            get { return RefinedSeries.SeriesView as IWaterfallSeriesView; }
        }

        /// <summary>
        /// The behavior is taken from the view's value options here, so the series view must be a
        /// waterfall view with value options when the filter is built.
        /// </summary>
        public WaterfallFilter(RefinedSeries refinedSeries, IPointProcessorProvider pointsProcessor) : base(refinedSeries)
        {
            this.processorProvider = pointsProcessor;
            this.filterBehavior =  WaterfallSeriesView.ValueOptions.CreateFilterBehavior(RefinedSeries);
        }
        protected override IList<RefinedPoint> Recalculate(IList<RefinedPoint> initialPoints)
        {
            // For empty input the cache stays an empty list and the input itself is returned.
            cache = new List<RefinedPoint>();
            if (initialPoints.Count == 0)
                return initialPoints;
            cache.AddRange(initialPoints);

            if (WaterfallSeriesView == null) return cache;
            // The behavior edits cache directly, while initialPoints keeps the original order and
            // count that the behavior measures against.
            filterBehavior.ApplySubtotals(initialPoints, WaterfallSeriesView.ValueOptions, cache, processorProvider.Processor);
            return cache;
        }

        protected override IList<RefinedPoint> GetCachedPoints()
        {
            return cache;
        }

        public override void ClearCache()
        {
            cache = null;
        }
        public override bool Update()
        {
            // The filter is enabled only with value options, a qualitative argument scale and this
            // series at index 0 in its interaction container; the method returns true on every
            // call.
            Enable = (WaterfallSeriesView?.ValueOptions != null &&
                      RefinedSeries.ArgumentScaleType == ScaleType.Qualitative &&
                      RefinedSeries.InteractionContainer != null &&
                      RefinedSeries.InteractionContainer.GetSeriesIndex(RefinedSeries) == 0);
            return true;
        }

        public override PointsFilterUpdateInfo Update(PointsFilterUpdateInfo updateInfo)
        {
            return null;
        }
    }

    public class WaterfallFilterBehavior
    {
        protected RefinedSeries RefinedSeries { get; private set; }
        protected IWaterfallSeriesView WaterfallSeriesView { get; private set; }

        public WaterfallFilterBehavior(RefinedSeries refinedSeries)
        {
            RefinedSeries = refinedSeries;
            WaterfallSeriesView = (IWaterfallSeriesView)refinedSeries.SeriesView;
        }
        /// <summary>
        /// Collects the cache points whose qualitative argument equals the label and computes the
        /// value from them. Those points are then removed, and one new subtotal point is inserted
        /// at index, clamped to the end of the cache. Example: index 5 in a cache of 3 points
        /// inserts at position 3.
        /// </summary>
        void AddSubtotalPoint(string argument, Func<List<RefinedPoint>, double> calcValue, int index, WaterfallPointTypeCore pointType, List<RefinedPoint> cache, IPointProcessor pointProcessor)
        {
            List<RefinedPoint> points = new List<RefinedPoint>();
            foreach (RefinedPoint point in cache)
            {
                if (point.SeriesPoint.ArgumentX.QualitativeArgument == argument)
                    points.Add(point);
            }
            double value = calcValue(points);
            var seriesPoint = WaterfallSeriesView.CreateSubtotalPoint(RefinedSeries.Series, argument, value, null, pointType);
            var refinedPoint = ObjectsFactory.Default.Create(
                seriesPoint,
                0, value);
            pointProcessor.ProcessPoint(refinedPoint, RefinedSeries.GetArgumentScaleMaps(), RefinedSeries.ValueGroup.ScaleMap, false);

            foreach (var point in points)
                cache.Remove(point);
            cache.Insert(Math.Min(index, cache.Count), refinedPoint);
        }
        public virtual void ApplySubtotals(IList<RefinedPoint> initialPoints, IWaterfallValueOptions valueOptions, List<RefinedPoint> cache, IPointProcessor pointProcessor)
        {
            int additionalItems = 0;
            if (valueOptions.StartValue != 0 || !string.IsNullOrEmpty(valueOptions.StartLabel))
            {
                var startValueCopy = valueOptions.StartValue;
                // With a zero StartValue, the value of the first existing point labelled
                // StartLabel is used if there is one; otherwise StartValue is used.
                AddSubtotalPoint(valueOptions.StartLabel, points =>
                {
                    if (startValueCopy == 0 && points.Count > 0)
                        return points[0].Value1;
                    return startValueCopy;
                }, 0, WaterfallPointTypeCore.Start, cache, pointProcessor);
                // This is how much the cache has grown over the input. Example: 4 points plus a
                // new start point give 1, but if the start label matched an existing point that
                // was removed and replaced, the count is unchanged and the offset is 0.
                additionalItems = cache.Count - initialPoints.Count;
            }
            IList<ISubtotal> subtotals = valueOptions.SortedSubtotals;
            for (int i = 0; i < subtotals.Count; i++)
            {
                // Subtotal indexes refer to the original points, so the later ones move to the
                // right by the number of points the cache has gained so far.
                int index = subtotals[i].PointIndex + additionalItems;
                // Indexes past the current end of the cache are skipped, as are subtotals without
                // a label.
                if (index < cache.Count)
                {
                    if (subtotals[i].Label != null)
                    {
                        // Subtotal points, like the total point, get the value 0 from their
                        // calculation.
                        AddSubtotalPoint(subtotals[i].Label, points => 0, index, WaterfallPointTypeCore.Subtotal, cache, pointProcessor);
                        additionalItems = cache.Count - initialPoints.Count;
                    }
                }
            }

            if (!string.IsNullOrEmpty(valueOptions.TotalLabel))
                AddSubtotalPoint(valueOptions.TotalLabel, points => 0, cache.Count, WaterfallPointTypeCore.Total, cache, pointProcessor);

        }
    }

    public class XCelWaterfallFilterBehavior : WaterfallFilterBehavior
    {
        public XCelWaterfallFilterBehavior(RefinedSeries refinedSeries) : base(refinedSeries)
        {
        }
        /// <summary>
        /// The point count stays the same. Each subtotal index within the input has its point's
        /// series point replaced by a subtotal point that keeps its argument, Value1, color and
        /// tag. StartValue, StartLabel and TotalLabel are not used here.
        /// </summary>
        public override void ApplySubtotals(IList<RefinedPoint> initialPoints, IWaterfallValueOptions valueOptions, List<RefinedPoint> cache, IPointProcessor pointProcessor)
        {
            IList<ISubtotal> subtotals = valueOptions.SortedSubtotals;
            for (int i = 0; i < subtotals.Count; i++)
            {
                if (subtotals[i].PointIndex >= initialPoints.Count) continue;
                RefinedPoint changingRefinedPoint = initialPoints[subtotals[i].PointIndex];
                ISeriesPoint changingSeriesPoint = changingRefinedPoint.SeriesPoint;
                ISeriesPoint newSeriesPoint = WaterfallSeriesView.CreateSubtotalPoint(this.RefinedSeries.Series, changingSeriesPoint.ArgumentX.QualitativeArgument, changingRefinedPoint.Value1, changingSeriesPoint.ColorCore, changingSeriesPoint.Tag);
                changingRefinedPoint.ReplaceSeriesPoint((IDataPoint)newSeriesPoint);
            }

        }
    }

}
