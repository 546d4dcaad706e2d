/*
 * Holds the caption rectangle and the open border polyline computed by CalculateGroupBoxViewInfo
 * for drawing a group box.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Drawing {
    public class GroupBoxFormControlViewInfo {
        public GroupBoxFormControlViewInfo(RectangleF textRect, PointF[] borderPoints) {
            TextRect = textRect;
            BorderPoints = borderPoints;
        }

        public RectangleF TextRect { get; }
        public PointF[] BorderPoints { get; }
    }
}
