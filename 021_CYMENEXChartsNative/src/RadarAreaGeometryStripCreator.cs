/*
 * Builds radar area fills. Each point becomes a span from zero up to its value in a RangeStrip.
 * The closed flag given at construction is reported through Closed.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class RadarAreaGeometryStripCreator : GeometryStripCreator {
        private readonly bool closed;

        protected internal override bool Closed {
            get { return closed; }
        }
        protected internal override bool ShouldAddEmptyStrip { get { return true; } }
        public RadarAreaGeometryStripCreator(bool closed): base() {
            this.closed = closed;
        }
        protected internal override IGeometryStrip CreateStrip() {
            return new RangeStrip();
        }
        /// <summary>
        /// Overrides AddStripElement directly, so the strips list is never touched here. Returning
        /// the same strip keeps every point in one fill.
        /// </summary>
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips) {
            var xyPoint = points[index];
            var top = new GRealPoint2D(xyPoint.Argument, xyPoint.Value);
            // The base is fixed at zero, unlike AreaGeometryStripCreator, which asks
            // GetPointMinValue for it.
            var bottom = new GRealPoint2D(xyPoint.Argument, 0);
            ((RangeStrip)strip).Add(new StripRange(top, bottom));

            return strip;
        }
    }
}
