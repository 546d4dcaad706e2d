/*
 * Cuts a Bezier curve into strips wherever its Y crosses one of the colorizer's range stops, so
 * each piece takes the color of its range. SplitStrip compares the range index of the previous
 * value with that of the current point and walks the stops between them, upward or downward. At
 * each step it finds the curve parameter t where Y equals the stop and adds a split there.
 * currentT, passed by reference throughout, records how far along the curve splitting has reached,
 * and a value that rounds to 1 ends the walk.
 */
using CYMENEX.Charts.Native;
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class BezierRangeSplitter : BezierColorizerSplitter {

        private readonly IRangeSegmentColorizer rangeSegmentColorizer;
        public BezierRangeSplitter(IRangeSegmentColorizer rangeSegmentColorizer) {
            this.rangeSegmentColorizer = rangeSegmentColorizer;
        }
    
        /// <summary>
        /// A step is the last one when it reaches the target range or, when rising, passes the top
        /// stop; the rest of the curve then takes the color of the point's own Y. Otherwise the
        /// boundary is rangeStops[colorIndex] when falling and rangeStops[colorIndex + 1] when
        /// rising.
        /// </summary>
        bool SplitStripByRangeStopCore(bool isExtremumValue, BezierPointInfo pointInfo, bool needSplit, ref double currentT, int newIndex, int colorIndex, bool isDescending) {
            var rangeStops = rangeSegmentColorizer.RangeStops;
            bool isLastSegment = colorIndex == newIndex || (!isDescending && (colorIndex + 1) >= rangeStops.Count);
            if (isLastSegment) 
                currentT = SplitLastSegmentStrip(isExtremumValue && needSplit, pointInfo, currentT, new GeometryStripStyle(rangeSegmentColorizer.GetColor(pointInfo.Point.Y)));
            else {
                double segmentY = isDescending ? rangeStops[colorIndex] : rangeStops[colorIndex + 1];
				currentT = SplitSegmentStrip(currentT, Calculator.CalcParameterTForY(segmentY), segmentY, rangeStops[colorIndex]);
            }
			return isLastSegment;
		}
        /// <summary>
        /// If no t places the curve at y, nothing is added and currentT is returned unchanged.
        /// Otherwise the root nearest currentT becomes the split.
        /// </summary>
        double SplitSegmentStrip(double currentT, List<double> roots, double y, double colorValue) {
			if (roots.Count > 0) { 
                var rootT = GetClosestParameterT(roots, currentT); 
                double x = Calculator.CalcCoordinateX(rootT); 
                currentT = AdjustParameterT(currentT, rootT); 
				GeometryStripStyle prevStyle = GetStripStyle(null, 0, colorValue, double.NaN);
				AddSplitPoints(new GRealPoint2D(x, y), rootT, prevStyle);
            } 
            return currentT; 
		}

		bool SplitStripByRangeStop(bool isExtremumValue, BezierPointInfo value, ref bool needSplit, ref double currentT, int newIndex, int colorIndex, bool isDescending) {
			// The short-circuit skips any split once the curve end is reached and stops the loop,
			// and needSplit is set afterward in either case.
			bool res = Math.Round(currentT, 5) == 1 || SplitStripByRangeStopCore(isExtremumValue, value, needSplit, ref currentT, newIndex, colorIndex, isDescending);
			needSplit = true;
			return res;
        }

        /// <summary>
        /// Only a start index outside the stops is changed: below 0 when rising, or at or past the
        /// count when falling. That index is clamped (for example, -1 becomes 0), and the curve is
        /// first split at that stop.
        /// </summary>
        int ProcessOutOfRangeSegment(ref double currentT, IList<double> rangeStops, int index, bool isDescending) {
			if (!(isDescending && index >= rangeStops.Count) && !(!isDescending && index < 0)) return index;
            index = Math.Min(rangeStops.Count - 1, Math.Max(0, index));
            currentT = SplitSegmentStrip(currentT, Calculator.CalcParameterTForY(rangeStops[index]), rangeStops[index], double.NaN);
            return index;
        }
        protected override int? GetStripColor(IList<RefinedPoint> points, double argument, double pointValue, double previousPointValue) {
			return rangeSegmentColorizer.GetColor(pointValue);
		}
        protected override void SplitStrip(BezierPointInfo pointInfo, double prevPointValue, bool isExtremumValue, GeometryStripStyle style, ref bool needSplit, ref double currentT) {
            if (Math.Round(currentT, 5) == 1)
                return;

            int firstIndex = rangeSegmentColorizer.GetRangeIndex(prevPointValue);
            int secondIndex = rangeSegmentColorizer.GetRangeIndex(pointInfo.Point.Y);

            var rangeStops = rangeSegmentColorizer.RangeStops;
            if (firstIndex < secondIndex) {
                int i = ProcessOutOfRangeSegment(ref currentT, rangeStops, firstIndex, false);
                for (; i <= secondIndex; i++) {
					if (SplitStripByRangeStop(isExtremumValue, pointInfo, ref needSplit, ref currentT, secondIndex, i, false)) {
						break;
					}
                }
            }
            else if (firstIndex > secondIndex || (firstIndex == secondIndex && rangeStops.Contains(prevPointValue))) {
                // A previous value lying exactly on a stop starts the descending walk one range
                // lower.
                int correctedFirstIndex = firstIndex > secondIndex && rangeStops.Contains(prevPointValue) ? firstIndex - 1 : firstIndex;
				int i = ProcessOutOfRangeSegment(ref currentT, rangeStops, correctedFirstIndex, true);
                for (; i >= secondIndex; i--) {
					if (SplitStripByRangeStop(isExtremumValue, pointInfo, ref needSplit, ref currentT, secondIndex, i, true)) {
						break;
					}
				}
            }
            else if (needSplit)
                AddSplitPoints(pointInfo.Point, pointInfo.PointParameterT, new GeometryStripStyle(rangeSegmentColorizer.GetColor(prevPointValue)));
        }
    }
}
