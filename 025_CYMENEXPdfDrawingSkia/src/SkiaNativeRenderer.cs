/*
 * Draws PDF rendering primitives onto the SKCanvas held by a shared rendering context, translating
 * System.Drawing colors, points and GDI+ path data into Skia calls. Each drawing method builds a
 * short-lived SKPaint, and often a shader or color filter, for one canvas call, and the using
 * blocks dispose them afterwards. Raw BGRA pixel buffers reach the canvas through
 * PerformActionWithBitmap, which wraps the caller's bytes as an SKBitmap for the length of a
 * callback. DrawWithPalette nests a second renderer, on a child context over an offscreen bitmap,
 * then draws that bitmap back through channel lookup tables. Rotate and translate calls change the
 * shared canvas until PerformIsolatedOperation restores its saved state.
 */
using CYMENEX.DirectX.Common;
using CYMENEX.DirectX.Direct2D1;
using CYMENEX.Drawing;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class SkiaNativeRenderer : INativeRenderer
    {
        private readonly PdfSkiaRenderingContext context;
        public InterpolationMode InterpolationMode { get; set; }
        public SmoothingMode SmoothingMode { get; set; }

        /// <summary>
        /// Read through the context on every access rather than cached, so each call draws on
        /// whatever canvas the context exposes at that moment.
        /// </summary>
        SKCanvas Canvas => context.Canvas;

        public SkiaNativeRenderer(PdfSkiaRenderingContext context)
        {
            this.context = context;
        }
        public void Clear(Color color)
        {
            Canvas.Clear(color.ToSkColor());
        }

        /// <summary>
        /// Treats (x, y) as the top-left corner of the circle's bounding square, so the center is
        /// offset by the radius; for diameter 10 at (0, 0) a 1-pixel antialiased outline is drawn
        /// around center (5, 5) with radius 5.
        /// </summary>
        public void DrawCircle(Color color, float x, float y, float diameter)
        {
            float radius = diameter / 2;
            using (SKPaint paint = new SKPaint())
            {
                paint.Color = color.ToSkColor();
                paint.StrokeWidth = 1;
                paint.Style = SKPaintStyle.Stroke;
                paint.IsAntialias = true;
                Canvas.DrawCircle(x + radius, y + radius, radius, paint);
            }
        }

        /// <summary>
        /// Mirrors the blend for Skia's radial gradient, where offset 0 is the center: positions
        /// become 1 - p and both arrays are reversed, so offsets stay ascending and each color
        /// stays paired with its position. For positions [0, 0.3, 1] the shader gets [0, 0.7, 1]
        /// with the colors flipped, so the blend's last color sits at the center. Clamp repeats the
        /// end colors beyond the range, and the filled circle covers exactly the gradient radius.
        /// </summary>
        public void DrawGradient(ColorBlend blend, PointF centerPoint, float radius)
        {
            SKColor[] skColors = blend.Colors.Reverse().Select(c => c.ToSkColor()).ToArray();
            float[] skPositions = blend.Positions.Reverse().Select(p => (1.0f - p)).ToArray();

            using (SKShader skshader = SKShader.CreateRadialGradient(centerPoint.ToSkPoint(), radius, skColors, skPositions, SKShaderTileMode.Clamp))
            {
                using (SKPaint paint = new SKPaint())
                {
                    paint.Shader = skshader;
                    paint.Style = SKPaintStyle.Fill;
                    paint.IsAntialias = true;

                    Canvas.DrawCircle(centerPoint.ToSkPoint(), radius, paint);
                }
            }
        }

        /// <summary>
        /// Draws the bitmap unscaled with its top-left at offset, because the destination rectangle
        /// is exactly bitmapWidth by bitmapHeight. The bytes are read as unpremultiplied BGRA with
        /// their own alpha, and each row is taken as width × 4 bytes.
        /// </summary>
        public void DrawImage(byte[] bitmapData, int bitmapWidth, int bitmapHeight, int stride, Point offset)
        {
            void DrawBitmap(SKBitmap bitmap)
            {
                Canvas.DrawBitmap(bitmap, new SKRect(offset.X, offset.Y, bitmapWidth + offset.X, bitmapHeight + offset.Y), null);
            }
            PerformActionWithBitmap(bitmapData, bitmapWidth, bitmapHeight, true, DrawBitmap);
        }

        /// <summary>
        /// Strokes a straight line whose color comes from a brush bitmap rather than a solid color.
        /// The bitmap is made fully opaque, mirrored in both directions past its edges, and placed
        /// in canvas space by brushMatrix, so the colors along the stroke depend on that matrix.
        /// </summary>
        public void DrawNonlinearGradientLine(byte[] brushBitmapData, int brushBitmapWidth, int stride,
            PdfTransformationMatrix brushMatrix, PointF startPoint, PointF endPoint, float gradientBrushPenWidth)
        {
            void DrawLine(SKBitmap bitmap)
            {
                using (SKShader skshader = SKShader.CreateBitmap(bitmap, SKShaderTileMode.Mirror, SKShaderTileMode.Mirror, brushMatrix.ToSkMatrix()))
                {
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.Shader = skshader;
                        paint.Style = SKPaintStyle.Stroke;
                        paint.StrokeWidth = gradientBrushPenWidth;
                        paint.IsAntialias = true;

                        Canvas.DrawLine(startPoint.ToSkPoint(), endPoint.ToSkPoint(), paint);
                    }
                }
            }
            // Height 1 and useAlpha false: the brush data is read as a single row, and its alpha
            // bytes are overwritten with 255 in the caller's array.
            PerformActionWithBitmap(brushBitmapData, brushBitmapWidth, 1, false, DrawLine);
        }

        /// <summary>
        /// Renders action into an offscreen transparent BGRA bitmap through a nested renderer, then
        /// draws that bitmap at the canvas origin with each red, green and blue value used as an
        /// index into palette. A pixel whose red byte is 2 ends up with palette[2].R as its red,
        /// and likewise for green and blue, while alpha passes through the identity table. Channel
        /// values at or past palette.Length map to 0.
        /// </summary>
        public void DrawWithPalette(int bitmapWidth, int bitmapHeight, Color[] palette, Action<INativeRenderer> action)
        {
            using (SKBitmap sKBitmap = new SKBitmap(new SKImageInfo(bitmapWidth, bitmapHeight, SKColorType.Bgra8888, SKAlphaType.Premul)))
            {
                using (SKCanvas newcanvas = new SKCanvas(sKBitmap))
                {
                    // Starts fully transparent, so areas the action leaves untouched add nothing
                    // when the bitmap is drawn onto the canvas.
                    newcanvas.Clear(new SKColor(255, 255, 255, 0));
                    action.Invoke(new SkiaNativeRenderer(context.CreateChildContext(newcanvas)));
                }
                // Skia's table filter takes the alpha table first, then red, green and blue. The
                // identity alpha table leaves each pixel's opacity unchanged.
                byte[] colorTable = new byte[256];
                byte[] rtColors = new byte[256];
                byte[] gtColors = new byte[256];
                byte[] btColors = new byte[256];
                for (int i = 0; i < 256; i++) colorTable[i] = (byte)i;
                // The palette may hold at most 256 entries, or indexing the tables throws; with
                // fewer, the remaining entries stay 0.
                for (int i = 0; i < palette.Length; i++)
                {
                    Color color = palette[i];
                    rtColors[i] = color.R;
                    gtColors[i] = color.G;
                    btColors[i] = color.B;
                }
                using (SKColorFilter colorFilter = SKColorFilter.CreateTable(colorTable, rtColors, gtColors, btColors))
                {
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.ColorFilter = colorFilter;
                        // No filtering, so sampling the bitmap does not mix neighbouring index
                        // values before the lookup.
                        paint.FilterQuality = SKFilterQuality.None;
                        paint.BlendMode = SKBlendMode.SrcOver;

                        Canvas.DrawBitmap(sKBitmap, SKPoint.Empty, paint);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the triangles into parallel vertex and color arrays, three entries per triangle
        /// in Vertex1, Vertex2, Vertex3 order, so two triangles fill indices 0 to 5. Skia
        /// interpolates the per-vertex colors across each triangle, which gives smooth shading.
        /// </summary>
        public void FillTriangles(PdfRenderingTriangle[] triangles)
        {
            SKPoint[] vertices = new SKPoint[triangles.Length * 3];
            SKColor[] colors = new SKColor[triangles.Length * 3];
            for (int i = 0, j = 0; i < triangles.Length; ++i)
            {
                FillVerticesAndColors(vertices, colors, j++, triangles[i].Vertex1);
                FillVerticesAndColors(vertices, colors, j++, triangles[i].Vertex2);
                FillVerticesAndColors(vertices, colors, j++, triangles[i].Vertex3);
            }
            Canvas.DrawVertices(SKVertexMode.Triangles, vertices, colors, new SKPaint());
        }

        /// <summary>
        /// Writes one vertex's position and color at the same index so the two arrays stay aligned.
        /// </summary>
        static void FillVerticesAndColors(SKPoint[] vertices, SKColor[] colors, int index, PdfRenderingVertex vertex)
        {
            vertices[index] = vertex.Point.ToSkPoint();
            colors[index] = vertex.Color.ToSkColor();
        }

        /// <summary>
        /// Rasterizes tensor-product patches in software and draws the result as one bitmap. Four
        /// corner colors are queued per patch in left-bottom, left-top, right-top, right-bottom
        /// order, in the same loop that appends the patch, so patch n's colors sit at indices 4n to
        /// 4n + 3. The triangulator feeds triangles into the vertex builder. A bitmap is built only
        /// when at least one triangle results, and it is placed at its own bounding box's top-left.
        /// </summary>
        public void FillPatches(IList<PdfTensorProductBezierSurfaceInfo> patches, PdfRectangle bbox)
        {
            List<PdfColorF> colors = new List<PdfColorF>();
            var vertexBuilder = new SkiaTensorProductBezierSurfaceVerticesBuilder();
            var surfaceTraingulator = new PdfTensorProductBezierSurfaceTriangulator(vertexBuilder, bbox);
            foreach (var item in patches)
            {
                colors.Add(item.LeftBottom.ToColorF());
                colors.Add(item.LeftTop.ToColorF());
                colors.Add(item.RightTop.ToColorF());
                colors.Add(item.RightBottom.ToColorF());
                surfaceTraingulator.AppendSurface(item.Points);
            }
            // Must run after every surface has been appended, because the vertex builder's
            // Triangles are read only after this call.
            surfaceTraingulator.BuildTriangles();

            if (vertexBuilder.Triangles.Count > 0)
            {
                var bitmapSurfaceRenderer = new SkiaBitmapRenderer(vertexBuilder.Bbox, colors, surfaceTraingulator.DepthFactor);
                foreach (var info in vertexBuilder.Triangles)
                    bitmapSurfaceRenderer.DrawTriangle(info);
                using (var bitmap = bitmapSurfaceRenderer.CreateBitmap())
                {
                    Canvas.DrawBitmap(bitmap, new SKPoint(bitmapSurfaceRenderer.BitmapBbox.Left, (float)bitmapSurfaceRenderer.BitmapBbox.Top));
                }
            }
        }

        /// <summary>
        /// Replays GDI+ path data into an even-odd Skia path. The low three bits of each type byte
        /// select the point kind (0 start, 1 line, 3 Bézier), bit 0x80 closes the current figure,
        /// and other kinds add no point.
        /// </summary>
        public void FillPath(Color color, DXGraphicsPath graphicsPath)
        {
            var pathPoints = graphicsPath.PathPoints;
            var pathTypes = graphicsPath.PathTypes;
            using (var path = new SKPath() 
            { 
                FillType = SKPathFillType.EvenOdd
            })
            {
                for (var i = 0; i < pathPoints.Count; i++)
                {
                    var flag = (byte)pathTypes[i];
                    switch (flag & 7)
                    {
                        case 0:
                            path.MoveTo(pathPoints[i].ToSkPoint());
                            break;
                        case 1:
                            path.LineTo(pathPoints[i].ToSkPoint());
                            break;
                        // A Bézier takes this point and the next two as control, control and end
                        // point, and the index skips past them. With fewer than three points left,
                        // the curve is dropped.
                        case 3:
                            if (i < pathPoints.Count - 2)
                            {
                                path.CubicTo(pathPoints[i].ToSkPoint(), pathPoints[i + 1].ToSkPoint(), pathPoints[i + 2].ToSkPoint());
                                i += 2;
                            }
                            break;
                        default:
                            break;
                    }
                    if ((flag & 128) != 0)
                        path.Close();
                }
                using (SKPaint paint = new SKPaint())
                {
                    paint.Color = color.ToSkColor();
                    paint.Style = SKPaintStyle.Fill;
                    paint.IsAntialias = true;
                    Canvas.DrawPath(path, paint);
                }
            }
        }

        /// <summary>
        /// Filled without antialiasing, unlike the circle, gradient and path fills in this class.
        /// </summary>
        public void FillRectangle(Color color, Rectangle rectangle)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.Color = color.ToSkColor();
                paint.Style = SKPaintStyle.Fill;
                Canvas.DrawRect(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height, paint);
            }
        }

        /// <summary>
        /// Saves the canvas matrix and clip before the action and restores them in finally, so
        /// transforms or clipping set inside the action are undone even when it throws.
        /// </summary>
        public void PerformIsolatedOperation(Action action)
        {
            Canvas.Save();
            try
            {
                action.Invoke();
            }
            finally
            {
                Canvas.Restore();
            }
        }

        /// <summary>
        /// Negates the angle, so a request for 90 degrees turns the canvas by -90 degrees in Skia's
        /// convention.
        /// </summary>
        public void RotateTransform(float degrees)
        {
            Canvas.RotateDegrees(-degrees);
        }

        public void TranslateTransform(float locationX, float locationY)
        {
            Canvas.Translate(locationX, locationY);
        }

        /// <summary>
        /// Wraps caller-owned BGRA bytes as an SKBitmap through a pointer, without copying them
        /// into Skia memory, and runs drawAction on it. The array must hold at least width × height
        /// × 4 bytes, packed with no row padding.
        /// </summary>
        void PerformActionWithBitmap(byte[] bitmapData, int bitmapWidth, int bitmapHeight, bool useAlpha, Action<SKBitmap> drawAction)
        {
            // When alpha is not wanted, byte 3 of each pixel is forced to 255 in place, matching
            // the Opaque alpha type. For a 3×1 row, pixelsEnd is 12 and indices 3, 7 and 11 are
            // set; the caller's array stays changed afterwards.
            if (!useAlpha)
            {
                int pixelsEnd = (bitmapWidth * bitmapHeight) * 4;
                for (int i = 3; i < pixelsEnd; i += 4)
                {
                    bitmapData[i] = 255;
                }
            }
            using (SKBitmap sKBitmap = new SKBitmap(new SKImageInfo(bitmapWidth, bitmapHeight, SKColorType.Bgra8888, useAlpha ? SKAlphaType.Unpremul : SKAlphaType.Opaque)))
            {
                using (ArrayMarshaler arrayMarshaler = new ArrayMarshaler(bitmapData))
                {
                    // The pixel pointer is only pinned inside this block, so drawing happens
                    // before it is released.
                    sKBitmap.SetPixels(arrayMarshaler.Pointer);
                    drawAction.Invoke(sKBitmap);
                }
            }
        }
    }
}
