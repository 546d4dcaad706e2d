/*
 * Builds spline strips from points and can split them into coloured Bezier pieces through the
 * IBezierStripSplitter it is given. The visible index range is widened by two points on each side,
 * clamped at zero below. When filling finishes, the splitter's pieces take the strip's place. If
 * there are no pieces, the strip itself is completed with the default splitter. The splitter also
 * decides which points can be processed.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class SplineGeometryStripCreator: LineGeometryStripCreator {
        /// <summary>
        /// Extra points read past each edge of the visible range, so the curve there is shaped by
        /// its neighbours.
        /// </summary>
        private const int FilterPointsAddition = 2;

        public const int GDIErrorLimit = 2704;

        readonly SplineAlgorithmCore splineAlgorithm;
        readonly double lineTension;
        readonly ITransformation transformationX;
        readonly ITransformation transformationY;

        readonly bool hasStripMaxCapacityLimit;
        readonly IBezierStripSplitter stripSplitter;
        protected IBezierStripSplitter StripSplitter { get { return stripSplitter; } }

        protected SplineAlgorithmCore SplineAlgorithm { get { return splineAlgorithm; } }
        protected double LineTension { get { return lineTension; } }
        protected ITransformation TransformationX { get { return transformationX; } }
        protected ITransformation TransformationY { get { return transformationY; } }

        /// <summary>
        /// Gives 2703, one below GDIErrorLimit. Whether a limit applies is reported separately
        /// through HasStripMaxCapacityLimit.
        /// </summary>
        protected internal override int StripMaxCapacity { get { return GDIErrorLimit - 1; } }

        protected internal override bool HasStripMaxCapacityLimit { get { return hasStripMaxCapacityLimit; } }

        public SplineGeometryStripCreator(SplineAlgorithmCore splineAlgorithm, double lineTension, ITransformation transformationX, ITransformation transformationY, IBezierStripSplitter stripSplitter, bool shouldAddEmptyStrip = true, bool hasStripMaxCapacityLimit = false) : base(false, shouldAddEmptyStrip) {
            this.stripSplitter = stripSplitter;
            this.splineAlgorithm = splineAlgorithm;
            this.lineTension = lineTension;
            this.transformationX = transformationX;
            this.transformationY = transformationY;
            this.hasStripMaxCapacityLimit = hasStripMaxCapacityLimit;
            this.stripSplitter = stripSplitter;
        }

        protected internal override int GetMaxVisiblePointIndex(IRefinedSeries refinedSeries, IList<RefinedPoint> points) {
            // Example: a base maximum index of 10 gives 12. No upper clamp is applied here.
            return base.GetMaxVisiblePointIndex(refinedSeries, points) + FilterPointsAddition;
        }
        protected internal override int GetMinVisiblePointIndex(IRefinedSeries refinedSeries) {
            // Example: a base minimum of 1 gives -1, which the check below raises to 0.
            int result = base.GetMinVisiblePointIndex(refinedSeries) - FilterPointsAddition;
            if(result < 0)
                result = 0;
            return result;
        }
        protected internal override IGeometryStrip CreateStrip() {
            return new BezierStrip(splineAlgorithm, lineTension, transformationX, transformationY);
        }
        internal override void CompleteFillingStrip(IList<RefinedPoint> points, List<IGeometryStrip> strips, IGeometryStrip currentStrip) {
            var bezierStrip = (BezierStrip)currentStrip;
            // Clears pieces from the previous call, because the splitter instance is shared by
            // every strip this creator fills.
            stripSplitter.Clear();
            bezierStrip.CompleteFilling(points, stripSplitter);
            // The pieces replace the original strip, which is then not added.
            if(stripSplitter.Strips.Count > 0)
                strips.AddRange(stripSplitter.Strips);
            else {
                currentStrip.CompleteFilling(points, DefaultBezierSplitter.Instance);
                strips.Add(currentStrip);
            }
        }
        internal override bool CanProcessPoint(RefinedPoint point) {
            // Which points are accepted is decided only by the splitter.
            return stripSplitter.CanProcessPoint(point);
        }
    }
}
