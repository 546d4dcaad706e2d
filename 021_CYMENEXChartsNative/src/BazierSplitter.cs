/*
 * Cuts a chart series drawn as cubic Bezier segments into strips, each with its own style, so
 * differently colored parts can be drawn separately. BezierSplitCalculator turns one segment's
 * four control points into polynomial coefficients, finds the t where the curve reaches a given X
 * or a Y extremum, and splits at t, keeping the right-hand part as its current curve. The
 * colorizer splitters take the newest segment from the end of the drawing points, cut it at color
 * changes and extremums, and append control points to the last strip or to a new one. Strips live
 * in a container created on first use or set from outside, so state carries from one segment call
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public class BezierSplitter : IBezierStripSplitter {
        /// <summary>
        /// Points added per segment after its start: segment k runs from point 3k to 3k+3, so
        /// segment ends fall on multiples of this step.
        /// </summary>
        public const int BezierStep = 3;
        private BezierStripsContainer stripsContainer;
        public BezierStripsContainer StripContainer { get { return stripsContainer ?? (stripsContainer = new BezierStripsContainer()); } }
        List<BezierStrip> IBezierStripSplitter.Strips { get { return StripContainer.Strips; } }
        void IBezierStripSplitter.SetSharedStripsContainer(BezierStripsContainer value) { stripsContainer = value; }
        /// <summary>
        /// Seeds the strip with the point both as strip point and as first drawing point, so later
        /// control points continue from it; it becomes the last strip, which the split methods
        /// extend.
        /// </summary>
        protected BezierStrip ProcessNewStrip(GeometryStripStyle stripStyle, GRealPoint2D point) {
            var result = new BezierStrip();
            result.Style.Assign(stripStyle);
            result.SetPointsForDrawing(new List<GRealPoint2D>());
            result.Add(point);
            result.DrawingPoints.Add(point);
            StripContainer.Strips.Add(result);
            return result;
        }
        public virtual bool SplitStrip(IList<RefinedPoint> points, List<GRealPoint2D> bezierPoints) { return true; }
        public virtual bool SplitBottomStrip(Dictionary<int, GRealPoint2D> currentPointByIndex, List<GRealPoint2D> resultDrawingPoints, List<GRealPoint2D> originalDrawingPoints, int index, double x, bool isLast) {
            return true;
        }
        public void Clear() {
            StripContainer.Strips.Clear();
        }
        public virtual bool CanProcessPoint(RefinedPoint point) {
            return !point.IsEmpty;
        }
    }
    public class DefaultBezierSplitter : BezierSplitter {
        private static DefaultBezierSplitter instance;
        /// <summary>
        /// The private constructor leaves this lazily created instance as the only one, so its
        /// strip container is shared by all its users unless replaced.
        /// </summary>
        public static DefaultBezierSplitter Instance { get { return instance ?? (instance = new DefaultBezierSplitter()); } }
        DefaultBezierSplitter() { }
    }
    /// <summary>
    /// Holds one cubic Bezier segment p1..p4 in polynomial form; Split replaces p1 to p3, so later
    /// queries refer to the remaining right-hand curve.
    /// </summary>
    public class BezierSplitCalculator {
        GRealPoint2D p1;
        GRealPoint2D p2;
        GRealPoint2D p3;
        GRealPoint2D p4;
        double cx1;
        double cx2;
        double cx3;
        double cy1;
        double cy2;
        double cy3;
        public BezierSplitCalculator(List<GRealPoint2D> points) : this(points[0], points[1], points[2], points[3]) { }
        public BezierSplitCalculator(GRealPoint2D p1, GRealPoint2D p2, GRealPoint2D p3, GRealPoint2D p4) {
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
            this.p4 = p4;
            UpdateParameters();
        }
        /// <summary>
        /// Expands the Bernstein form into X(t)=cx3·t³+cx2·t²+cx1·t+p1.X, and likewise for Y; it
        /// must rerun after any point change. Example: (0,0), (1,3), (2,3), (3,0) give cy1=9,
        /// cy2=-9, cy3=0 and cx1=3, cx2=cx3=0, so Y=9t-9t², X=3t, and t=0.5 is (1.5, 2.25).
        /// </summary>
        void UpdateParameters() {
            double y1 = p1.Y;
            double y2 = p2.Y;
            double y3 = p3.Y;
            double x1 = p1.X;
            double x2 = p2.X;
            double x3 = p3.X;
            cy1 = -3.0 * y1 + 3.0 * y2;
            cy2 = 3.0 * y1 - 6.0 * y2 + 3.0 * y3;
            cy3 = -y1 + 3 * y2 - 3 * y3 + p4.Y;
            cx1 = -3.0 * x1 + 3.0 * x2;
            cx2 = 3.0 * x1 - 6.0 * x2 + 3.0 * x3;
            cx3 = -x1 + 3 * x2 - 3 * x3 + p4.X;
        }
        /// <summary>
        /// Real roots of a·t²+b·t+c: a=0 gives the linear root -c/b, or null when b is also 0; a
        /// negative discriminant gives null, zero gives one root, otherwise two.
        /// </summary>
        double[] SolveQuadraticEquation(double a, double b, double c) {
            double[] result = null;
            if(a == 0)
                return b == 0 ? result : new double[] { -c / b };
            double D = b * b - 4 * a * c;
            if(D < 0)
                return result;
            if(D == 0)
                return new double[] { -b / (2 * a) };
            return new double[] { (-b - Math.Sqrt(D)) / (2 * a), (-b + Math.Sqrt(D)) / (2 * a) };
        }
        double CubicRoot(double n) {
            return Math.Pow(Math.Abs(n), 1.0 / 3) * Math.Sign(n);
        }
        /// <summary>
        /// Cardano's method on the depressed form u³+Q·u+R with t=u-b1/3; returns null or one to
        /// three real roots, unsorted.
        /// </summary>
        double[] SolveCubicEquation(double a, double b, double c, double d) {
            // A leading coefficient that rounds to 0 at 5 decimals drops to the quadratic, as for
            // the straight X=3t above.
            if(Math.Round(a, 5) == 0)
                return SolveQuadraticEquation(b, c, d);
            double b1 = b / a;
            double c1 = c / a;
            double d1 = d / a;
            double Q = -b1 * b1 / 3 + c1;
            double R = 2 * b1 * b1 * b1 / 27 - b1 * c1 / 3.0 + d1;
            // Rounding to 10 decimals lets a near-zero discriminant take the repeated-root branch.
            double D = Math.Round(R * R / 4 + Q * Q * Q / 27.0, 10);
            if(D > 0) {
                double S = CubicRoot(-R / 2 + Math.Sqrt(D));
                double T = CubicRoot(-R / 2 - Math.Sqrt(D));
                return new double[] { S + T - b1 / 3 };
            }
            if(D == 0) {
                double R13 = CubicRoot(-R / 2);
                return new double[] { 2 * R13 - b1 / 3, -R13 - b1 / 3 };
            } else {
                // Three real roots: CQ equals √(-Q/3), and each sum of two cosines equals
                // 2·CQ·cos((K+2πk)/3) for k=0,1,2.
                double CQ = CubicRoot(Math.Sqrt(-(Q * Q * Q / 27.0)));
                double K = Math.Atan(Math.Sqrt(-D) / R * 2);
                if(R > 0)
                    K = Math.PI + K;
                return new double[] { (CQ * (Math.Cos(K / 3.0) + Math.Cos((6 * Math.PI - K) / 3.0)) - b1 / 3), CQ * (Math.Cos((2 * Math.PI + K) / 3.0) + Math.Cos((4 * Math.PI - K) / 3.0)) - b1 / 3, CQ * (Math.Cos((4 * Math.PI + K) / 3.0) + Math.Cos((2 * Math.PI - K) / 3.0)) - b1 / 3 };
            }
        }
        /// <summary>
        /// Keeps roots, rounded to 7 decimals, strictly between 0 and 1, plus exactly 1 when
        /// isLastSegment; 0 is always dropped, and null gives an empty list.
        /// </summary>
        List<double> CoerceParameterT(double[] roots, bool isLastSegment) {
            var result = new List<double>();
            if(roots != null) {
                foreach(double root in roots) {
                    var resultValue = Math.Round(root, 7);
                    if(resultValue > 0 && (resultValue < 1 || (isLastSegment && resultValue == 1)))
                        result.Add(Math.Round(root, 7));
                }
            }
            return result;
        }
        public IEnumerable<GRealPoint2D> GetCurrentPoints() {
            return new GRealPoint2D[] { p2, p3, p4 };
        }
        public double CalcCoordinateX(double t) {
            return cx3 * t * t * t + cx2 * t * t + cx1 * t + p1.X;
        }
        public double CalcCoordinateY(double t) {
            return cy3 * t * t * t + cy2 * t * t + cy1 * t + p1.Y;
        }
        /// <summary>
        /// Solves X(t)=x, allowing t=1. For X=3t and x=1.5 the cubic and quadratic terms are 0, so
        /// the linear path gives t=-(-1.5)/3=0.5.
        /// </summary>
        public List<double> CalcParameterTForX(double x) {
            return CoerceParameterT(SolveCubicEquation(cx3, cx2, cx1, p1.X - x), true);
        }
        public List<double> CalcParameterTForY(double y) {
            return CoerceParameterT(SolveCubicEquation(cy3, cy2, cy1, p1.Y - y), true);
        }
        /// <summary>
        /// Zeros of dY/dt=3cy3·t²+2cy2·t+cy1 inside (0,1), where the curve turns; for Y=9t-9t² this
        /// is -18t+9, so t=0.5.
        /// </summary>
        public List<double> CalcParameterTExtremums() {
            return CoerceParameterT(SolveQuadraticEquation(3 * cy3, 2 * cy2, cy1), false);
        }
        /// <summary>
        /// De Casteljau split at t, with point used as given for the cut rather than computed.
        /// Returns the left part's control points after p1 and keeps (point, p234, p34, p4) as the
        /// current curve. Example: the curve above at t=0.5 with (1.5,2.25) returns (0.5,1.5),
        /// (1,2.25), (1.5,2.25) and keeps (2,2.25), (2.5,1.5), (3,0).
        /// </summary>
        public GRealPoint2D[] Split(GRealPoint2D point, double t) {
            var p12 = new GRealPoint2D((-p1.X + p2.X) * t + p1.X, (-p1.Y + p2.Y) * t + p1.Y);
            var p23 = new GRealPoint2D((-p2.X + p3.X) * t + p2.X, (-p2.Y + p3.Y) * t + p2.Y);
            var p123 = new GRealPoint2D((p23.X - p12.X) * t + p12.X, (p23.Y - p12.Y) * t + p12.Y);
            var p34 = new GRealPoint2D((-p3.X + p4.X) * t + p3.X, (-p3.Y + p4.Y) * t + p3.Y);
            var p234 = new GRealPoint2D((-p23.X + p34.X) * t + p23.X, (-p23.Y + p34.Y) * t + p23.Y);
            p1 = point;
            p2 = p234;
            p3 = p34;
            UpdateParameters();
            return new GRealPoint2D[] { p12, p123, point };
        }
    }
    /// <summary>
    /// Cuts each new segment at its Y extremums and its end, asks the subclass for a style per
    /// piece and lets the subclass decide where to cut.
    /// </summary>
    public abstract class BezierColorizerSplitter : BezierSplitter {
        protected struct BezierPointInfo {
            public double PointParameterT { get; private set; }
            public GRealPoint2D Point { get; private set; }
            public BezierPointInfo(double pointParameterT, GRealPoint2D point) : this() {
                PointParameterT = pointParameterT;
                Point = point;
            }
        }
        protected BezierSplitCalculator Calculator { get; private set; }
        /// <summary>
        /// Adds the segment start once, then the left part up to the split point and, unless
        /// isLast, the rest of the segment so the outline still reaches its end.
        /// </summary>
        void AddBottomSplitPoints(List<GRealPoint2D> points, GRealPoint2D firstPoint, GRealPoint2D splitPoint, double t, bool isLast) {
            if(!points.Contains(firstPoint))
                points.Add(firstPoint);
            var resPoints = Calculator.Split(splitPoint, t);
            points.AddRange(resPoints);
            if(!isLast)
                points.AddRange(Calculator.GetCurrentPoints());
        }
        /// <summary>
        /// Rescales t after a cut at minT to the remaining part: a cut at 0.5 with t=1 gives
        /// (1-0.5)/0.5=1; a cut at 0.4 with t=0.7 gives 0.5. minT=1 returns 1, avoiding a division
        /// by zero.
        /// </summary>
        protected double AdjustParameterT(double minT, double currentT) {
            if(minT == 1)
                return 1;
            return (currentT - minT) / (1 - minT);
        }
        protected double GetClosestParameterT(List<double> roots, double currentT) {
            double closestT = double.NaN;
            foreach(double t in roots)
                if(double.IsNaN(closestT) || Math.Abs(closestT - currentT) > Math.Abs(t - currentT))
                    closestT = t;
            return closestT;
        }
        protected GeometryStripStyle GetStripStyle(IList<RefinedPoint> points, double argument, double pointValue, double previousPointValue) {
            return new GeometryStripStyle(GetStripColor(points, argument, pointValue, previousPointValue));
        }
        protected void UpdateBezierParametersState(GRealPoint2D point1, GRealPoint2D point2, GRealPoint2D point3, GRealPoint2D point4) {
            Calculator = new BezierSplitCalculator(point1, point2, point3, point4);
        }
        /// <summary>
        /// Cuts the current curve at value's point and appends the left part to the last strip.
        /// With needUpdateExtremum it uses the remaining curve's extremum nearest value's t,
        /// returning currentT without a cut if there is none; otherwise it rescales value's t
        /// against currentT. The caller stores the result as the next currentT.
        /// </summary>
        protected double SplitLastSegmentStrip(bool needUpdateExtremum, BezierColorizerSplitter.BezierPointInfo value, double currentT, GeometryStripStyle stripStyle) {
            if(needUpdateExtremum) {
                List<double> roots = Calculator.CalcParameterTExtremums();
                double closestT = GetClosestParameterT(roots, value.PointParameterT);
                if(double.IsNaN(closestT))
                    return currentT;
                currentT = closestT;
            } else
                currentT = AdjustParameterT(currentT, value.PointParameterT);
            AddSplitPoints(value.Point, currentT, stripStyle);
            return currentT;
        }
        /// <summary>
        /// On a style change the new strip starts at the last drawing point, so the strips join
        /// without a gap.
        /// </summary>
        protected void AddSplitPoints(GRealPoint2D point, double t, GeometryStripStyle stripStyle) {
            var strip = StripContainer.Strips.Last();
            if(!strip.Style.Equals(stripStyle))
                strip = ProcessNewStrip(stripStyle, strip.DrawingPoints.Last());
            strip.DrawingPoints.AddRange(Calculator.Split(point, t));
        }
        protected abstract void SplitStrip(BezierColorizerSplitter.BezierPointInfo pointInfo, double prevPointValue, bool isExtremumValue, GeometryStripStyle style, ref bool needSplit, ref double currentT);
        protected abstract int? GetStripColor(IList<RefinedPoint> points, double argument, double pointValue, double previousPointValue);
        /// <summary>
        /// Takes the last four entries of bezierPoints as the segment, so at least four are needed.
        /// Pieces run between t=0, t=1 and the extremums, sorted by X, and each is styled from its
        /// end value and previous value. If nothing is cut, the whole segment is appended to the
        /// last strip.
        /// </summary>
        public override bool SplitStrip(IList<RefinedPoint> points, List<GRealPoint2D> bezierPoints) {
            int count = bezierPoints.Count - 1;
            GRealPoint2D firstPoint = bezierPoints[count - 3];
            GRealPoint2D secondPoint = bezierPoints[count];
            UpdateBezierParametersState(firstPoint, bezierPoints[count - 2], bezierPoints[count - 1], secondPoint);
            List<double> roots = Calculator.CalcParameterTExtremums();
            var pointType = new List<BezierPointInfo>();
            if(roots != null) {
                for(int index = 0; index < roots.Count; index++)
                    pointType.Add(new BezierPointInfo(roots[index], new GRealPoint2D(Calculator.CalcCoordinateX(roots[index]), Calculator.CalcCoordinateY(roots[index]))));
            }
            var parameters = new List<BezierPointInfo>() { new BezierPointInfo(0, firstPoint), new BezierPointInfo(1, secondPoint) };
            parameters.AddRange(pointType);
            parameters.Sort((point1, point2) => { return point1.Point.X.CompareTo(point2.Point.X); });
            BezierStrip strip = StripContainer.Strips.LastOrDefault();
            if(strip == null || strip.Count == 0)
                strip = ProcessNewStrip(GetStripStyle(points, firstPoint.X, firstPoint.Y, double.NaN), firstPoint);
            var needSplit = false;
            double sizeT = 0;
            for(int index = 1; index < parameters.Count; index++) {
                BezierPointInfo pointInfo = parameters[index];
                double prevPointValue = parameters[index - 1].Point.Y;
                GeometryStripStyle stripStyle = GetStripStyle(points, secondPoint.X, pointInfo.Point.Y, prevPointValue);
                // Struct value equality marks only the extremum entries, not the start or end.
                SplitStrip(pointInfo, prevPointValue, pointType.Contains(pointInfo), stripStyle, ref needSplit, ref sizeT);
            }
            if(!needSplit)
                strip.DrawingPoints.AddRange(new[] { bezierPoints[count - 2], bezierPoints[count - 1], secondPoint });
            return true;
        }
        public override bool SplitBottomStrip(Dictionary<int, GRealPoint2D> currentPointByIndex, List<GRealPoint2D> resultDrawingPoints, List<GRealPoint2D> originalDrawingPoints, int index, double x, bool isLast) {
            // Scans only segment end indices, which are multiples of BezierStep, and takes the
            // segment that ends there. If none reaches x, the passed index is used.
            for(int i = BezierStep; i < originalDrawingPoints.Count; i += BezierStep) {
                if(originalDrawingPoints[i].X >= Math.Round(x, 5)) {
                    index = i - BezierStep;
                    break;
                }
            }
            GRealPoint2D firstPoint;
            GRealPoint2D splitPoint;
            List<double> roots;
            // currentPointByIndex keeps the last split point per segment start. A first split
            // builds the calculator from the original points, and later ones reuse the calculator
            // left by the previous Split, so splits of one segment must come with increasing x and
            // no other segment in between.
            if(!currentPointByIndex.TryGetValue(index, out splitPoint)) {
                firstPoint = originalDrawingPoints[index];
                UpdateBezierParametersState(firstPoint, originalDrawingPoints[index + 1], originalDrawingPoints[index + 2], originalDrawingPoints[index + 3]);
                roots = Calculator.CalcParameterTForX(x);
                // An x not reached on the segment leaves roots empty, and roots[0] throws.
                splitPoint = new GRealPoint2D(x, Math.Round(Calculator.CalcCoordinateY(roots[0]), 5));
                currentPointByIndex.Add(index, splitPoint);
            } else {
                firstPoint = splitPoint;
                roots = Calculator.CalcParameterTForX(x);
                splitPoint = new GRealPoint2D(x, Math.Round(Calculator.CalcCoordinateY(roots[0]), 5));
                currentPointByIndex[index] = splitPoint;
            }
            AddBottomSplitPoints(resultDrawingPoints, firstPoint, splitPoint, roots[0], isLast);
            return true;
        }
    }
    public class BezierTrendSplitter : BezierColorizerSplitter {
        readonly ITrendSegmentColorizer segmentColorizer;
        /// <summary>
        /// Kept across segments, so the first piece of a segment is compared with the last style of
        /// the previous one.
        /// </summary>
        GeometryStripStyle previousStripStyle = null;
        public BezierTrendSplitter(ITrendSegmentColorizer segmentColorizer) {
            this.segmentColorizer = segmentColorizer;
        }
        protected override int? GetStripColor(IList<RefinedPoint> points, double argument, double pointValue, double previousPointValue) {
            return segmentColorizer.GetColor(pointValue, previousPointValue);
        }
        protected override void SplitStrip(BezierColorizerSplitter.BezierPointInfo pointInfo, double prevPointValue, bool isExtremumValue, GeometryStripStyle stripStyle, ref bool needSplit, ref double currentT) {
            // A split is made only where the trend color changes. An extremum with an unchanged
            // color still cuts the curve there, and after a cut the rest of the segment follows.
            if(previousStripStyle == null || !previousStripStyle.Equals(stripStyle)) {
                currentT = SplitLastSegmentStrip(false, pointInfo, currentT, stripStyle);
                previousStripStyle = stripStyle;
                needSplit = true;
            } else if(isExtremumValue || needSplit) {
                currentT = SplitLastSegmentStrip(false, pointInfo, currentT, previousStripStyle);
                needSplit = true;
            }
        }
    }
    public class BezierPointSplitter : BezierSplitter {
        readonly IPointSegmentColorizer segmentColorizer;
        public BezierPointSplitter(IPointSegmentColorizer segmentColorizer) {
            this.segmentColorizer = segmentColorizer;
        }
        /// <summary>
        /// Matches the first point whose Argument equals the X rounded to 9 decimals; no match
        /// passes index -1, and a null colorizer gives a null color.
        /// </summary>
        GeometryStripStyle GetStripStyle(IList<RefinedPoint> points, double argument) {
            int index = -1;
            for(int i = 0; i < points.Count; i++) {
                if(points[i].Argument == Math.Round(argument, 9)) {
                    index = i;
                    break;
                }
            }
            return new GeometryStripStyle(segmentColorizer?.GetColor(points, index));
        }
        public override bool SplitStrip(IList<RefinedPoint> points, List<GRealPoint2D> bezierPoints) {
            int count = bezierPoints.Count - 1;
            GeometryStripStyle stripStyle = GetStripStyle(points, bezierPoints[count].X);
            var lastStrip = StripContainer.Strips.LastOrDefault();
            // Count is tested first because lastStrip is null when there are no strips; a new
            // strip starts at the segment start, so adjoining strips share that point.
            if(StripContainer.Strips.Count == 0 || !lastStrip.Style.Equals(stripStyle))
                lastStrip = ProcessNewStrip(stripStyle, bezierPoints[count - BezierStep]);
            lastStrip.DrawingPoints.AddRange(new[] { bezierPoints[count - 2], bezierPoints[count - 1], bezierPoints[count] });
            return true;
        }
    }
}
