/*
 * Finds, for an XY series view, where the series first enters the visible axis ranges when
 * scanning from the left or from the right of a visible index range.
 * `CalculateEdgePointIndexInViewport` sets the scan direction (`Step` and a loop condition).
 * `CollectViewportIntersection` then walks the points and stores either the first point inside the
 * viewport or the first crossing of the segment to its neighbour with a viewport border, and
 * records that point's index. `GetEdgePoint`, `GetEdgePointOnDiagram`, `GetViewportEdgePoints` and
 * `CorrectValuesByViewport` read those stored lists and indexes, so their answers reflect the
 * latest scan of each side. Subclasses change how a point's value is read, what counts as visible
 * and how the path between points is traced for discrete, financial, bar, stacked, step,
 * range-area and spline series.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public abstract class ViewportIntersectionHolder {
        /// <summary>
        /// Results of the latest left scan. The list is cleared at the start of each left scan, and
        /// its first entry's X acts as the left boundary in the edge-point lookups.
        /// </summary>
        readonly List<GRealPoint2D> viewportIntersectionsLeft = new List<GRealPoint2D>();
        readonly List<GRealPoint2D> viewportIntersectionsRight = new List<GRealPoint2D>();
        protected IXYSeriesView View { get; }
        /// <summary>
        /// Read from the view on every access, so a changed visual range is picked up without
        /// resetting the holder.
        /// </summary>
        protected IAxisRangeData RangeX { get { return View.AxisXData.VisualRange; } }
        protected IAxisRangeData RangeY { get { return View.AxisYData.VisualRange; } }
        /// <summary>
        /// `ContinueCycle` and `Step` are set together by `CalculateEdgePointIndexInViewport`. The
        /// scan loops and every `points[i + Step]` neighbour lookup depend on them, so a scan must
        /// go through that method.
        /// </summary>
        protected Func<int, int, bool> ContinueCycle { get; private set; }
        protected int Step { get; private set; }
        /// <summary>
        /// Set only when a scan succeeds. A failed scan leaves the previous value, which starts at
        /// 0 unless a constructor sets it.
        /// </summary>
        protected int MinViewportIndex { get; set; }
        protected int MaxViewportIndex { get; set; }
        protected List<GRealPoint2D> ViewportIntersectionsLeft { get { return viewportIntersectionsLeft; } }
        protected List<GRealPoint2D> ViewportIntersectionsRight { get { return viewportIntersectionsRight; } }
        public ViewportIntersectionHolder(IXYSeriesView view) {
            View = view;
        }
        /// <summary>
        /// Accepts the crossing only when its coordinate lies within the other axis's range, bounds
        /// included. A NaN crossing fails both comparisons and is never added. For an X crossing,
        /// the fixed coordinate is a Y border, so the point is (crossing, border).
        /// </summary>
        bool IsIntersectionInViewport(List<GRealPoint2D> pointsOfIntersection, IAxisRangeData range,
            double intersectionCoord, double rangeCoord, bool isXIntersection) {
            bool isInViewport = range.Min <= intersectionCoord && intersectionCoord <= range.Max;
            if (isInViewport) {
                pointsOfIntersection.Add(isXIntersection ?
                    new GRealPoint2D(intersectionCoord, rangeCoord) :
                    new GRealPoint2D(rangeCoord, intersectionCoord));
            }
            return isInViewport;
        }
        /// <summary>
        /// A Y crossing finds the Y value on the vertical line x = limit. For an X crossing the
        /// coordinates are swapped, so the same interpolation finds X on the horizontal line y =
        /// limit.
        /// </summary>
        double CalculateIntersection(double x, double y, double x1, double y1, double limit, bool isYIntersection) {
            return isYIntersection ?
                        CalculateIntersection(x, y, x1, y1, limit) :
                        CalculateIntersection(y, x, y1, x1, limit);
        }
        /// <summary>
        /// Linear interpolation of the second coordinate at `coord`, returning NaN for a segment
        /// whose first coordinates are equal. For example, (0,0)-(10,20) at 5 gives 20 * 5 / 10 + 0
        /// = 10. The result is kept only when it falls between `coord12` and `coord22`; otherwise
        /// NaN. When `coord22` is greater, both ends are excluded. When `coord22` is not greater,
        /// both ends are included.
        /// </summary>
        double CalculateIntersection(double coord11, double coord12, double coord21, double coord22, double coord) {
            if (coord11 == coord21)
                return double.NaN;
            double result = (coord22 - coord12) * (coord - coord11) / (coord21 - coord11) + coord12;
            return (result - coord22 >= 0 && coord12 - result >= 0) ||
                (result - coord22 < 0 && coord12 - result < 0) ? result :
                double.NaN;
        }
        protected bool CollectViewportIntersectionByCoordinates(List<GRealPoint2D> pointsOfIntersection,
            double x, double y, double x1, double y1) {
            return CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y, x1, y1,
                (limit, isYIntersection) => CalculateIntersection(x, y, x1, y1, limit, isYIntersection));
        }
        /// <summary>
        /// Tests the borders in a fixed order: left, right, bottom, top. It stops at the first
        /// crossing that lands inside the other range, so a call adds at most one point. Each test
        /// needs the segment to start beyond that border and end on or inside it. For example, with
        /// X range [0,10] and Y range [0,100], the segment (-5,50)-(5,70) crosses the left border
        /// at (0,60).
        /// </summary>
        protected bool CollectViewportIntersectionByCoordinates(List<GRealPoint2D> pointsOfIntersection,
            double x, double y, double x1, double y1, Func<double, bool, double> calculateIntersection) {
            IAxisRangeData rangeX = RangeX;
            IAxisRangeData rangeY = RangeY;
            if (x < rangeX.Min && rangeX.Min <= x1) {
                if (IsIntersectionInViewport(pointsOfIntersection, rangeY, calculateIntersection(rangeX.Min, true), rangeX.Min, false))
                    return true;
            }
            if (rangeX.Max < x && x1 <= rangeX.Max) {
                if (IsIntersectionInViewport(pointsOfIntersection, rangeY, calculateIntersection(rangeX.Max, true), rangeX.Max, false))
                    return true;
            }
            if (y < rangeY.Min && rangeY.Min <= y1) {
                if (IsIntersectionInViewport(pointsOfIntersection, rangeX, calculateIntersection(rangeY.Min, false), rangeY.Min, true))
                    return true;
            }
            if (rangeY.Max < y && y1 <= rangeY.Max) {
                if (IsIntersectionInViewport(pointsOfIntersection, rangeX, calculateIntersection(rangeY.Max, false), rangeY.Max, true))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Walks from `firstIndex` toward `lastIndex`. A point inside both ranges wins over any
        /// crossing; otherwise the segment to the next point in scan direction is tested. Returns
        /// -1 when nothing is found, and the stored index is then left untouched. The strict loop
        /// bound keeps `i + Step` inside the scanned range.
        /// </summary>
        protected virtual int CollectViewportIntersection(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, int firstIndex, int lastIndex, bool isLeftIntersection, Action<int> setIndex) {
            for (int i = firstIndex; ContinueCycle(i, lastIndex); i += Step) {
                RefinedPoint point = points[i];
                double y = GetPointValue(point);
                double x = point.Argument;
                if (RangeX.Contains(x) && IsValueInRange(point, y)) {
                    AddPoints(point, pointsOfIntersection, y, x);
                    setIndex(i);
                    return i;
                }
                if (CollectViewportIntersectionCore(pointsOfIntersection, points, isLeftIntersection, i, y, x)) {
                    setIndex(i);
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// The base scan uses the point's maximum value from the view; subclasses substitute
        /// stacked tops or range bounds.
        /// </summary>
        protected virtual double GetPointValue(RefinedPoint point) {
            return View.GetRefinedPointMax(point);
        }
        /// <summary>
        /// Adds one point per hit; range areas add a second one for their other bound.
        /// </summary>
        protected virtual void AddPoints(RefinedPoint point, List<GRealPoint2D> pointsOfIntersection, double y, double x) {
            pointsOfIntersection.Add(new GRealPoint2D(x, y));
        }
        /// <summary>
        /// Traces a straight segment to the neighbour in scan direction.
        /// </summary>
        protected virtual bool CollectViewportIntersectionCore(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, bool isLeftIntersection, int i, double y, double x) {
            return CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y,
                points[i + Step].Argument, GetPointValue(points[i + Step]));
        }
        /// <summary>
        /// Counts an argument span as visible when its minimum lies in the X range. The discrete
        /// subclass replaces this with an overlap test.
        /// </summary>
        protected virtual bool IsArgumentInRange(MinMaxValues pointRangeX) {
            return RangeX.Contains(pointRangeX.Min);
        }
        protected virtual bool IsValueInRange(RefinedPoint point, double y) {
            return RangeY.Contains(y);
        }
        /// <summary>
        /// Strict comparisons stop the scan one point short of the edge index, because each
        /// examined point needs a neighbour at `i + Step`.
        /// </summary>
        protected virtual Func<int, int, bool> CreateContinueCycle(bool isLeftIntersection) {
            if (isLeftIntersection)
                return (index, edgeIndex) => index < edgeIndex; 
            return (index, edgeIndex) => edgeIndex < index;
        }
        /// <summary>
        /// Left scans move up from the minimum index with `Step` 1; right scans move down from the
        /// maximum index with `Step` -1. Only the scanned side's list is cleared, so the other side
        /// keeps its earlier result. With indexes 2 to 7, a left scan examines 2 to 6 and a right
        /// scan examines 7 down to 3.
        /// </summary>
        public int CalculateEdgePointIndexInViewport(IList<RefinedPoint> points, int minVisiblePointIndex, int maxVisiblePointIndex, bool isLeftIntersection) {
            ContinueCycle = CreateContinueCycle(isLeftIntersection);
            if (isLeftIntersection) {
                viewportIntersectionsLeft.Clear();
                Step = 1;
                return CollectViewportIntersection(viewportIntersectionsLeft, points, minVisiblePointIndex, maxVisiblePointIndex, 
                    isLeftIntersection, index => MinViewportIndex = index);
            }
            viewportIntersectionsRight.Clear();
            Step = -1;
            return CollectViewportIntersection(viewportIntersectionsRight, points, maxVisiblePointIndex, minVisiblePointIndex, 
                    isLeftIntersection, index => MaxViewportIndex = index);
        }
        /// <summary>
        /// Uses the left list when the argument is at or left of the first left intersection,
        /// otherwise the right list when at or right of the first right intersection. The left list
        /// is checked first. With neither, the point comes back unchanged. Asking for the second
        /// value requires a list with at least two entries, which only the range-area holder adds.
        /// </summary>
        public GRealPoint2D GetEdgePoint(double pointArgument, double pointValue, bool isValue1) {
            List<GRealPoint2D> intersectionPoints = null;
            if (viewportIntersectionsLeft.Count > 0 && pointArgument <= viewportIntersectionsLeft[0].X)
                intersectionPoints = viewportIntersectionsLeft;
            else if (viewportIntersectionsRight.Count > 0 && viewportIntersectionsRight[0].X <= pointArgument)
                intersectionPoints = viewportIntersectionsRight;
            if (intersectionPoints == null)
                return new GRealPoint2D(pointArgument, pointValue);
            return isValue1 ? intersectionPoints[0] : intersectionPoints[1];
        }
        /// <summary>
        /// Same side selection as `GetEdgePoint`, but X is replaced by the diagram's outer edge:
        /// the first interval's minimum on the left, the last interval's maximum on the right. The
        /// cast runs before the side check, so `AxisXData` must implement `IIntervalContainer` on
        /// every call. `Intervals` must be non-empty when a side matches.
        /// </summary>
        public GRealPoint2D GetEdgePointOnDiagram(double pointArgument, double pointValue, bool isValue1) {
            List<GRealPoint2D> intersectionPoints;
            double argument;
            IList<AxisInterval> intervals = ((IIntervalContainer)View.AxisXData).Intervals;
            if (viewportIntersectionsLeft.Count > 0 && pointArgument <= viewportIntersectionsLeft[0].X) {
                intersectionPoints = viewportIntersectionsLeft;
                argument = intervals[0].Range.Min;
            }
            else if (viewportIntersectionsRight.Count > 0 && viewportIntersectionsRight[0].X <= pointArgument) {
                intersectionPoints = viewportIntersectionsRight;
                argument = intervals[intervals.Count - 1].Range.Max;
            }
            else
                return new GRealPoint2D(pointArgument, pointValue);
            return isValue1 ? new GRealPoint2D(argument, (intersectionPoints)[0].Y) : new GRealPoint2D(argument, (intersectionPoints)[1].Y);
        }
        /// <summary>
        /// Returns a side's intersections only for the index that scan recorded, and null for any
        /// other index.
        /// </summary>
        public List<GRealPoint2D> GetViewportEdgePoints(int index, bool isLeft) {
            return isLeft ?
                index == MinViewportIndex ? viewportIntersectionsLeft : null :
                index == MaxViewportIndex ? viewportIntersectionsRight : null;
        }
        /// <summary>
        /// The base version ignores `pointValue` and `alwaysOnDiagramEdge` and returns two copies
        /// of (argument, zeroValue).
        /// </summary>
        public virtual List<GRealPoint2D> CorrectValuesByViewport(double pointArgument, double zeroValue, double pointValue, bool alwaysOnDiagramEdge) {
            return new List<GRealPoint2D>() { new GRealPoint2D(pointArgument, zeroValue), new GRealPoint2D(pointArgument, zeroValue) };
        }
    }
    /// <summary>
    /// Handles points that occupy an argument span. A point counts as visible when its span
    /// overlaps the X range and its value passes the value test. The span's center is recorded, and
    /// segments between points are never traced.
    /// </summary>
    public class DiscreteViewportIntersectionHolder : ViewportIntersectionHolder {
        public DiscreteViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Visible when either end of the span lies in the range, or the span covers the whole
        /// range. With X range [0,10], the span [-1,11] counts as visible.
        /// </summary>
        protected override bool IsArgumentInRange(MinMaxValues pointRangeX) {
            IAxisRangeData rangeX = RangeX;
            return (rangeX.Contains(pointRangeX.Max) || rangeX.Contains(pointRangeX.Min)) ||
                (pointRangeX.Min < rangeX.Min && pointRangeX.Max > rangeX.Max);
        }
        protected override bool IsValueInRange(RefinedPoint point, double y) {
            return RangeY.Contains(y);
        }
        /// <summary>
        /// Never reads a neighbour, which is why the inclusive loop bounds from
        /// `CreateContinueCycle` are allowed here.
        /// </summary>
        protected override int CollectViewportIntersection(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, int firstIndex, int lastIndex, bool isLeftIntersection, Action<int> setIndex) {
            for (int i = firstIndex; ContinueCycle(i, lastIndex); i += Step) {
                RefinedPoint point = points[i];
                double y = GetPointValue(point);
                MinMaxValues pointRangeX = View.CalcArgumentRange(point);
                if (IsArgumentInRange(pointRangeX) && IsValueInRange(point, y)) {
                    pointsOfIntersection.Add(new GRealPoint2D(pointRangeX.CalculateCenter(), y));
                    setIndex(i);
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Inclusive, so the edge index itself is examined as well.
        /// </summary>
        protected override Func<int, int, bool> CreateContinueCycle(bool isLeftIntersection) {
            if (isLeftIntersection)
                return (index, edgeIndex) => index <= edgeIndex;
            return (index, edgeIndex) => edgeIndex <= index;
        }
        /// <summary>
        /// For a point beyond a recorded edge, moves the argument onto that X border when it lies
        /// past the border or when `alwaysOnDiagramEdge` is set. Both values are clamped into the Y
        /// range: with Y range [0,100], zero -10 becomes 0 and 150 becomes 100. Returns null when
        /// the point is beyond neither edge.
        /// </summary>
        public override List<GRealPoint2D> CorrectValuesByViewport(double pointArgument, double zeroValue, double pointValue, bool alwaysOnDiagramEdge) {
            IAxisRangeData rangeX = RangeX, rangeY = RangeY;
            if (ViewportIntersectionsLeft.Count > 0 && pointArgument <= ViewportIntersectionsLeft[0].X) {
                double argument = alwaysOnDiagramEdge || pointArgument < rangeX.Min ? rangeX.Min : pointArgument;
                return new List<GRealPoint2D>() { 
                    new GRealPoint2D(argument, Math.Min(rangeY.Max, Math.Max(rangeY.Min, zeroValue))),
                    new GRealPoint2D(argument, Math.Min(rangeY.Max, Math.Max(rangeY.Min, pointValue)))
                };
            }
            if (ViewportIntersectionsRight.Count > 0 && ViewportIntersectionsRight[0].X <= pointArgument) {
                double argument = alwaysOnDiagramEdge || pointArgument > rangeX.Max ? rangeX.Max : pointArgument;
                return new List<GRealPoint2D>() {
                    new GRealPoint2D(argument, Math.Min(rangeY.Max, Math.Max(rangeY.Min, zeroValue))),
                    new GRealPoint2D(argument, Math.Min(rangeY.Max, Math.Max(rangeY.Min, pointValue)))
                };
            }
            return null;
        }
    }
    public class FinancialViewportIntersectionHolder : DiscreteViewportIntersectionHolder {
        public FinancialViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Visible when the low or the high end is in the Y range, or when the point spans the
        /// whole range from below the bottom to above the top.
        /// </summary>
        protected override bool IsValueInRange(RefinedPoint point, double y) {
            double min = View.GetRefinedPointMin(point);
            return RangeY.Contains(min) || RangeY.Contains(y) || (y >= RangeY.Max && min <= RangeY.Min);
        }
    }
    public class BarViewportIntersectionHolder : DiscreteViewportIntersectionHolder {
        public BarViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Tests a bar drawn from zero. A positive value is visible when it reaches above the range
        /// bottom and the range top is positive. A zero or negative value uses the mirrored test.
        /// For example, y 5 with range [10,20] is hidden, while y -3 with range [-10,5] is visible.
        /// </summary>
        protected override bool IsValueInRange(RefinedPoint point, double y) {
            return y > 0 ? y > RangeY.Min && RangeY.Max > 0 : y < RangeY.Max && RangeY.Min <= 0;
        }
    }
    public class LineViewportIntersectionHolder : ViewportIntersectionHolder {
        public LineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
    }
    public class ScatterLineViewportIntersectionHolder : LineViewportIntersectionHolder {
        /// <summary>
        /// Starts the right edge index at the last point, so `GetViewportEdgePoints` matches that
        /// point even before a right scan succeeds.
        /// </summary>
        public ScatterLineViewportIntersectionHolder(IXYSeriesView view, int pointsCount) : base(view) {
            MaxViewportIndex = pointsCount - 1;
        }
    }
    public class StackedLineViewportIntersectionHolder : LineViewportIntersectionHolder {
        public StackedLineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Uses the stacked top of the point instead of the view's maximum.
        /// </summary>
        protected override double GetPointValue(RefinedPoint point) {
            return ((IStackedPoint)point).MaxValue;
        }
    }
    public class StepLineViewportIntersectionHolder : LineViewportIntersectionHolder {
        bool InvertedStep {
            get { return ((IStepSeriesView)View).InvertedStep; }
        }
        public StepLineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Traces the two straight legs of a step instead of a diagonal. The XOR picks which leg
        /// starts at the current point: a left scan without inversion, or a right scan with it,
        /// leaves horizontally at the current Y and then rises vertically at the next argument. The
        /// other cases go vertically first and then horizontally at the next Y.
        /// </summary>
        protected override bool CollectViewportIntersectionCore(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, bool isLeftIntersection, int i, double y, double x) {
            if (isLeftIntersection ^ InvertedStep) {
                double nextPointArgument = points[i + Step].Argument;
                if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y, nextPointArgument, y))
                    return true;
                if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, nextPointArgument, y,
                    nextPointArgument, GetPointValue(points[i + Step])))
                    return true;
            }
            else {
                double nextPointY = GetPointValue(points[i + Step]);
                if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y, x, nextPointY))
                    return true;
                if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, nextPointY,
                    points[i + Step].Argument, nextPointY))
                    return true;
            }
            return false;
        }
    }
    public class StackedStepLineViewportIntersectionHolder : StepLineViewportIntersectionHolder {
        public StackedStepLineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        protected override double GetPointValue(RefinedPoint point) {
            return ((IStackedPoint)point).MaxValue;
        }
    }
    public class RangeAreaViewportIntersectionHolder : LineViewportIntersectionHolder {
        public RangeAreaViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Adds two points per visible point, Value1 first and then Value2, matching the indexes
        /// read by `GetEdgePoint`.
        /// </summary>
        protected override void AddPoints(RefinedPoint point, List<GRealPoint2D> pointsOfIntersection, double y, double x) {
            base.AddPoints(point, pointsOfIntersection, y, x);
            pointsOfIntersection.Add(new GRealPoint2D(x, ((IRangePoint)point).Value2));
        }
        /// <summary>
        /// The scan tests visibility on Value1 only.
        /// </summary>
        protected override double GetPointValue(RefinedPoint point) {
            return ((IRangePoint)point).Value1;
        }
        /// <summary>
        /// Tries the Value1 line first. If it crosses, the Value2 line is tried next, and when that
        /// does not cross, the point's own Value2 is added so the list still holds two entries. If
        /// only the Value2 line crosses, the Value1 point is inserted in front to keep Value1 at
        /// index 0.
        /// </summary>
        protected override bool CollectViewportIntersectionCore(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, bool isLeftIntersection, int i, double y, double x) {
            RefinedPoint nextPoint = points[i + Step];
            if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y, nextPoint.Argument, GetPointValue(nextPoint))) {
                if(!CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, ((IRangePoint)points[i]).Value2, 
                    nextPoint.Argument, ((IRangePoint)nextPoint).Value2))
                    pointsOfIntersection.Add(new GRealPoint2D(x, ((IRangePoint)(points)[i]).Value2));
                return true;
            }
            if (CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, ((IRangePoint)(points)[i]).Value2, nextPoint.Argument, ((IRangePoint)nextPoint).Value2)) {
                pointsOfIntersection.Insert(0, new GRealPoint2D(x, ((IRangePoint)(points)[i]).Value1));
                return true;
            }
            return false;
        }
    }
    public class SplineViewportIntersectionHolder : LineViewportIntersectionHolder {
        /// <summary>
        /// Curve settings are read from the view on each access, so the view must implement
        /// `ISplineView`.
        /// </summary>
        SplineAlgorithmCore SplineAlgorithm {
            get { return ((ISplineView)View).SplineAlgorithm; }
        }
        double LineTension {
            // Converts a percentage to a fraction; 50 gives 0.5.
            get { return ((ISplineView)View).LineTensionPercent / 100d; }
        }
        /// <summary>
        /// Replaces straight interpolation with the curve: it takes the first curve parameter t
        /// found for the border and computes the other coordinate at that t.
        /// </summary>
        Func<double, bool, double> CalcIntersectionBezier(BezierSplitCalculator calculator) {
            return (limit, isYIntersection) => isYIntersection ?
                    calculator.CalcCoordinateY(calculator.CalcParameterTForX(limit)[0]) :
                    calculator.CalcCoordinateX(calculator.CalcParameterTForY(limit)[0]);
        }
        public SplineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Collects points at indexes `firstIndex` to `firstIndex + 3 * Step`, skipping indexes
        /// outside the list. For a left scan at i = 0, `firstIndex` is -1, so only points 0, 1 and
        /// 2 are taken.
        /// </summary>
        List<GRealPoint2D> GetPointsForBezier(IList<RefinedPoint> points, int firstIndex) {
            List<GRealPoint2D> gPoints = new List<GRealPoint2D>();
            for (int i = firstIndex; ContinueCycle(i, firstIndex + 4 * Step); i += Step) {
                if (i < 0 || i > points.Count - 1)
                    continue;
                gPoints.Add(new GRealPoint2D(points[i].Argument, GetPointValue(points[i])));
            }
            return gPoints;
        }
        /// <summary>
        /// Picks the cubic segment that starts at the curve point whose X equals the current
        /// argument, taking that point and the next three. Returns null when no X matches.
        /// </summary>
        BezierSplitCalculator CreateCalculator(double x, List<GRealPoint2D> gPoints) {
            for (int i = 0; i < gPoints.Count; i++) {
                if (gPoints[i].X == x)
                    return new BezierSplitCalculator(gPoints.GetRange(i, 4));
            }
            return null;
        }
        /// <summary>
        /// Builds the curve from the neighbour behind, the current point and the two ahead in scan
        /// direction, with identity transforms so data coordinates are kept. The segment leaving
        /// the current point is then intersected with the viewport borders.
        /// </summary>
        protected override bool CollectViewportIntersectionCore(List<GRealPoint2D> pointsOfIntersection, IList<RefinedPoint> points, bool isLeftIntersection, int i, double y, double x) {
            List<GRealPoint2D> gPoints = GetPointsForBezier(points, i - Step);
            BezierStrip strip = new BezierStrip(SplineAlgorithm, LineTension, new IdentityTransformation(), new IdentityTransformation());
            strip.AddRange(gPoints);
            BezierSplitCalculator calculator = CreateCalculator(x, strip.CalculateBezierPoints(points, DefaultBezierSplitter.Instance));
            return CollectViewportIntersectionByCoordinates(pointsOfIntersection, x, y,
                points[i + Step].Argument, GetPointValue(points[i + Step]), CalcIntersectionBezier(calculator));
        }
    }
    public class StackedSplineViewportIntersectionHolder : SplineViewportIntersectionHolder {
        public StackedSplineViewportIntersectionHolder(IXYSeriesView view) : base(view) { }
        /// <summary>
        /// Uses the stacked top of the point for the curve.
        /// </summary>
        protected override double GetPointValue(RefinedPoint point) {
            return ((IStackedPoint)point).MaxValue;
        }
    }
}
