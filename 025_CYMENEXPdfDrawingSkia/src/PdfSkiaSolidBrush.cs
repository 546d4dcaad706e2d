/*
 * Opaque single-color brush that draws paths and text directly on the Skia canvas. Fills choose
 * anti-aliasing from the path's device-space bounds. Strokes that have zero width or would come
 * out narrower than half a device pixel are drawn as fixed-width hairlines in device space rather
 * than scaled with the path. Text is drawn from the glyph run's blob with a fill or stroke paint.
 */
using System;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class PdfSkiaSolidBrush : PdfSkiaBrush
    {
        /// <summary>
        /// Device-pixel width used for thin non-zero strokes; zero-width strokes use the narrower
        /// value below.
        /// </summary>
        private const float hairlineWidth = 1;
        private const float zeroWidthHairlineWidth = 0.5f;
        private readonly SKColor color;

        public override bool SupportAutoTiling => true;

        public PdfSkiaSolidBrush(SKColor color) : base(1)
        {
            this.color = color;
        }

        /// <summary>
        /// A width of 0 is always a hairline. Otherwise the code measures the device length of a
        /// (lineWidth, 0) vector under the matrix's linear part, with translation dropped. For
        /// example, width 0.2 under a uniform scale of 2 gives 0.4, which is below 0.5, so it is a
        /// hairline; width 1 gives 2 and is stroked normally.
        /// </summary>
        private bool IsHairline(PdfTransformationMatrix fullTransform, float lineWidth)
        {
            if (lineWidth == 0)
                return true;

            var hairlineMatrix = new PdfTransformationMatrix(
                fullTransform.A,
                fullTransform.B,
                fullTransform.C,
                fullTransform.D,
                0,
                0);

            return hairlineMatrix.Transform(lineWidth, 0).Length() < 0.5;
        }

        public override void FillPath(
            SKCanvas canvas,
            PdfSkiaInterpreter interpreter,
            SkiaPathWrapper path)
        {
            using (SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = color
            })
            {
                var fullMatrix = interpreter.FullTransform;
                var pathBounds = path.Path.Bounds;
                var deviceBounds = fullMatrix.TransformBoundingBox(new PdfRectangle(pathBounds.Left, pathBounds.Top, pathBounds.Right, pathBounds.Bottom));
                // Anti-aliasing is turned off only when the path is axis aligned, the matrix is
                // not rotated and the device bounds exceed one pixel in both directions. A
                // rectangle 0.8 pixels tall therefore keeps anti-aliasing.
                paint.IsAntialias = !path.IsAxisAligned || !fullMatrix.IsNotRotated || deviceBounds.Width <= 1 || deviceBounds.Height <= 1;

                // Brings the canvas matrix in line with the interpreter before drawing the path in
                // user space.
                interpreter.UpdateMatrix();
                canvas.DrawPath(path.Path, paint);
            }
        }

        public override void StrokePath(
            SKCanvas canvas,
            PdfSkiaInterpreter interpreter,
            SkiaPathWrapper path, float lineWidth,
            PdfGraphicsState graphicsState)
        {
            // The combined user-to-device transform, used to decide the hairline case and to build
            // the hairline paint.
            PdfTransformationMatrix fullMatrix = PdfTransformationMatrix.Multiply(graphicsState.TransformationMatrix, interpreter.DeviceTransformationMatrix);
            if (IsHairline(fullMatrix, lineWidth))
            {
                var width = lineWidth == 0 ? zeroWidthHairlineWidth : hairlineWidth;
                using (var paint = CreateHairlineStrokePaint(width, graphicsState, fullMatrix))
                using (var skPath = new SKPath())
                {
                    paint.Color = color;
                    // Maps the path into device space with the canvas's current matrix, then
                    // resets the matrix to identity so the stroke width is measured in device
                    // pixels.
                    path.Path.Transform(canvas.TotalMatrix, skPath);
                    interpreter.SetMatrix(PdfTransformationMatrix.Identity);
                    canvas.DrawPath(skPath, paint);
                }
            }
            else
            {
                using (var paint = CreateStrokePaint(lineWidth, graphicsState))
                {
                    paint.Color = color;

                    canvas.DrawPath(path.Path, paint);
                }
            }
        }

        public override void FillText(
            SKCanvas canvas,
            PdfSkiaInterpreter interpreter,
            PdfSkiaGlyphRun glyphRun)
        {
            using (var paint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = color
                })
            {
                // The same paint is prepared by the glyph run and then passed to GetBlob, so the
                // preparation must come first.
                glyphRun.InitializeForTextRendering(paint);
                canvas.DrawText(glyphRun.GetBlob(paint), 0, 0, paint);
            }
        }

        public override void StrokeText(
            SKCanvas canvas,
            PdfSkiaInterpreter interpreter,
            PdfSkiaGlyphRun glyphRun,
            float lineWidth,
            PdfGraphicsState graphicsState)
        {
            using (var paint = CreateStrokePaint(lineWidth, graphicsState))
            {
                glyphRun.InitializeForTextRendering(paint);
                paint.Color = color;
                canvas.DrawText(glyphRun.GetBlob(paint), 0, 0, paint);
            }
        }

        /// <summary>
        /// Two solid brushes are equal when their colors are equal, and the hash follows the color.
        /// </summary>
        public override bool Equals(object obj)
        {
            var return1 = obj as PdfSkiaSolidBrush;

            return return1 != null &&
                   color.Equals(return1.color);
        }

        public override int GetHashCode()
        {
            return this.color.GetHashCode();
        }
    }
}
