/*
 * Decides for each point of a polyline series whether a new colored strip starts there. SplitStrip
 * returns ColoredStripInfo entries for the point at index: none to continue the current strip, or
 * points with the styles that begin there. Subclasses differ in how the color is found: by value
 * range, by trend against the previous value, per point, or a fixed color for empty points. The
 * range splitter also adds interpolated points where the line crosses range stops.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class StripSplitter : IStripSplitter {
        public virtual bool NeedContinueFirstStrip { get { return false; } }
        protected virtual int? GetColor(IList<RefinedPoint> points, int index, Func<RefinedPoint, double> getActualValue) { return null; }
        /// <summary>
        /// At most one entry, at the point with the new style, and only when that style differs
        /// from the strip's.
        /// </summary>
        public virtual List<ColoredStripInfo> SplitStrip(IList<RefinedPoint> points, int index, IGeometryStrip strip, Func<RefinedPoint, double> getActualValue) {
            List<ColoredStripInfo> result = new List<ColoredStripInfo>();
            RefinedPoint point = points[index];
            var stripStyle = new GeometryStripStyle(GetColor(points, index, getActualValue));
            if(!stripStyle.Equals(strip.Style))
                result.Add(new ColoredStripInfo(new GRealPoint2D(point.Argument, getActualValue(point)), stripStyle));
            return result;
        }
        public virtual bool CanProcessPoint(RefinedPoint point) {
            return !point.IsEmpty;
        }
    }
    public class StripRangeSplitter : StripSplitter {
        readonly IRangeSegmentColorizer rangeSegmentColorizer;
        IList<double> RangeStops {
            get { return rangeSegmentColorizer.RangeStops; }
        }
        public StripRangeSplitter(IRangeSegmentColorizer rangeSegmentColorizer) {
            this.rangeSegmentColorizer = rangeSegmentColorizer;
        }
        protected override int? GetColor(IList<RefinedPoint> points, int index, Func<RefinedPoint, double> getActualValue) {
            return rangeSegmentColorizer.GetColor(getActualValue(points[index]));
        }
        /// <summary>
        /// Emits a point wherever the line from the previous point crosses a range stop, each
        /// placed by linear interpolation with a color taken from the stops.
        /// </summary>
        public override List<ColoredStripInfo> SplitStrip(IList<RefinedPoint> points, int index, IGeometryStrip strip, Func<RefinedPoint, double> getActualValue) {
            var result = new List<ColoredStripInfo>();
            RefinedPoint point = points[index];
            double pointValue = getActualValue(point);
            // A strip's first point gets an entry at itself with its own color; otherwise index
            // must be above 0.
            if(strip.Count == 0) {
                result.Add(new ColoredStripInfo(new GRealPoint2D(point.Argument, pointValue), rangeSegmentColorizer.GetColor(pointValue), GeometryStripStyleKey.OwnerStyle));
                return result;
            }
            RefinedPoint prevPoint = points[index - 1];
            double prevPointValue = getActualValue(prevPoint);
            int prevRangeIndex = rangeSegmentColorizer.GetRangeIndex(prevPointValue);
            int pointRangeIndex = rangeSegmentColorizer.GetRangeIndex(pointValue);
            // Rising, or staying in one range after starting exactly on a stop, takes the upward
            // branch; staying in one range otherwise emits nothing.
            if(prevRangeIndex < pointRangeIndex ||
                prevRangeIndex == pointRangeIndex && RangeStops.Contains(prevPointValue)) {
                // Below the first stop: a crossing at stop 0 with null color, then counting from
                // stop 0.
                if(prevRangeIndex < 0) {
                    prevRangeIndex = 0;
                    AddSplitStripInfo(result, point.Argument, pointValue, prevPoint.Argument, prevPointValue, RangeStops[prevRangeIndex], null);
                }
                // Each band gives a crossing at its upper stop colored by its lower stop; the
                // point's own band and the last stop end at the point itself. Example: stops 0,
                // 10, 20 with indices 0 and 2 for values 5 and 25 give y=10 colored for 0, y=20
                // colored for 10, then the point colored for 25.
                for(int i = prevRangeIndex; i <= pointRangeIndex; i++) {
                    double endStop, startStop;
                    if(i == pointRangeIndex || i == RangeStops.Count - 1)
                        endStop = startStop = pointValue;
                    else {
                        endStop = RangeStops[i + 1]; 
                        startStop = RangeStops[i];
                    }
                    AddSplitStripInfo(result, point.Argument, pointValue, prevPoint.Argument, prevPointValue, endStop, rangeSegmentColorizer.GetColor(startStop));
                }
            } else if(prevRangeIndex > pointRangeIndex) {
                // Above the last stop: a crossing at that stop with null color comes first.
                if(prevRangeIndex >= RangeStops.Count) {
                    prevRangeIndex = RangeStops.Count - 1;
                    AddSplitStripInfo(result, point.Argument, pointValue, prevPoint.Argument, prevPointValue, RangeStops[prevRangeIndex], null);
                }
                // Going down, each crossing takes the color of the stop it lands on: 25 to 5 with
                // indices 2 and 0 give y=20 and y=10, then the point colored for 5.
                for(int i = prevRangeIndex; i >= pointRangeIndex; i--) {
                    double endStop = (i < 0 || i == pointRangeIndex) ? pointValue : RangeStops[i];
                    AddSplitStripInfo(result, point.Argument, pointValue, prevPoint.Argument, prevPointValue, endStop, rangeSegmentColorizer.GetColor(endStop));
                }
            }
            return result;
        }
        void AddSplitStripInfo(List<ColoredStripInfo> result, double pointArgument, double pointValue, double prevPointArgument, double prevPointValue, double y, int? color) {
            double X = SplitHelper.CalcPointByRangeAnchorValue(prevPointArgument, prevPointValue, pointArgument, pointValue, y);
            result.Add(new ColoredStripInfo(new GRealPoint2D(X, y), color, GeometryStripStyleKey.OwnerStyle));
        }
    }
    public class StripTrendSplitter : StripSplitter {
        readonly ITrendSegmentColorizer segmentColorizer;
        public override bool NeedContinueFirstStrip { get { return true; } }
        public StripTrendSplitter(ITrendSegmentColorizer segmentColorizer) {
            this.segmentColorizer = segmentColorizer;
        }
        protected override int? GetColor(IList<RefinedPoint> points, int index, Func<RefinedPoint, double> getActualValue) {
            // The first point has no previous value, so NaN is passed.
            double previousValue = index > 0 ? getActualValue(points[index - 1]) : double.NaN;
            return segmentColorizer.GetColor(getActualValue(points[index]), previousValue);
        }
    }
    public class StripPointSplitter : StripSplitter {
        readonly IPointSegmentColorizer segmentColorizer;
        public StripPointSplitter(IPointSegmentColorizer segmentColorizer) {
            this.segmentColorizer = segmentColorizer;
        }
        protected override int? GetColor(IList<RefinedPoint> points, int index, Func<RefinedPoint, double> getActualValue) {
            return segmentColorizer.GetColor(points, index);
        }
    }
    public class EmptyPointStripSplitter : StripSplitter {
        readonly IEmptyPointColorizer emptyPointSegmentColorizer;
        public EmptyPointStripSplitter(IEmptyPointColorizer emptyPointSegmentColorizer) {
            this.emptyPointSegmentColorizer = emptyPointSegmentColorizer;
        }
        /// <summary>
        /// Empty points always get an entry with the empty-point color and the EmptyPointStyle key,
        /// even with no style change; other points go to the base.
        /// </summary>
        public override List<ColoredStripInfo> SplitStrip(IList<RefinedPoint> points, int index, IGeometryStrip strip, Func<RefinedPoint, double> getActualValue) {
            RefinedPoint point = points[index];
            if(point.IsEmpty) {
                int? color = emptyPointSegmentColorizer.Color;
                return new List<ColoredStripInfo>() { new ColoredStripInfo(new GRealPoint2D(point.Argument, getActualValue(point)), color, GeometryStripStyleKey.EmptyPointStyle) };
            }
            return base.SplitStrip(points, index, strip, getActualValue);
        }
        /// <summary>
        /// True for empty points too, so they reach SplitStrip.
        /// </summary>
        public override bool CanProcessPoint(RefinedPoint point) {
            return true;
        }
    }
}
