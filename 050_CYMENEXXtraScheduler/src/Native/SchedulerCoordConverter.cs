/*
 * Converts layout coordinates for left-to-right or right-to-left display. The factory picks the
 * mirroring or the pass-through subclass from one flag. The shared helpers break item layouts,
 * single points and point or rectangle arrays down into the two abstract per-item Transform
 * overloads, and each conversion is made relative to the given owner bounds.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public abstract class SchedulerCoordConverter {
        public static SchedulerCoordConverter CreateCoordConverter(bool isRightToLeft) {
            if (isRightToLeft)
                return new SchedulerCoordConverterToRTL();
            else
                return new SchedulerCoordConverterToLTR();
        }

        public ViewInfoItemLayout Transform(ViewInfoItemLayout itemLayout, Rectangle availableBounds) {
            // Both the item bounds and the available bounds are mapped against the same
            // availableBounds; the clipped flag is carried over unchanged.
            return new ViewInfoItemLayout(Transform(availableBounds, itemLayout.ItemBounds),
                Transform(availableBounds, itemLayout.AvailableBounds), itemLayout.WasClipped);
        }
        public Point Transform(Rectangle ownerBounds, Point point) {
            return Transform(ownerBounds, point.X, point.Y);
        }
        /// <summary>
        /// Rewrites the caller's array in place instead of returning a new one; an empty array is
        /// left untouched.
        /// </summary>
        public void TransformPoints(Rectangle ownerBounds, Point[] points) {
            int count = points.Length;
            for (int i = 0; i < count; i++)
                points[i] = Transform(ownerBounds, points[i]);
        }
        public void TransformRectangles(Rectangle ownerBounds, Rectangle[] rectangles) {
            int count = rectangles.Length;
            for (int i = 0; i < count; i++)
                rectangles[i] = Transform(ownerBounds, rectangles[i]);
        }

        /// <summary>
        /// Subclasses define the per-coordinate mapping that every other member here funnels into.
        /// </summary>
        public abstract Point Transform(Rectangle ownerBounds, int x, int y);
        public abstract Rectangle Transform(Rectangle ownerBounds, Rectangle rectangle);
    }
}
