/*
 * Renders group shapes in one of two ways: from a cached image, or by building a layout through
 * InnerDrawingObjectsGroupRenderWalker and drawing it with antialiasing. DrawCached needs only the
 * group and target bounds. Draw needs a GroupShapeLayoutInfo that must first be produced by
 * CreateLayout.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Drawing {
    public static class SpreadsheetGroupShapesPainter {
        public static void DrawCached(Graphics graphics, GroupShape groupShape, Rectangle bounds, float dpiScale = 1f) {
            var image = groupShape.GetCachedImage(bounds, dpiScale);
            // If the group has no cached image for these bounds and scale, nothing is drawn.
            if (image == null)
                return;
            // The cached image is placed at the origin of the group's render bounds.
            PointF groupOffset = groupShape.GetRenderBounds().Location;
            SpreadsheetShapesPainter.DrawCachedUnscaled(graphics, image, groupOffset, dpiScale);
        }

        /// <summary>
        /// Convenience overload that uses a scale factor of 1 and the default DPI scale of 1.
        /// </summary>
        public static GroupShapeLayoutInfo CreateLayout(GroupShape groupShape, Rectangle bounds, DXMatrix parentTransform,
            bool feedbackMode, bool renderUnsupportedItems, bool createHitTests) {
            return CreateLayout(groupShape, bounds, parentTransform, 1f, feedbackMode, renderUnsupportedItems, createHitTests);
        }

        public static GroupShapeLayoutInfo CreateLayout(GroupShape groupShape, Rectangle bounds, DXMatrix parentTransform,
            float scaleFactor, bool feedbackMode, bool renderUnsupportedItems, bool createHitTests, float dpiScale = 1f) {
            // Black-and-white print mode is read from the group's own properties rather than
            // passed in by the caller.
            InnerDrawingObjectsGroupRenderWalker walker = new InnerDrawingObjectsGroupRenderWalker(feedbackMode, scaleFactor, 
                groupShape.GroupShapeProperties.BlackAndWhitePrintMode, renderUnsupportedItems, createHitTests, dpiScale);

            return walker.CreateLayout(groupShape, bounds, parentTransform);
        }

        public static void Draw(GroupShapeLayoutInfo groupShapeLayoutInfo, IDXGraphics graphics) {
            DXSmoothingMode oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = DXSmoothingMode.AntiAlias;
            // The caller's smoothing mode is restored in finally, even when drawing the layout
            // throws.
            try {
                groupShapeLayoutInfo.Draw(graphics);
            } finally {
                graphics.SmoothingMode = oldMode;
            }
        }
    }
}
