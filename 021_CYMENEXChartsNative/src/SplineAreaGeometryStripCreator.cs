/*
 * Builds smoothed area fills. Points are first collected as spans from zero to their value. When
 * the strip is finished, only the top edge is run through the Bezier splitter. Each coloured piece
 * it returns becomes its own BezierRangeStrip, whose bottom is rebuilt from the piece's top
 * drawing points by FillBottomStripDrawingPoints. If the splitter returns no pieces, the whole
 * strip is completed with the default splitter and added as one.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {

    public class SplineAreaGeometryStripCreator : SplineGeometryStripCreator {

        /// <summary>
        /// When a subclass returns true, the original bottom strip is completed with the default
        /// splitter before the pieces are built, so FillBottomStripDrawingPoints can read its
        /// points.
        /// </summary>
        protected virtual bool NeedCompleteFillingBottomStrip => false;

        public SplineAreaGeometryStripCreator(SplineAlgorithmCore splineAlgorithm, double lineTension, ITransformation transformationX, ITransformation transformationY, IBezierStripSplitter stripSplitter, bool hasStripMaxCapacityLimit = false) : base(splineAlgorithm, lineTension, transformationX, transformationY, stripSplitter, true, hasStripMaxCapacityLimit) {
        }
        /// <summary>
        /// The default drops every top drawing point onto zero and writes the results into the last
        /// argument, which is the new piece's bottom. The dictionary and needSplit are shared
        /// across all pieces of one call and are ignored here.
        /// </summary>
        protected virtual void FillBottomStripDrawingPoints(Dictionary<int, GRealPoint2D> currentPointByIndex, BezierStrip currentBottomStrip, ref bool needSplit, List<GRealPoint2D> drawingPoints, BezierStrip bottomStrip) {
            foreach(var point in drawingPoints)
                bottomStrip.DrawingPoints.Add(new GRealPoint2D(point.X, 0));
        }
        protected internal override IGeometryStrip CreateStrip() {
            return new BezierRangeStrip(SplineAlgorithm, LineTension, TransformationX, TransformationY);
        }
        internal override void CompleteFillingStrip(IList<RefinedPoint> points, List<IGeometryStrip> strips, IGeometryStrip currentStrip) {
            // The splitter is a shared field. Clearing it drops pieces left from an earlier strip,
            // which would otherwise be added again.
            StripSplitter.Clear();
            var bezierRangeStrip = (BezierRangeStrip)currentStrip;
            var topStrip = (BezierStrip)bezierRangeStrip.TopStrip;
            topStrip.CompleteFilling(points, StripSplitter);
            var bottomStrip = (BezierStrip)bezierRangeStrip.BottomStrip;
            var currentPointByIndex = new Dictionary<int, GRealPoint2D>();
            if(StripSplitter.Strips.Count > 0) {
                if(NeedCompleteFillingBottomStrip)
                    bottomStrip.CompleteFilling(points, DefaultBezierSplitter.Instance);
                bool needSplit = false;
                // Each piece keeps its own style on both the range strip and its top edge, so the
                // colour bands line up.
                foreach(BezierStrip strip in StripSplitter.Strips) {
                    var rangeStrip = new BezierRangeStrip(topStrip.SplineAlgorithm, topStrip.LineTension, TransformationX, TransformationY);
                    rangeStrip.Style.Assign(strip.Style);
                    rangeStrip.TopStrip.Style.Assign(strip.Style);
                    var drawingPoints = strip.DrawingPoints;
                    ((BezierStrip)rangeStrip.TopStrip).SetPointsForDrawing(drawingPoints);
                    var currentBottomStrip = (BezierStrip)rangeStrip.BottomStrip;
                    // The bottom starts empty so that FillBottomStripDrawingPoints fully decides
                    // its points.
                    currentBottomStrip.SetPointsForDrawing(new List<GRealPoint2D>());
                    FillBottomStripDrawingPoints(currentPointByIndex, bottomStrip, ref needSplit, drawingPoints, currentBottomStrip);
                    strips.Add(rangeStrip);
                }
            }
            else {
                currentStrip.CompleteFilling(points, DefaultBezierSplitter.Instance);
                strips.Add(currentStrip);
            }
        }

        /// <summary>
        /// Adds raw spans with a zero base. Smoothing happens only later, in CompleteFillingStrip.
        /// </summary>
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips) {
            var xyPoint = points[index];
            var top = new GRealPoint2D(xyPoint.Argument, xyPoint.Value);
            var bottom = new GRealPoint2D(xyPoint.Argument, 0);
            ((RangeStrip)strip).Add(new StripRange(top, bottom));

            return strip;
        }
    }
}
