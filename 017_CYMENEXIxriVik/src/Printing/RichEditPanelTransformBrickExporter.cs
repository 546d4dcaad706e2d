/*
 * Draws rich-edit panel bricks to an IGraphics target. RichEditPanelBrickExporter draws no
 * background and, on GDI targets, clips the content to the brick's clip rectangle converted into
 * the device's DPI, then restores the previous clip afterward. RichEditPanelTransformBrickExporter
 * wraps that drawing with the brick's transform matrix, anti-aliasing and GDI+ string drawing, and
 * puts each setting back when it is done.
 */
using System;
using System.Drawing;

using CYMENEX.Drawing;
using CYMENEX.Office.Printing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;

namespace CYMENEX.IxriVik.Printing {

    class RichEditPanelBrickExporter : PanelBrickExporter {
        protected override void DrawBackground(IGraphics gr, RectangleF rect) {
            //do nothing.
        }
        protected override void DrawObjectCoreWithClipping(IGraphics gr, RectangleF rect) {
            GdiGraphics gdi = gr as GdiGraphics;
            // Non-GDI targets fall back to the base clipping logic.
            if (gdi == null) {
                base.DrawObjectCoreWithClipping(gr, rect);
                return;
            }
            RichEditCellPanelTransformBrick cellBrick = Brick as RichEditCellPanelTransformBrick;
            // Vertical text cells swap width and height, so a 30x80 rectangle is clipped as 80x30.
            if (cellBrick != null && cellBrick.TextDirection != CYMENEX.Office.TextDirection.LefToRightTopToBottom) 
                rect = new RectangleF(rect.X, rect.Y, rect.Height, rect.Width);

            RectangleF clipRect = GetClipRect(rect, gr);
            if (clipRect.IsEmpty)
                return;

            clipRect = RectangleF.Intersect(gr.ClipBounds, clipRect);
            float targetDpi = gdi.Graphics.DpiX;
            float sourceDpi = gdi.Dpi;
            // The clip is converted from the Dpi of the GdiGraphics wrapper to Graphics.DpiX.
            RectangleF clipRectInGraphicsDpi = GraphicsUnitConverter.Convert(clipRect, sourceDpi, targetDpi);

            // The current clip is saved so the finally block can restore and dispose it even if
            // drawing throws.
            Region defaultClip = gdi.Clip;
            try {
                using(Region region = gdi.Clip) {
                    region.Intersect(clipRectInGraphicsDpi);
                    gdi.Graphics.Clip = region;
                }
                DrawObjectCore(gr, rect);
            } finally {
                gdi.Graphics.Clip = defaultClip;
                defaultClip.Dispose();
            }
        }
    }

    class RichEditPanelTransformBrickExporter : RichEditPanelBrickExporter {
        public override void Draw(IGraphics gr, RectangleF rect) {
            RichEditPanelTransformBrick brick = (RichEditPanelTransformBrick)Brick;
            PointF center = RectangleUtils.CenterPoint(rect);

            // The GdiGraphicsModifier service is optional. When it is present, its GDI+
            // string-drawing flag is forced on for the transformed content, and the old value is
            // put back after drawing.
            GdiGraphicsModifier modifier = gr.PrintingSystem.GetService(typeof(XtraPrinting.Native.GraphicsModifier)) as GdiGraphicsModifier;
            bool useGdiPlusDrawString = false;
            if (modifier != null) {
                useGdiPlusDrawString = modifier.UseGdiPlusDrawString;
                modifier.UseGdiPlusDrawString = true;
            }

            DXSmoothingMode oldSmoothingMode = gr.SmoothingMode;
            DXMatrix oldMatrix = gr.Transform;
            try {
                gr.SmoothingMode = DXSmoothingMode.AntiAlias;
                DXMatrix matrix = brick.GetTransform(rect);
                if (matrix != null) {
                    // Prepending applies the brick's transform to drawing coordinates before the
                    // existing page transform.
                    gr.MultiplyTransform(matrix, DXMatrixOrder.Prepend);
                }
                base.Draw(gr, rect);
            } finally {
                // Resetting to identity and then appending the saved matrix leaves exactly the
                // saved matrix in place.
                gr.ResetTransform();
                gr.MultiplyTransform(oldMatrix, DXMatrixOrder.Append);
                gr.SmoothingMode = oldSmoothingMode;
            }

            if (modifier != null) 
                modifier.UseGdiPlusDrawString = useGdiPlusDrawString;
        }
    }
}
