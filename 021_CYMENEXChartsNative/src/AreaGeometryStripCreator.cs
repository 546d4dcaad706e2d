/*
 * Turns each refined point into a vertical span for an area fill and adds it to a RangeStrip. The
 * top comes from GetActualValue and the bottom from GetPointMinValue, so subclasses change the
 * area's edges by overriding only those two values.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
    public class AreaGeometryStripCreator: LineGeometryStripCreator {

        protected internal override bool ShouldAddEmptyStrip { get { return true; } }

        public AreaGeometryStripCreator() : base(false, true) {
        }

        protected override IGeometryStrip AddStripElementCore(IList<RefinedPoint> points, int index, IGeometryStrip strip) {
            RefinedPoint refinedPoint = points[index];
            var top = new GRealPoint2D(refinedPoint.Argument, GetActualValue(refinedPoint));
            // The bottom edge is not fixed at zero, so a subclass can lift the base of the area by
            // overriding GetPointMinValue.
            var bottom = new GRealPoint2D(refinedPoint.Argument, GetPointMinValue(refinedPoint));
            ((RangeStrip)strip).Add(new StripRange(top, bottom));

            // The same strip is returned, so each point's span piles into one growing strip.
            return strip;
        }

        protected internal override IGeometryStrip CreateStrip() {
            return new RangeStrip();
        }
    }
}
