/*
 * Replaces or drops empty points in a series according to the view's EmptyPointProcessingMode.
 * Each mode maps to one behavior class whose Process returns a new list: Remove keeps only
 * non-empty points, SetZeroValue substitutes zero values, and SetAverageValue interpolates between
 * the nearest non-empty neighbours. EmptyPointsFilter creates the behavior on demand, rebuilds it
 * when the mode changes, and caches the processed list. Update resets that cache whenever the mode
 * or the enabled state changes, and NoAction leaves points untouched.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public abstract class  EmptyPointsFilterBehaviorBase {
        public abstract List<RefinedPoint> Process(IList<RefinedPoint> initialPoints);
    }
    public class EmptyPointsFilterRemoveBehavior : EmptyPointsFilterBehaviorBase {
        public override List<RefinedPoint> Process(IList<RefinedPoint> initialPoints) {
            // The capacity is the input count, the most the result can hold; the list ends up one
            // shorter for each empty point.
            List<RefinedPoint> points = new List<RefinedPoint>(initialPoints.Count);
            for (int i = 0; i < initialPoints.Count; i++) {
                RefinedPoint point = initialPoints[i];
                if (!point.IsEmpty)
                    points.Add(point);
            }
            return points;
        }
    }
    public class EmptyPointsFilterSetZeroValueBehavior : EmptyPointsFilterBehaviorBase {
        readonly int valuesDimension;

        public EmptyPointsFilterSetZeroValueBehavior(int valuesDimension) {
            this.valuesDimension = valuesDimension;
        }

        public override List<RefinedPoint> Process(IList<RefinedPoint> initialPoints) {
            List<RefinedPoint> points = new List<RefinedPoint>(initialPoints.Count);
            // One list of valuesDimension zeros is built once and passed to every replacement
            // point, and each replacement carries the state EmptyWithNonDefaultValues.
            List<double> zeroValues = new List<double>(valuesDimension);
            for (int i = 0; i < valuesDimension; i++)
                zeroValues.Add(0);
            for (int i = 0; i < initialPoints.Count; i++) {
                RefinedPoint point = initialPoints[i];
                points.Add(point.IsEmpty ? ObjectsFactory.Default.Create(point.SeriesPoint, point.Argument, zeroValues, CorePointState.EmptyWithNonDefaultValues) : point);
            }
            return points;
        }
    }
    public class EmptyPointsFilterSetAverageValueBehavior : EmptyPointsFilterBehaviorBase {
        readonly int valuesDimension;

        public EmptyPointsFilterSetAverageValueBehavior(int valuesDimension) {
            this.valuesDimension = valuesDimension;
        }

        /// <summary>
        /// Interpolates linearly between firstPoint and lastPoint at point's argument. With only
        /// one neighbour that neighbour's value is copied, and with none the result is 0. Example:
        /// neighbours (1, 10) and (3, 30) with point argument 2 give a divider of -2 and terms -15,
        /// +15 and 20, so the result is 20.
        /// </summary>
        double CalulateValue(RefinedPoint firstPoint, RefinedPoint lastPoint, RefinedPoint point, System.Func<RefinedPoint, double> getValue) {
            if (firstPoint != null) {
                if (lastPoint != null) {
                    double arg1 = firstPoint.Argument;
                    double val1 = getValue(firstPoint);
                    double arg2 = lastPoint.Argument;
                    double val2 = getValue(lastPoint);
                    double divider = arg1 - arg2;
                    double pointArg = point.Argument;
                    return arg1 * val2 / divider - val1 * arg2 / divider + (val1 - val2) * pointArg / divider;
                }
                else
                    return getValue(firstPoint);
            }
            if (lastPoint != null) return getValue(lastPoint);
            return 0;
        }

        public override List<RefinedPoint> Process(IList<RefinedPoint> initialPoints) {
            List<RefinedPoint> points = new List<RefinedPoint>(initialPoints.Count);
            RefinedPoint prevPoint = null;
            // Index of the next non-empty point after the current empty point, or -1 when none
            // remains; while it lies ahead of i the forward scan is not repeated for the rest of
            // the empty run.
            int nextNoEmptyIndex = -1;
            for (int i = 0; i < initialPoints.Count; i++) {
                RefinedPoint point = initialPoints[i];
                if (point.IsEmpty) {
                    if (nextNoEmptyIndex < i) {
                        nextNoEmptyIndex = -1;
                        for (int j = i + 1; j < initialPoints.Count; j++) {
                            if (!initialPoints[j].IsEmpty) {
                                nextNoEmptyIndex = j;
                                break;
                            }
                        }
                    }
                    // With no later non-empty point, lastPoint is null and the value falls back to
                    // the previous non-empty point, or to 0 when there is none either.
                    RefinedPoint lastPoint = nextNoEmptyIndex > 0 ? initialPoints[nextNoEmptyIndex] : null;
                    List<double> newValues = new List<double>(4);
                    newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value1));
                    // Only the first valuesDimension values, up to Value6, are filled in.
                    if (valuesDimension > 1) {
                        newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value2));
                        if (valuesDimension > 2) {
                            newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value3));
                            if (valuesDimension > 3) {
                                newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value4));
                                if (valuesDimension > 4) {
                                    newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value5));
                                    if (valuesDimension > 5) {
                                        newValues.Add(CalulateValue(prevPoint, lastPoint, point, x => x.Value6));
                                    }
                                }
                            }
                        }
                    }
                    points.Add(ObjectsFactory.Default.Create(point.SeriesPoint, point.Argument, newValues, CorePointState.EmptyWithNonDefaultValues));
                } else {
                    // prevPoint only ever holds an original non-empty point, never an interpolated
                    // replacement.
                    prevPoint = initialPoints[i];
                    points.Add(point);
                }
            }
            return points;
        }
    }
    public class EmptyPointsFilter : PointsFilter {
        IList<RefinedPoint> processedPoints;
        /// <summary>
        /// The mode is read from the series view on each access, so mode changes are seen without
        /// notification.
        /// </summary>
        EmptyPointProcessingMode ActualMode { get { return this.RefinedSeries.SeriesView.EmptyPointProcessingMode; } }
        /// <summary>
        /// Only Remove changes which points are in the list; the other modes replace points one for
        /// one.
        /// </summary>
        public override bool AffectsMapping { get { return ActualMode == EmptyPointProcessingMode.Remove; } }
        /// <summary>
        /// The mode the current behavior was built for. Resetting it to NoAction makes
        /// ProcessPoints rebuild the behavior on its next call, unless the actual mode is NoAction
        /// too.
        /// </summary>
        EmptyPointProcessingMode lastProcessedMode = EmptyPointProcessingMode.NoAction;
        EmptyPointsFilterBehaviorBase behavior;

        /// <summary>
        /// Returns null for NoAction or any other mode without a behavior, and callers then pass
        /// the points through unchanged.
        /// </summary>
        static EmptyPointsFilterBehaviorBase CreateBehavior(EmptyPointProcessingMode mode, int pointDimension) {
            switch (mode) {
                case EmptyPointProcessingMode.Remove:
                    return new EmptyPointsFilterRemoveBehavior();
                case EmptyPointProcessingMode.SetZeroValue:
                    return new EmptyPointsFilterSetZeroValueBehavior(pointDimension);
                case EmptyPointProcessingMode.SetAverageValue:
                    return new EmptyPointsFilterSetAverageValueBehavior(pointDimension);
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh behavior on each call and keeps no state, so no filter's cache is
        /// touched.
        /// </summary>
        public static List<RefinedPoint> ProcessPointsWithoutCache(List<RefinedPoint> points, ISeriesView view) {
            EmptyPointsFilterBehaviorBase behavior = CreateBehavior(view.EmptyPointProcessingMode, view.PointDimension);
            return behavior != null ? behavior.Process(points) : points;
        }

        public EmptyPointsFilter(RefinedSeries series)
            : base(series) {
        }
        IList<RefinedPoint> ProcessPoints(IList<RefinedPoint> initialPoints) {
            EmptyPointProcessingMode actualMode = ActualMode;
            // The behavior is recreated only when the mode differs from the one it was built for,
            // so repeated recalculations in the same mode reuse it.
            if (lastProcessedMode != actualMode) {
                behavior = CreateBehavior(actualMode, this.RefinedSeries.SeriesView.PointDimension);
                lastProcessedMode = actualMode;
            }
            return behavior != null ? behavior.Process(initialPoints) : initialPoints;
        }

        protected override IList<RefinedPoint> Recalculate(IList<RefinedPoint> initialPoints) {
            // A null input keeps and returns the previously processed points.
            if (initialPoints != null) processedPoints = ProcessPoints(initialPoints);
            return processedPoints;
        }
        protected override IList<RefinedPoint> GetCachedPoints() {
            return processedPoints;
        }
        public override void ClearCache() {
            processedPoints = null;
            // Resetting the mode as well as the behavior makes the next ProcessPoints rebuild the
            // behavior, which also picks up a changed PointDimension.
            lastProcessedMode = EmptyPointProcessingMode.NoAction;
            behavior = null;
        }
        public override bool Update() {
            EmptyPointProcessingMode mode = ActualMode;
            bool newEnable = mode != EmptyPointProcessingMode.NoAction;
            // Returns true after clearing the cache only when the enabled state changes or the
            // mode differs from lastProcessedMode; otherwise the cached points stay in use.
            if(Enable != newEnable || mode != lastProcessedMode) {
                Enable = newEnable;
                ClearCache();
                return true;
            }
            return false;
        }
        public override PointsFilterUpdateInfo Update(PointsFilterUpdateInfo updateInfo) {
            return null;
        }
    }
}
