/*
 * Lays out a group shape or drawing canvas and paints it onto a GDI+ Graphics. Both CreateLayout
 * overloads hand the work to a new InnerDrawingObjectsGroupRenderWalker, passing on the feedback
 * flag and parent transform. The convenience Draw builds a layout with no parent transform, draws
 * it, then disposes it.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Office;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Services;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.IxriVik.Painters {
    using CYMENEX.IxriVik.Internal;
	#region RichEditGroupShapesPainter
	public static class RichEditGroupShapesPainter {
		public static void Draw(ModelGroupBase groupShape, Graphics graphics, Rectangle bounds) {
			// Drawing is skipped only when both sides are zero, so a rectangle of zero width but
			// nonzero height is still laid out.
			if (bounds.Width == 0 && bounds.Height == 0)
				return;
			using (var layout = CreateLayout(groupShape, bounds, null, false)) {
				Draw(graphics, layout);
			}
		}
		public static GroupShapeLayoutInfo CreateLayout(ModelGroupBase groupShape, Rectangle bounds, DXMatrix parentTransform, bool feedbackMode) {
			var walker = new InnerDrawingObjectsGroupRenderWalker(feedbackMode);
			return walker.CreateLayout(groupShape, bounds, parentTransform);
		}
		public static GroupShapeLayoutInfo CreateLayout(ModelCanvas modelCanvas, Rectangle bounds, DXMatrix parentTransform, bool feedbackMode) {
			var walker = new InnerDrawingObjectsGroupRenderWalker(feedbackMode);
			return walker.CreateLayout(modelCanvas, bounds, parentTransform);
		}

		public static void Draw(Graphics graphics, GroupShapeLayoutInfo groupShapeLayoutInfo) {
			// The caller's smoothing mode is restored in finally, so it survives even if the
			// layout throws while drawing.
			var currentMode = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			try {
				groupShapeLayoutInfo.Draw(new GdiPlusGraphics(graphics));
			}
			finally {
				graphics.SmoothingMode = currentMode;
			}
		}
	}
	#endregion

}
