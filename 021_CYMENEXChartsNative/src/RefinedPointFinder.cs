/*
 * Finds the series point nearest to a position given in axis coordinates.
 * FindNearestPointsByArgument takes the centre of an X range, locates the closest point by
 * argument with FindIndex, then walks backward and forward collecting neighbours whose arguments
 * lie close enough. FindNearestPoint then picks one of those candidates by Y value, first by range
 * containment and then by normalized distance. XYWRefinedPointFinder overrides the neighbour test
 * and the distance, so a point counts only when the position falls inside its marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native {
    public class RefinedPointFinder {
        /// <summary>
        /// A candidate point with its absolute argument distance and its index in the sorted
        /// collection; XYWRefinedPointFinder orders candidates by that index.
        /// </summary>
        public struct PointArgumentDistance {
            readonly RefinedPoint point;
            readonly double argumentDistance;
            readonly int zIndex;

            public RefinedPoint Point { get { return point; } }
            public double ArgumentDistance { get { return argumentDistance; } }
            public int ZIndex { get { return zIndex; } }

            public PointArgumentDistance(RefinedPoint point, double argumentDistance, int zIndex) {
                this.point = point;
                this.argumentDistance = argumentDistance;
                this.zIndex = zIndex;
            }
        }

        protected RefinedSeries RefinedSeries { get; private set; }
        protected ISeriesView SeriesView { get { return RefinedSeries.SeriesView; } }

        public RefinedPointFinder(RefinedSeries refinedSeries) {
            RefinedSeries = refinedSeries;
        }

        /// <summary>
        /// Both walks stop at the first point AddEqualArgPoint rejects, so only a contiguous run
        /// around index is collected.
        /// </summary>
        void ProcessSearchBackward(SortedArgumentRefinedPointCollection points, int index, double nearestPointArgument, double argument, List<PointArgumentDistance> result, double markerWidth) {
            for (int i = index - 1; i >= 0; i--) {
                if (!AddEqualArgPoint(points[i], i, nearestPointArgument, argument, result, markerWidth))
                    return;
            }
        }

        void ProcessSearchForward(SortedArgumentRefinedPointCollection points, int index, double nearestPointArgument, double argument, List<PointArgumentDistance> result, double markerWidth) {
            for (int i = index + 1; i < points.Count; i++) {
                if (!AddEqualArgPoint(points[i], i, nearestPointArgument, argument, result, markerWidth))
                    return;
            }
        }

        /// <summary>
        /// When the match is not exact, the result is treated as the point to the right of
        /// argument, with Count meaning past the end. The result moves one to the left when the
        /// left neighbour is at least as close. Example: with points at 1 and 3, argument 2 ties at
        /// distance 1, so the point at 1 is chosen; with argument 2.5, 0.5 beats 1.5 and the point
        /// at 3 stays.
        /// </summary>
        static int FindIndex(SortedArgumentRefinedPointCollection finalPoints, double argument) {
            bool exactMatch;
            int result = finalPoints.GetIndexByArgument(argument, false, out exactMatch);
            if (!exactMatch) {
                if (result != 0) {
                    // Past the end, the last point is the nearest.
                    if (result == finalPoints.Count)
                        result--;
                    else {
                        double prevPointDist = finalPoints[result].Argument - argument;
                        double currPointDist = argument - finalPoints[result - 1].Argument;
                        if (currPointDist <= prevPointDist)
                            result--;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every point that shares the nearest point's argument, in collection order; the
        /// list is empty when the index falls outside the collection.
        /// </summary>
        public static List<RefinedPoint> GetNearestPointsByArgument(SortedArgumentRefinedPointCollection finalPoints, double argument) {
            int index = FindIndex(finalPoints, argument);
            List<RefinedPoint> result = new List<RefinedPoint>();
            if (index > -1 && index < finalPoints.Count) {
                argument = finalPoints[index].Argument;
                for (int i = index; i < finalPoints.Count; i++) {
                    if (finalPoints[i].Argument == argument)
                        result.Add(finalPoints[i]);
                    else {
                        break;
                    }
                }
                for (int i = index - 1; i >= 0; i--) {
                    if (finalPoints[i].Argument == argument)
                        result.Insert(0, finalPoints[i]);
                    else {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Squared Euclidean distance after dividing the Y difference by yRange and the argument
        /// distance by xRange, so both axes weigh alike. Example: Value1 5, value 3 and yRange 10
        /// give 0.2; argument distance 1 and xRange 4 give 0.25; the result is 0.04 + 0.0625 =
        /// 0.1025.
        /// </summary>
        protected double CalcSquaredDistance(PointArgumentDistance argumentDistance, 
            double value, double xRange, double yRange) {

            double delta1 = (argumentDistance.Point.Value1 - value) / yRange;
            double delta2 = argumentDistance.ArgumentDistance / xRange;
            return delta1 * delta1 + delta2 * delta2;
        }
        protected virtual double CalculateDistance(PointArgumentDistance argumentDistance, 
            double value, double xRange, double yRange) {
            return CalcSquaredDistance(argumentDistance, value, xRange, yRange);
        }
        protected virtual bool AddEqualArgPoint(
            RefinedPoint point,
            int indexInCollection, 
            double nearestPointArgument, 
            double argument, 
            List<PointArgumentDistance> result,
            double markerWidth) {
            // Neighbours are measured from the nearest point's argument, not from the searched
            // argument.
            double delta = Math.Abs(point.Argument - nearestPointArgument);
            if(delta < markerWidth) {
                result.Add(new PointArgumentDistance(point, delta, indexInCollection));
                return true;
            } else
                return false;
        }
        protected virtual bool IsValueInPointRange(double value, RefinedPoint point, double xRange, double yRange) {
            // For points with at least two values, returns true when value lies strictly between
            // Value1 and Value2.
            return point.ValuesDimension > 1 && point.Value1 < value && value < point.Value2;
        }
        public List<PointArgumentDistance> FindNearestPointsByArgument(MinMaxValues axisXRange) {
            SortedArgumentRefinedPointCollection finalPoints = RefinedSeries.FinalPointsSortedByArgument;
            // The search argument is the centre of the X range, and the range width is the
            // neighbour tolerance.
            double deltaArg = axisXRange.CalculateCenter();
            int index = FindIndex(finalPoints, deltaArg);
            List<PointArgumentDistance> result = new List<PointArgumentDistance>();
            if (index > -1 && index < finalPoints.Count) {
                RefinedPoint startPoint = finalPoints[index];
                // The nearest point always comes first in the result.
                result.Add(new PointArgumentDistance(startPoint, Math.Abs(startPoint.Argument - deltaArg), index));
                // With an empty or zero-width range the tolerance is double.Epsilon, so the strict
                // test only passes points whose argument equals the nearest one exactly.
                double delta = axisXRange.IsEmpty || axisXRange.Delta == 0 ? double.Epsilon : axisXRange.Delta;
                ProcessSearchBackward(finalPoints, index, startPoint.Argument, deltaArg, result, delta);
                ProcessSearchForward(finalPoints, index, startPoint.Argument, deltaArg, result, delta);
            }
            return result;
        }
        public RefinedPoint FindNearestPoint(MinMaxValues? internalAxisXDiapason, double internalAxisYValue, double xRange, double yRange) {
            // internalAxisXDiapason must have a value, because reading Value on an empty nullable
            // throws.
            List<PointArgumentDistance> points = FindNearestPointsByArgument(internalAxisXDiapason.Value);
            if (points.Count < 1)
                return null;
            if (points.Count == 1)
                return points[0].Point;
            int index = 0;
            double minDistance = double.MaxValue;
            for (int i = 0; i < points.Count; i++) {
                // A point whose value range contains the Y value wins at once, ahead of any
                // distance comparison.
                if (IsValueInPointRange(internalAxisYValue, points[i].Point, xRange, yRange))
                    return points[i].Point;
                double distance = CalculateDistance(points[i], internalAxisYValue, xRange, yRange);
                // A later candidate takes over only when its distance compares smaller, so ties
                // keep the earliest candidate.
                if (ComparingUtils.CompareDoubles(distance, minDistance, 1e-323) == -1) {
                    index = i;
                    minDistance = distance;
                }

                // A distance of zero cannot be beaten, so the scan stops.
                if (minDistance == 0)
                    break;
            }
            return points[index].Point;
        }
    }
    public class XYWRefinedPointFinder : RefinedPointFinder {
        /// <summary>
        /// Hides the base property with the view cast to IXYWSeriesView; the cast yields null when
        /// the view is of another type.
        /// </summary>
        protected IXYWSeriesView SeriesView { get { return base.SeriesView as IXYWSeriesView; } }
        public XYWRefinedPointFinder(RefinedSeries refinedSeries) : base(refinedSeries) {
        }
        /// <summary>
        /// Measures from the searched argument, not from the nearest point's argument. Within the
        /// point's marker size the candidate is stored, and one whose collection index is not below
        /// the current front's goes to the front, so result[0] holds the highest index seen.
        /// Outside the marker, the walk still continues while delta is under markerWidth.
        /// </summary>
        protected override bool AddEqualArgPoint(RefinedPoint point, int indexInCollection, double nearestPointArgument, double argument, List<PointArgumentDistance> result, double markerWidth) {
            double delta = Math.Abs(point.Argument - argument);
            double markerSize = SeriesView.GetMarkerSizeInAxisUnits(point);
            if (delta < markerSize) {
                if (indexInCollection < result[0].ZIndex)
                    result.Add(new PointArgumentDistance(point, delta, indexInCollection));
                else
                    result.Insert(0, new PointArgumentDistance(point, delta, indexInCollection));
                return true;
            }
            return delta < markerWidth;
        }
        protected override bool IsValueInPointRange(double value, RefinedPoint point, double xRange, double yRange) {
            // Always false, so selection relies only on CalculateDistance.
            return false;
        }
        /// <summary>
        /// Scales both distances by the pane's mapping bounds over the given ranges. Returns 0 when
        /// the point lies within half the marker size, scaled by the X factor, of the value, and
        /// int.MaxValue otherwise. FindNearestPoint therefore takes the first candidate that is
        /// hit, or else keeps the first candidate.
        /// </summary>
        protected override double CalculateDistance(PointArgumentDistance argumentDistance, double value, double xRange, double yRange) {
            GRealRect2D rect = SeriesView.Pane.MappingBounds.Value;
            double xTransform = rect.Width / xRange;
            double yTransform = rect.Height / yRange;
            double halfMarkerSize = SeriesView.GetMarkerSizeInAxisUnits(argumentDistance.Point) / 2.0;

            double xDist = argumentDistance.ArgumentDistance * xTransform;
            double yDist = (argumentDistance.Point.Value1 - value) * yTransform;

            if((xDist * xDist + yDist * yDist) <= (halfMarkerSize * xTransform * halfMarkerSize * xTransform))
                return 0;

            return int.MaxValue;
        }
    }
}
