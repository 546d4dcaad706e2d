/*
 * Builds radar range-area fills. Each point is read as a range point, and the band between its two
 * values goes into a RangeStrip. The closed flag given at construction is reported through Closed.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class RadarRangeAreaGeometryStripCreator: GeometryStripCreator {
        private readonly bool closed;

        protected internal override bool Closed {
            get { return closed; }
        }
        protected internal override bool ShouldAddEmptyStrip { get { return true; } }
        public RadarRangeAreaGeometryStripCreator(bool closed): base() {
            this.closed = closed;
        }
        protected internal override IGeometryStrip CreateStrip() {
            return new RangeStrip();
        }
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips) {
            // A point that does not implement IRangePoint makes this cast throw
            // InvalidCastException.
            var xyPoint = (IRangePoint)points[index];
            // Value2 is the top and Value1 the bottom. No order is enforced, so Value1 greater
            // than Value2 just swaps the edges.
            var top = new GRealPoint2D(xyPoint.Argument, xyPoint.Value2);
            var bottom = new GRealPoint2D(xyPoint.Argument, xyPoint.Value1);
            ((RangeStrip)strip).Add(new StripRange(top, bottom));

            return strip;
        }
    }
}
