using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Builds range-area strips with no colour splitting. Each range point adds one span from
    /// Value1 to Value2 to a single RangeStrip, and the fill is never closed.
    /// </summary>
    public class RangeAreaGeometryStripCreator : GeometryStripCreator {
        protected internal override bool Closed { get { return false; } }
        protected internal override bool ShouldAddEmptyStrip { get { return true; } }

        protected internal override IGeometryStrip CreateStrip() {
            return new RangeStrip();
        }
        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips) {
            // Throws InvalidCastException if the point is not an IRangePoint.
            var rangePoint = (IRangePoint)points[index];
            var top = new GRealPoint2D(rangePoint.Argument, rangePoint.Value2);
            var bottom = new GRealPoint2D(rangePoint.Argument, rangePoint.Value1);
            ((RangeStrip)strip).Add(new StripRange(top, bottom));
            return strip;
        }
    }
}
