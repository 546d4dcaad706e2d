/*
 * Implements the library's graphics surface on top of a Skia canvas. Each state change goes first
 * to a DXGraphicsStateHandler, which keeps the transform, page unit, scale, clip and rendering
 * settings. Transform and clip changes are then pushed to the canvas through SkiaCanvasState, so
 * the handler must be updated before the canvas. Drawing calls turn pens and brushes into SKPaint
 * objects from the current transform, smoothing and compositing settings, draw with them and
 * dispose them. Pens whose caps Skia cannot draw go through a cap builder, and text goes through a
 * measurer and SkiaCanvasStringPainter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using CYMENEX.Drawing.Extensions;
using CYMENEX.Drawing.Internal;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
    public class SkiaGraphics : IDXGraphics
    {
        /// <summary>
        /// Holds the logical state that the getters report; the canvas only mirrors the transform
        /// and clip held here.
        /// </summary>
        private readonly DXGraphicsStateHandler stateHandler;
        private readonly SKCanvas skCanvas;
        private readonly IDXMeasurer measurer;
        private readonly SkiaCanvasState canvasState;
        /// <summary>
        /// True only when this object created the canvas over a bitmap. Dispose then disposes the
        /// canvas, while a canvas passed in by the caller is left to the caller.
        /// </summary>
        private readonly bool isCanvasInternal;
        private bool isDisposed;

        /// <summary>
        /// Converts a source-rectangle value into pixels at the image's resolution. World, Display
        /// and Pixel values pass through unchanged. Any other unit is converted from that unit's
        /// dpi to the given dpi.
        /// </summary>
        private static float ConvertSpecial(float value, DXGraphicsUnit unit, float dpi)
        {
            switch (unit)
            {
                case DXGraphicsUnit.World:
                case DXGraphicsUnit.Display:
                case DXGraphicsUnit.Pixel:
                    return value;
                default:
                    return DXGraphicsUnitConverter.Convert(value, DXGraphicsDpi.UnitToDpi(unit), dpi);
            }
        }

        public DXGraphicsKind GraphicsKind => DXGraphicsKind.Skia;

        public float DpiX { get; }

        public float DpiY { get; }

        public RectangleF ClipBounds
        {
            get
            {
                return stateHandler.ClipBounds;
            }
        }

        public DXMatrix Transform
        {
            get
            {
                // The getter returns a clone and the setter stores a clone. After storing, the
                // setter pushes the new world-to-device transform to the canvas, which would
                // otherwise keep drawing with the old matrix.
                return stateHandler.Transform.Clone();
            }
            set
            {
                stateHandler.Transform = value.Clone();
                UpdateCanvasTransform();
            }
        }

        public DXGraphicsUnit PageUnit
        {
            get
            {
                return stateHandler.PageUnit;
            }
            set
            {
                // World is rejected as a page unit. Every accepted unit changes the device
                // transform, so the canvas is updated after the handler.
                if (value == DXGraphicsUnit.World)
                    throw new InvalidEnumArgumentException("PageUnit.Word is not a physical unit. Use another PageUnit enumeration value.");

                stateHandler.PageUnit = value;
                UpdateCanvasTransform();
            }
        }

        public float PageScale
        {
            get
            {
                return stateHandler.PageScale;
            }
            set
            {
                // Page scale is part of the world-to-device transform, so the canvas transform is
                // refreshed after each change.
                stateHandler.PageScale = value;
                UpdateCanvasTransform();
            }
        }

        public DXSmoothingMode SmoothingMode
        {
            get
            {
                return stateHandler.SmoothingMode;
            }
            set
            {
                // Only stored in the handler. ConvertPen and ConvertBrush read it when a paint is
                // built, so a change affects later draws only.
                stateHandler.SmoothingMode = value;
            }
        }

        public DXTextRenderingHint TextRenderingHint
        {
            get
            {
                return stateHandler.TextRenderingHint;
            }
            set
            {
                stateHandler.TextRenderingHint = value;
            }
        }

        public DXPixelOffsetMode PixelOffsetMode
        {
            get
            {
                return stateHandler.PixelOffsetMode;
            }
            set
            {
                stateHandler.PixelOffsetMode = value;
            }
        }

        public DXCompositingMode CompositingMode
        {
            get
            {
                return stateHandler.CompositingMode;
            }
            set
            {
                stateHandler.CompositingMode = value;
            }
        }

        public DXCompositingQuality CompositingQuality
        {
            get
            {
                return stateHandler.CompositingQuality;
            }
            set
            {
                stateHandler.CompositingQuality = value;
            }
        }

        public DXInterpolationMode InterpolationMode
        {
            get
            {
                return stateHandler.InterpolationMode;
            }
            set
            {
                // Read by CreateImagePaint, so it sets the filter quality of each image drawn
                // after the change.
                stateHandler.InterpolationMode = value;
            }
        }

        [CLSCompliant(false)]
        public SkiaGraphics(SKCanvas canvas, float dpiX = 96, float dpiY = 96)
        {
            skCanvas = canvas;
            stateHandler = new DXGraphicsStateHandler(dpiX, dpiY);
            canvasState = new SkiaCanvasState(skCanvas);
            measurer = DXDrawingEngine.CreateMeasurer();
            DpiX = dpiX;
            DpiY = dpiY;
        }

        /// <summary>
        /// Creates a canvas over the bitmap and marks it as internal, so Dispose also disposes that
        /// canvas.
        /// </summary>
        internal SkiaGraphics(SKBitmap bitmap, float dpiX = 96, float dpiY = 96) : this(new SKCanvas(bitmap), dpiX, dpiY)
        {
            isCanvasInternal = true;
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!isDisposed)
            {
                stateHandler.Dispose();
                canvasState.Dispose();
                measurer?.Dispose();
                if (isCanvasInternal)
                    skCanvas.Dispose();
                isDisposed = true;
            }
        }

        public void SetClip(RectangleF rect, DXClipCombineMode combineMode = DXClipCombineMode.Replace)
        {
            // The handler records the clip for ClipBounds, GetClip and Restore, and the canvas
            // applies the same rect with the same combine mode.
            stateHandler.SetClip(rect, combineMode);
            canvasState.UpdateClip(rect, combineMode);
        }

        public void SetClip(DXGraphicsPath path, DXClipCombineMode combineMode = DXClipCombineMode.Replace)
        {
            stateHandler.SetClip(path, combineMode);
            canvasState.UpdateClip(path, combineMode);
        }

        public void SetClip(DXRegion region, DXClipCombineMode combineMode = DXClipCombineMode.Replace)
        {
            stateHandler.SetClip(region, combineMode);
            canvasState.UpdateClip(region, combineMode);
        }

        public void ResetClip()
        {
            stateHandler.ResetClip();
            // The canvas gets an infinite region that replaces its clip, so drawing is unbounded
            // again, matching the handler's reset.
            DXRegion region = new DXRegion();
            region.MakeInfinite();
            canvasState.UpdateClip(region, DXClipCombineMode.Replace);
        }

        public DXRegion GetClip()
        {
            return stateHandler.GetClip();
        }

        private void UpdateCanvasTransform()
        {
            // Each transform-changing member calls this after updating the handler, so the canvas
            // uses the handler's combined world-to-device matrix.
            canvasState.UpdateTransform(stateHandler.WorldToDeviveTransform);
        }

        public void MultiplyTransform(DXMatrix matrix, DXMatrixOrder order = DXMatrixOrder.Prepend)
        {
            // Prepend is the default order, so the new matrix acts before the existing transform.
            stateHandler.MultiplyTransform(matrix, order);
            UpdateCanvasTransform();
        }

        public void RotateTransform(float angle, DXMatrixOrder order = DXMatrixOrder.Prepend)
        {
            stateHandler.RotateTransform(angle, order);
            UpdateCanvasTransform();
        }

        public void ScaleTransform(float sx, float sy, DXMatrixOrder order = DXMatrixOrder.Prepend)
        {
            stateHandler.ScaleTransform(sx, sy, order);
            UpdateCanvasTransform();
        }

        public void TranslateTransform(float dx, float dy, DXMatrixOrder order = DXMatrixOrder.Prepend)
        {
            stateHandler.TranslateTransform(dx, dy, order);
            UpdateCanvasTransform();
        }

        public void ResetTransform()
        {
            stateHandler.ResetTransform();
            UpdateCanvasTransform();
        }

        public object Save()
        {
            // Only the handler records state. Restore rebuilds the canvas clip and transform from
            // the handler, so the canvas itself needs no save.
            return stateHandler.Save();
        }

        public void Restore(object state)
        {
            stateHandler.Restore(state);
            // After the handler rolls back, both the device-space clip and the transform are set
            // on the canvas together.
            canvasState.SetClipAndTransform(stateHandler.ClipInDevice, stateHandler.WorldToDeviveTransform);
        }

        public void Clear(Color color)
        {
            skCanvas.Clear(color.ToSkColor());
        }

        private SKPaint CreateImagePaint()
        {
            var paint = new SKPaint();

            // Invalid and Bilinear give Low; High, Bicubic and HighQualityBicubic give High;
            // NearestNeighbor gives None; any other mode gives Medium.
            switch (InterpolationMode)
            {
                case DXInterpolationMode.Invalid:
                case DXInterpolationMode.Bilinear:
                    paint.FilterQuality = SKFilterQuality.Low;
                    break;
                case DXInterpolationMode.High:
                case DXInterpolationMode.Bicubic:
                case DXInterpolationMode.HighQualityBicubic:
                    paint.FilterQuality = SKFilterQuality.High;
                    break;
                case DXInterpolationMode.NearestNeighbor:
                    paint.FilterQuality = SKFilterQuality.None;
                    break;
                default:
                    paint.FilterQuality = SKFilterQuality.Medium;
                    break;
            }

            return paint;
        }

        private SKPaint ConvertPen(DXPen pen) =>
            SkiaConverter.ConvertPen(pen, Transform, SmoothingMode, CompositingMode);

        private SKPaint ConvertBrush(DXBrush brush) =>
            SkiaConverter.ConvertBrush(brush, Transform, SmoothingMode, CompositingMode);

        public void DrawImage(DXImage image, int x, int y)
        {
            // The handler's transform emulation gives the image size in page units, so the image
            // is drawn at that size with its corner at (x, y).
            DrawImage(image, new RectangleF(new PointF(x, y), stateHandler.TransformEmulation.GetImageSizeInPageUnits(image)));
        }

        public void DrawImage(DXImage image, RectangleF rect)
        {
            // The metafile and SVG helpers get the first chance to draw. Only when neither draws
            // is the image converted, which throws for images not backed by a Skia bitmap.
            if (this.TryDrawAsEmfMetafile(image, rect))
                return;

            if (this.TryDrawSvgImage(image, rect))
                return;

            using (SKImage nativeImage = image.ToSkImage())
            using (SKPaint paint = CreateImagePaint())
            {
                skCanvas.DrawImage(nativeImage, rect.ToSkRect(), paint);
            }
        }

        public void DrawImage(DXImage image, RectangleF destRect, RectangleF srcRect)
        {
            DrawImage(image, destRect, srcRect, DXGraphicsUnit.Pixel, null);
        }

        public void DrawImage(DXImage image, RectangleF destRect, RectangleF srcRect, DXGraphicsUnit srcUnit, DXImageAttributes imageAttr)
        {
            // The source rectangle is turned into image pixels, with horizontal values scaled by
            // the horizontal resolution and vertical values by the vertical one.
            srcRect = new RectangleF(
                ConvertSpecial(srcRect.X, srcUnit, image.HorizontalResolution),
                ConvertSpecial(srcRect.Y, srcUnit, image.VerticalResolution),
                ConvertSpecial(srcRect.Width, srcUnit, image.HorizontalResolution),
                ConvertSpecial(srcRect.Height, srcUnit, image.VerticalResolution)
            );

            if (this.TryDrawAsEmfMetafile(image, destRect, srcRect, imageAttr))
                return;

            if (this.TryDrawSvgImage(image, destRect, srcRect, imageAttr))
                return;

            using (SKImage nativeImage = image.ToSkImage())
            using (SKPaint paint = CreateImagePaint())
            {
                // Attributes are set on the paint before the draw, so the color matrix and wrap
                // shader apply to this image.
                ApplyImageAttributes(nativeImage, paint, imageAttr);
                skCanvas.DrawImage(nativeImage, srcRect.ToSkRect(), destRect.ToSkRect(), paint);
            }
        }

        private void ApplyImageAttributes(SKImage image, SKPaint paint, DXImageAttributes imageAttr)
        {
            // Without attributes the paint keeps only the filter quality set by CreateImagePaint.
            if (imageAttr == null)
                return;

            if (imageAttr.ColorMatrix != null)
                paint.ColorFilter = SkiaConverter.CreateMatrixColorFilter(imageAttr.ColorMatrix);

            if (imageAttr.WrapMode.HasValue)
                paint.Shader = SkiaConverter.CreateImageShader(image, imageAttr.WrapMode.Value);
        }

        public void DrawEllipse(DXPen dxPen, RectangleF rect)
        {
            using SKPaint paint = ConvertPen(dxPen);
            skCanvas.DrawOval(rect.ToSkRect(), paint);
        }

        public void DrawBezier(DXPen dxPen, PointF pt1, PointF pt2, PointF pt3, PointF pt4)
        {
            using SKPath path = new SKPath();
            // A single cubic segment is built and sent through DrawPath, so caps that Skia cannot
            // draw still go through the cap builder.
            path.MoveTo(pt1.ToSkPoint());
            path.CubicTo(pt2.ToSkPoint(), pt3.ToSkPoint(), pt4.ToSkPoint());
            DrawPath(dxPen, path);
        }

        public void DrawArc(DXPen dxPen, RectangleF bounds, float startAngle, float sweepAngle)
        {
            using SKPath path = new SKPath();
            // With forceMoveTo set to true, the arc starts a new contour at its own start point
            // rather than joining from the path origin.
            path.ArcTo(bounds.ToSkRect(), startAngle, sweepAngle, true);
            DrawPath(dxPen, path);
        }

        public void DrawPolygon(DXPen dxPen, PointF[] points)
        {
            using (SKPath path = SkiaConverter.CreateSKPath(points, true))
                DrawPath(dxPen, path);
        }

        public void DrawLine(DXPen dxPen, PointF pt1, PointF pt2)
        {
            // When Skia cannot draw this pen's caps, the line becomes a two-point polyline, so it
            // goes through the path route that builds the caps.
            if (!SkiaConverter.IsLineCapsSupported(dxPen))
            {
                DrawLines(dxPen, new PointF[] { pt1, pt2 });
                return;
            }

            using SKPaint skPaint = ConvertPen(dxPen);
            skCanvas.DrawLine(pt1.X, pt1.Y, pt2.X, pt2.Y, skPaint);
        }

        public void DrawLine(DXPen dxPen, float x1, float y1, float x2, float y2)
        {
            DrawLine(dxPen, new PointF(x1, y1), new PointF(x2, y2));
        }

        public void DrawLines(DXPen dxPen, PointF[] points)
        {
            using (SKPath path = SkiaConverter.CreateSKPath(points, false))
                DrawPath(dxPen, path);
        }

        public void DrawLines(DXPen dxPen, Point[] points)
        {
            using (SKPath path = SkiaConverter.CreateSKPath(points, false))
                DrawPath(dxPen, path);
        }

        private void DrawPath(DXPen pen, SKPath path)
        {
            using (SKPaint paint = ConvertPen(pen))
            {
                // Chooses between a plain stroke and the cap builder, based on whether Skia
                // supports the pen's caps.
                if (SkiaConverter.IsLineCapsSupported(pen))
                    skCanvas.DrawPath(path, paint);
                else
                    DrawCappedPath(pen, paint, path);
            }
        }

        private void DrawCappedPath(DXPen pen, SKPaint paint, SKPath path)
        {
            // The builder returns an optional replacement for the main path plus stroke and fill
            // parts for each cap. Any part may be null, and DrawPathData then skips it.
            DXLineCapsBuilderResult result = DXLineCapsBuilder.BuildCaps(SkiaConverter.CreatePathData(path), pen);

            // Drawing altered path
            if (result.AlteredPath != null)
                DrawPathData(result.AlteredPath, paint);
            else
                skCanvas.DrawPath(path, paint);

            // Drawing cap's stroke
            DrawPathData(result.StartCapStroke, result.StartCapStrokePen);
            // The cap strokes use the pens returned by the builder, each converted to its own
            // paint.
            DrawPathData(result.EndCapStroke, result.EndCapStrokePen);

            // The pen's paint is switched to fill only after the main path is drawn, because the
            // stroke must use it first. The cap fills then reuse its color and shader.
            paint.Style = SKPaintStyle.Fill;

            // Drawing cap's fill
            DrawPathData(result.StartCapFill, paint);
            DrawPathData(result.EndCapFill, paint);
        }

        private void DrawPathData(DXGraphicsPathData path, DXPen pen)
        {
            // A missing cap part is skipped.
            if (path == null)
                return;

            using (SKPath skPath = path.ToSkPath())
            using (SKPaint paint = ConvertPen(pen))
                skCanvas.DrawPath(skPath, paint);
        }

        private void DrawPathData(DXGraphicsPathData path, SKPaint paint)
        {
            if (path == null)
                return;

            using (SKPath skPath = path.ToSkPath())
                skCanvas.DrawPath(skPath, paint);
        }

        public void DrawPath(DXPen dxPen, DXGraphicsPath dxPath)
        {
            // A path that is not backed by Skia throws inside UnwrapSkPath.
            DrawPath(dxPen, dxPath.UnwrapSkPath());
        }

        public void DrawRectangle(DXPen dxPen, RectangleF bounds)
        {
            using SKPaint paint = ConvertPen(dxPen);
            skCanvas.DrawRect(bounds.ToSkRect(), paint);
        }

        public void FillEllipse(DXBrush dxBrush, RectangleF rect)
        {
            using SKPaint paint = ConvertBrush(dxBrush);
            skCanvas.DrawOval(rect.ToSkRect(), paint);
        }

        private void FillPath(DXBrush brush, SKPath path)
        {
            using SKPaint paint = ConvertBrush(brush);
            skCanvas.DrawPath(path, paint);
        }

        public void FillPath(DXBrush dxBrush, DXGraphicsPath dxPath)
        {
            FillPath(dxBrush, dxPath.UnwrapSkPath());
        }

        public void FillPolygon(DXBrush dxBrush, PointF[] points)
        {
            using (SKPath path = SkiaConverter.CreateSKPath(points, true))
                FillPath(dxBrush, path);
        }

        public void FillRectangle(DXBrush dxBrush, RectangleF bounds)
        {
            using SKPaint paint = ConvertBrush(dxBrush);
            skCanvas.DrawRect(bounds.ToSkRect(), paint);
        }

        public void FillRectangle(DXBrush dxBrush, float x, float y, float width, float height)
        {
            using SKPaint paint = ConvertBrush(dxBrush);
            // Width and height become right and bottom edges; for example (10, 20, 30, 40) draws
            // SKRect(10, 20, 40, 60).
            skCanvas.DrawRect(new SKRect(x, y, x + width, y + height), paint);
        }

        public void FillRectangles(DXBrush dxBrush, IList<RectangleF> rects)
        {
            // Each rectangle is filled by a separate call, and each call builds and disposes its
            // own paint.
            for (int i = 0; i < rects.Count; i++)
                FillRectangle(dxBrush, rects[i]);
        }

        public void FillRegion(DXBrush dxBrush, DXRegion region)
        {
            using SKPaint paint = ConvertBrush(dxBrush);
            using SKRegion skRegion = SkiaRegion.Unwrap(region).CreateRegion();
            skCanvas.DrawRegion(skRegion, paint);
        }

        public void DrawPie(DXPen dxPen, Rectangle bounds, float startAngle, float sweepAngle)
        {
            DrawPie(dxPen, (RectangleF)bounds, startAngle, sweepAngle);
        }

        public void DrawPie(DXPen dxPen, RectangleF bounds, float startAngle, float sweepAngle)
        {
            using SKPaint paint = ConvertPen(dxPen);
            // With useCenter set to true, Skia closes the arc through the center of the bounds,
            // giving a pie outline here and a filled wedge in FillPie.
            skCanvas.DrawArc(bounds.ToSkRect(), startAngle, sweepAngle, true, paint);
        }

        public void FillPie(DXBrush dxBrush, Rectangle bounds, float startAngle, float sweepAngle)
        {
            FillPie(dxBrush, (RectangleF)bounds, startAngle, sweepAngle);
        }

        public void FillPie(DXBrush dxBrush, RectangleF bounds, float startAngle, float sweepAngle)
        {
            using SKPaint paint = ConvertBrush(dxBrush);
            skCanvas.DrawArc(bounds.ToSkRect(), startAngle, sweepAngle, true, paint);
        }

        public void DrawBeziers(DXPen dxPen, PointF[] points)
        {
            // A valid count is 4 + 3k: one start point plus three points per curve. For example, 7
            // points make two curves, while 6 points throw.
            if (points.Length < 4 || (points.Length - 4) % 3 != 0)
                throw new ArgumentException(null, nameof(points));

            using (ConvertPen(dxPen))
            using (SKPath path = new SKPath())
            {
                path.MoveTo(points[0].ToSkPoint());
                // The loop visits i = 1, 4, 7 and so on. Each curve uses points i to i + 2 and
                // starts where the previous curve ended.
                for (int i = 1; i < points.Length; i += 3)
                    path.CubicTo(points[i].ToSkPoint(), points[i + 1].ToSkPoint(), points[i + 2].ToSkPoint());
                DrawPath(dxPen, path);
            }
        }

        public SizeF MeasureString(string text, DXFont font, float layoutWidth, DXStringFormat dxStringFormat)
        {
            // A height of 999999 is passed with the given width, so for text of any smaller height
            // only the width limits the layout.
            return MeasureString(text, font, new SizeF(layoutWidth, 999999f), dxStringFormat);
        }

        public SizeF MeasureString(string text, DXFont font, SizeF size, DXStringFormat dxStringFormat)
        {
            // In Display units the text is measured in pixels and the result is returned unscaled.
            // In other units it is measured in the page unit and divided by PageScale, so 200 by
            // 50 at a scale of 2 becomes 100 by 50.
            bool isWordPageUnit = stateHandler.PageUnit == DXGraphicsUnit.Display;

            SizeF result = measurer.MeasureString(
                text,
                font,
                size,
                dxStringFormat,
                isWordPageUnit ? DXGraphicsUnit.Pixel : stateHandler.PageUnit);

            float scale = PageScale;

            return (scale == 1 || isWordPageUnit) ?
                result :
                new SizeF(result.Width / scale, result.Height / scale);
        }

        public void DrawString(string str, DXFont font, DXBrush brush, PointF point, DXStringFormat stringFormat)
        {
            // The painter receives the state handler, so text uses the current transform, clip and
            // rendering settings. The final flag on the rectangle overloads chooses justified
            // layout.
            SkiaCanvasStringPainter.DrawString(skCanvas, stateHandler, str, font, brush, point, stringFormat);
        }

        public void DrawString(string str, DXFont font, DXBrush brush, RectangleF bounds, DXStringFormat stringFormat)
        {
            SkiaCanvasStringPainter.DrawString(skCanvas, stateHandler, str, font, brush, bounds, stringFormat, false);
        }

        public void DrawJustifiedString(string str, DXFont font, DXBrush brush, RectangleF bounds, DXStringFormat stringFormat)
        {
            SkiaCanvasStringPainter.DrawString(skCanvas, stateHandler, str, font, brush, bounds, stringFormat, true);
        }

        public void Present()
        {
            // Flushes the draw commands still pending on the canvas.
            skCanvas.Flush();
        }
    }
}
