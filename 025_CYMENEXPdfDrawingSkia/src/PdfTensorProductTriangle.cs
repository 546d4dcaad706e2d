/*
 * One triangle of a subdivided patch. Its vertices are ordered by ascending Y for scanline
 * filling, it interpolates the vertices' U and V at any point, and it turns that UV into a colour
 * from its patch's four corners.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.Pdf.Drawing.Skia {
    struct PdfTensorProductTriangle {

        public int PatchId { get; }
        public PdfTensorProductBezierSurfacePoint V1 { get; }
        public PdfTensorProductBezierSurfacePoint V2 { get; }
        public PdfTensorProductBezierSurfacePoint V3 { get; }

        public PdfTensorProductTriangle(PdfTensorProductBezierSurfacePoint p1, PdfTensorProductBezierSurfacePoint p2, PdfTensorProductBezierSurfacePoint p3, int patchId) {
            PdfTensorProductBezierSurfacePoint[] points = new[] { p1, p2, p3 };
            // sort vertices by their Y coordinate
            Array.Sort(points, (x, y) => x.Y.CompareTo(y.Y));

            // V1.Y <= V2.Y <= V3.Y holds from here on, and the two loops in DrawTriangle rely on
            // it.
            this.V1 = points[0];
            this.V2 = points[1];
            this.V3 = points[2];
            this.PatchId = patchId;
        }

        public PointF GetUV(float x, float y) {
            // get the barycentric coordinates of the (x, y) point
            float det = (V2.Y - V3.Y) * (V1.X - V3.X) + (V3.X - V2.X) * (V1.Y - V3.Y);
            // u weights V1, v weights V2 and the remainder w goes to V3; at V1 itself u is 1 and v
            // is 0.
            float u = ((V2.Y - V3.Y) * (x - V3.X) + (V3.X - V2.X) * (y - V3.Y)) / det;
            float v = ((V3.Y - V1.Y) * (x - V3.X) + (V1.X - V3.X) * (y - V3.Y)) / det;
            float w = 1 - u - v;

            // lerp between the points UV
            return new PointF(V1.U * u + V2.U * v + V3.U * w, V1.V * u + V2.V * v + V3.V * w);
        }

        public SKColor GetVertexColor(PointF uv, IList<PdfColorF> colorTable) {
            int colorArrayOffset = PatchId * 4;

            PdfColorF c00 = colorTable[colorArrayOffset];
            PdfColorF c01 = colorTable[colorArrayOffset + 1];
            PdfColorF c10 = colorTable[colorArrayOffset + 2];
            PdfColorF c11 = colorTable[colorArrayOffset + 3];

            // Bilinear blend of the patch's four colours, stored from PatchId*4 onward: UV (0,0)
            // gives c00, (1,0) gives c11, (0,1) gives c01 and (1,1) gives c10, while (0.5, 0.5)
            // averages all four.
            PdfColorF res = (1 - uv.Y) * ((1 - uv.X) * c00 + (uv.X) * c11) + (uv.Y) * ((1 - uv.X) * c01 + (uv.X) * c10);
            return res.ToSkColor();
        }

    }

}
