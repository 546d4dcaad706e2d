/*
 * Left-to-right converter: an identity mapping that returns points and rectangles unchanged and
 * ignores the owner bounds.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public class SchedulerCoordConverterToLTR : SchedulerCoordConverter {
        public override Point Transform(Rectangle ownerBounds, int x, int y) {
            return new Point(x, y);
        }

        public override Rectangle Transform(Rectangle ownerBounds, Rectangle rectangle) {
            return rectangle;
        }
    }
}
