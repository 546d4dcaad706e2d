/*
 * Rasterises triangles from a tensor-product patch mesh into a software BGRA buffer, which then
 * becomes an SKBitmap. The vertices builder collects triangles and grows a bounding box, and that
 * box sizes the renderer. Each triangle is scan-converted row by row, and each covered pixel gets
 * a colour blended from its patch's four corner colours. Where triangles overlap, a per-pixel
 * depth buffer compares patch-offset UV values to decide which patch wins, instead of letting the
 * last triangle drawn win.
 */
using CYMENEX.DirectX.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia {
    internal class SkiaBitmapRenderer {

        private readonly byte[] bitmapData;
        private readonly PointF[] depthBuffer;
        private readonly IList<PdfColorF> colorTable;
        private readonly float depthFactor;

        public SKRectI BitmapBbox { get; }

        public SkiaBitmapRenderer(PdfRectangle bbox, IList<PdfColorF> colorTable, float depthFactor) {
            // aligning bbox values will solve some edge problem, since the X and Y values are clipped downward and the H and W are clipped up
            this.BitmapBbox = new SKRectI(
                (int)Math.Floor(bbox.Left),
                (int)Math.Floor(bbox.Bottom),
                (int)Math.Ceiling(bbox.Right),
                (int)Math.Ceiling(bbox.Top));

            // Four bytes per pixel; pixels that are never written stay zero, which is fully
            // transparent.
            this.bitmapData = new byte[BitmapBbox.Width * 4 * BitmapBbox.Height];
            this.depthBuffer = new PointF[BitmapBbox.Width * BitmapBbox.Height];
            this.colorTable = colorTable;
            this.depthFactor = depthFactor;

            // (-1, -1) lies below any depth a non-negative patch UV produces, so the first write
            // to each pixel passes the depth test.
            for (int i = 0; i < depthBuffer.Length; i++)
                depthBuffer[i] = new PointF(-1, -1);
        }

        /// <summary>
        /// For non-negative v, returns the first pixel centre at or after v: 2.3 gives 2.5, 2.7
        /// gives 3.5 and 2.0 gives 2.5.
        /// </summary>
        private static float GetNearestPixelCenterDown(float v) {
            int intPart = (int)v;
            return v - intPart <= 0.5 ? intPart + 0.5f : intPart + 1.5f;
        }

        /// <summary>
        /// Linear interpolation of x along the edge from v1 to v2 at height y.
        /// </summary>
        private static float CalcXByY(PdfTensorProductBezierSurfacePoint v1, PdfTensorProductBezierSurfacePoint v2, float y) {
            return v1.X + ((y - v1.Y)) * (v2.X - v1.X) / (v2.Y - v1.Y);
        }

        public void DrawTriangle(PdfTensorProductTriangle triangle) {
            var v1 = triangle.V1; ;
            var v2 = triangle.V2;
            var v3 = triangle.V3;
            // Vertices arrive sorted by Y. The first loop fills between V1 and V2 using edges
            // V1-V2 and V1-V3, and the second continues from the same row up to V3 using edges
            // V1-V3 and V2-V3. A flat top or bottom edge gives its loop no rows, so an equal-Y
            // edge is never interpolated.
            float currentY = GetNearestPixelCenterDown(v1.Y);
            for (; currentY < v2.Y; ++currentY) {
                float xL = CalcXByY(v2, v1, currentY);
                float xR = CalcXByY(v3, v1, currentY);
                DrawLine(xL, xR, currentY, triangle);
            }
            for (; currentY < v3.Y; ++currentY) {
                float xL = CalcXByY(v1, v3, currentY);
                float xR = CalcXByY(v2, v3, currentY);
                DrawLine(xL, xR, currentY, triangle);
            }
        }

        public SKBitmap CreateBitmap() {
            SKBitmap bitmap = new SKBitmap(new SKImageInfo(BitmapBbox.Width, BitmapBbox.Height, SKColorType.Bgra8888, SKAlphaType.Premul));
            // The buffer is copied byte for byte, so its B, G, R, A order must match Bgra8888.
            System.Runtime.InteropServices.Marshal.Copy(bitmapData, 0, bitmap.GetPixels(), bitmapData.Length);
            return bitmap;
        }

        private float ClipToImageBBox(float v) {
            return Math.Max(BitmapBbox.Left, Math.Min(v, BitmapBbox.Right));
        }

        /// <summary>
        /// Fills one row by the pixel-centre rule: a pixel is drawn when its centre, x + 0.5, lies
        /// within the span. For 2.3 to 5.8, the partial pixels 2 and 5 pass and the loop fills 3
        /// and 4. For 2.2 to 2.7, both ends share pixel 2, which is drawn once. End pixels are
        /// sampled at the span end and interior pixels at their integer left edge.
        /// </summary>
        private void DrawLine(float x0, float x1, float y, PdfTensorProductTriangle triangle) {
            // clip to image bounding box
            x0 = ClipToImageBBox(x0);
            x1 = ClipToImageBBox(x1);
            // Clipping both ends to the box collapses a span that lies wholly outside it to zero
            // width; rows outside Top to Bottom are skipped as well.
            if (x0 == x1 || y < BitmapBbox.Top || y >= BitmapBbox.Bottom)
                return;

            float xLeft = Math.Min(x0, x1);
            float xRight = Math.Max(x0, x1);
            int xLeftInt = (int)xLeft;
            int xRightInt = (int)xRight;

            if (xRightInt - xLeftInt > 0) {
                if (xLeft - xLeftInt <= 0.5)
                    DrawPoint(xLeft, y, triangle);
                if (xRight - xRightInt > 0.5)
                    DrawPoint(xRight, y, triangle);
            }
            else if (xLeft - xLeftInt <= 0.5 && xRight - xRightInt > 0.5)
                DrawPoint(xLeft, y, triangle);

            for (int currentPixel = xLeftInt + 1; currentPixel < xRightInt; ++currentPixel)
                DrawPoint(currentPixel, y, triangle);
        }

        private void DrawPoint(float x, float y, PdfTensorProductTriangle triangle) {
            var imagePoint = ToImageSpace(x, y);
            if (!imagePoint.HasValue)
                return;
            var uv = triangle.GetUV(x, y);
            if (DepthTest(imagePoint.Value, uv, triangle.PatchId)) {
                var color = triangle.GetVertexColor(uv, colorTable);
                // Row-major offset at four bytes per pixel, written in B, G, R, A order.
                int offset = (imagePoint.Value.Y * BitmapBbox.Width + imagePoint.Value.X) * 4;
                bitmapData[offset] = color.Blue;
                bitmapData[offset + 1] = color.Green;
                bitmapData[offset + 2] = color.Red;
                bitmapData[offset + 3] = color.Alpha;
            }
        }

        private Point? ToImageSpace(float x, float y) {
            int imageX = (int)x - BitmapBbox.Left;
            int imageY = (int)y - BitmapBbox.Top;
            return new(imageX, imageY);
        }
        
        /// <summary>
        /// Maps UV to a depth pair shifted by the patch number: with depthFactor 0.5, patch 2 and
        /// UV (0.2, 0.4) give (1.1, 1.2). V is compared first and U breaks ties. Only a strictly
        /// greater pair replaces the stored one and lets the pixel be written.
        /// </summary>
        private bool DepthTest(Point imagePoint, PointF uv, int patchId) {
            float delta = patchId * depthFactor;
            uv = new PointF(uv.X * depthFactor + delta, uv.Y * depthFactor + delta);
            int offset = imagePoint.Y * BitmapBbox.Width + imagePoint.X;
            PointF old = depthBuffer[offset];
            if (uv.Y > old.Y || (uv.Y == old.Y && uv.X > old.X)) {
                depthBuffer[offset] = uv;
                return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Collects triangles from the mesh together with the smallest box holding every vertex; before
    /// any triangle is added the box is inverted, with its minimum at float.MaxValue and its
    /// maximum at float.MinValue.
    /// </summary>
    internal class SkiaTensorProductBezierSurfaceVerticesBuilder : IPdfDirectXVerticesListBuilder {

        public IList<PdfTensorProductTriangle> Triangles { get; } = new List<PdfTensorProductTriangle>();

        public PdfRectangle Bbox => new PdfRectangle(minX, minY, maxX, maxY);

        private float minX = float.MaxValue;
        private float minY = float.MaxValue;
        private float maxX = float.MinValue;
        private float maxY = float.MinValue;

        public SkiaTensorProductBezierSurfaceVerticesBuilder() {
        }

        /// <summary>
        /// patchId is kept on the triangle, where it later selects the corner colours and offsets
        /// the depth value.
        /// </summary>
        public void AppendTriangle(PdfTensorProductBezierSurfacePoint p1, PdfTensorProductBezierSurfacePoint p2, PdfTensorProductBezierSurfacePoint p3, int patchId) {
            UpdateBbox(p1);
            UpdateBbox(p2);
            UpdateBbox(p3);
            Triangles.Add(new PdfTensorProductTriangle(p1, p2, p3, patchId));
        }

        private void UpdateBbox(PdfTensorProductBezierSurfacePoint point) {
            float x = point.Point.X;
            float y = point.Point.Y;
            minX = Math.Min(minX, x);
            maxX = Math.Max(maxX, x);
            minY = Math.Min(minY, y);
            maxY = Math.Max(maxY, y);
        }

    }

}
