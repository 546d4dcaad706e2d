/*
 * Right-to-left converter that mirrors x positions across the owner bounds and keeps y, width and
 * height.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public class SchedulerCoordConverterToRTL : SchedulerCoordConverter {
        /// <summary>
        /// Left + Right, so x becomes Left + Right − x; owner 10..110 maps x 30 to 90.
        /// </summary>
        static int CalculateSize(Rectangle ownerBounds) {
            return ownerBounds.Right + ownerBounds.Left;
        }
        public override Point Transform(Rectangle ownerBounds, int x, int y) {
            return new Point(CalculateSize(ownerBounds) - x, y);
        }

        public override Rectangle Transform(Rectangle ownerBounds, Rectangle rectangle) {
            // Mirrors by the right edge to keep the width: X 20, width 30 in owner 0..100 gives X
            // 50.
            rectangle.X = CalculateSize(ownerBounds) - rectangle.Right;
            return rectangle;
        }
    }
}
