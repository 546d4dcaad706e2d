/*
 * Splits a chain of cubic Bezier segments into strips so that segments next to empty points get
 * the empty-point color. SplitStrip reads the newest segment at the end of bezierPoints and looks
 * up the style of the source point at that segment's end argument. It then either extends the last
 * strip in StripContainer or opens a new strip through ProcessNewStrip.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public class BezierEmptyPointSplitter : BezierSplitter {
        readonly IEmptyPointColorizer emptyPointSegmentColorizer;
		public BezierEmptyPointSplitter(IEmptyPointColorizer emptyPointSegmentColorizer) {
			this.emptyPointSegmentColorizer = emptyPointSegmentColorizer;
        }
        /// <summary>
        /// Finds the first point whose argument exactly equals the given X. An empty match yields
        /// the empty-point style, while a non-empty match or no match yields the default style.
        /// </summary>
        GeometryStripStyle GetStripStyle(IList<RefinedPoint> points, double argument) {
            for (int i = 0; i < points.Count; i++) {
                if (points[i].Argument == argument) {
                    if (points[i].IsEmpty)
                        return new GeometryStripStyle(emptyPointSegmentColorizer.Color, GeometryStripStyleKey.EmptyPointStyle);
                    break;
				}
            }
            return new GeometryStripStyle();
		}
        /// <summary>
        /// The last four entries of bezierPoints form one segment: the start at Count-4, two
        /// control points, and the end at Count-1, so at least four points must be present.
        /// </summary>
        public override bool SplitStrip(IList<RefinedPoint> points, List<GRealPoint2D> bezierPoints) {
            int currentSegmentStartPointIndex = bezierPoints.Count - 1;
            GeometryStripStyle style = GetStripStyle(points, bezierPoints[currentSegmentStartPointIndex].X);
            BezierStrip stripCandidate = StripContainer.Strips.LastOrDefault(); 
            // When no strip exists yet, the style at the first Bezier point may open the first
            // strip at the segment start, before the current style is applied.
            if (stripCandidate == null) {
                GeometryStripStyle secondStyle = GetStripStyle(points, bezierPoints[0].X);
                if (!secondStyle.Equals(style) && secondStyle.ShouldAddNextSplitPoint) {
                    stripCandidate = ProcessNewStrip(secondStyle, bezierPoints[currentSegmentStartPointIndex - 3]);
                }
            }
            bool shouldAddNextSplitPoint = stripCandidate != null && !stripCandidate.Style.Equals(style) && stripCandidate.Style.ShouldAddNextSplitPoint;
            if (stripCandidate == null || !stripCandidate.Style.Equals(style)) { 
                // If the previous strip's style differs and asks for the next split point, the
                // whole segment is drawn in that old style and the new strip starts at the segment
                // end. Otherwise the new strip starts at the segment start and receives the
                // segment below.
                if (shouldAddNextSplitPoint) { 
					stripCandidate.DrawingPoints.AddRange(new GRealPoint2D[3] { 
						bezierPoints[currentSegmentStartPointIndex - 2], 
						bezierPoints[currentSegmentStartPointIndex - 1], 
						bezierPoints[currentSegmentStartPointIndex] }); 
					stripCandidate = ProcessNewStrip(style, bezierPoints[currentSegmentStartPointIndex]); 
				} else 
					stripCandidate = ProcessNewStrip(style, bezierPoints[currentSegmentStartPointIndex - 3]); 
			} 
			if (!shouldAddNextSplitPoint && stripCandidate != null) stripCandidate.DrawingPoints.AddRange(new GRealPoint2D[3] { 
                        bezierPoints[currentSegmentStartPointIndex - 2], 
                        bezierPoints[currentSegmentStartPointIndex - 1], 
                        bezierPoints[currentSegmentStartPointIndex] }); 
            return true; 
		} 
        public override bool CanProcessPoint(RefinedPoint point) { 
            return true; 
		} 
    } 
} 
