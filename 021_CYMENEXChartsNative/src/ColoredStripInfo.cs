/*
 * Pairs a split point with the style that applies from it onward. The color overload wraps the
 * color and key, OwnerStyle by default, in a GeometryStripStyle.
 */
namespace CYMENEX.Charts.Native {
    public struct ColoredStripInfo {
        public GRealPoint2D SplitPoint { get; private set; }
        public GeometryStripStyle Style { get; private set; }

        public ColoredStripInfo(GRealPoint2D splitPoint, int? color, GeometryStripStyleKey styleKey = GeometryStripStyleKey.OwnerStyle) : this(splitPoint, new GeometryStripStyle(color, styleKey)) {
        }
        public ColoredStripInfo(GRealPoint2D splitPoint, GeometryStripStyle style) {
            SplitPoint = splitPoint;
            Style = style;
        }
    }
}
