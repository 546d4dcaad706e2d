/*
 * Builds one Skia path from a list of PDF graphics paths: each path starts a new contour at its
 * start point, adds straight or cubic segments, and is closed when marked closed. The wrapper owns
 * the SKPath and disposes it, and the second constructor also chooses nonzero winding or even-odd
 * filling.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using SkiaSharp;
using CYMENEX.DirectX.Direct2D1;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.Skia
{
    class SkiaPathWrapper : IDisposable
    {
        public SKPath Path { get; }
        public bool IsAxisAligned { get; }

        public SkiaPathWrapper(IList<PdfGraphicsPath> paths)
        {
            Path = new SKPath();
            foreach (var path in paths)
            {
                SKPoint previousPoint = path.StartPoint.ToSkPoint();
                Path.MoveTo(previousPoint);
                IsAxisAligned &= path is PdfRectangularGraphicsPath;
                foreach (var item in path.Segments)
                {
                    SKPoint currentPoint = item.EndPoint.ToSkPoint();
                    PdfBezierGraphicsPathSegment bezierSegment = item as PdfBezierGraphicsPathSegment;
                    // Any segment that is not a Bézier segment is drawn as a straight line to its
                    // end point.
                    if (bezierSegment == null)
                    {
                        Path.LineTo(currentPoint);
                    }
                    else
                    {
                        Path.CubicTo(bezierSegment.ControlPoint1.ToSkPoint(), bezierSegment.ControlPoint2.ToSkPoint(), currentPoint);
                        IsAxisAligned = false;
                    }
                    previousPoint = currentPoint;
                }
                if (path.Closed)
                {
                    Path.Close();
                }
            }
            // The stored flag is true only when there is exactly one path and that path reports
            // itself as a rectangle.
            this.IsAxisAligned = paths.Count == 1 && paths[0].IsRectangle();
        }
        /// <summary>
        /// Without this constructor the SKPath keeps its default fill type, Winding.
        /// </summary>
        public SkiaPathWrapper(IList<PdfGraphicsPath> paths, bool useNonzeroWindingRule) : this(paths)
        {
            Path.FillType = useNonzeroWindingRule ? SKPathFillType.Winding : SKPathFillType.EvenOdd;
        }

        public void Dispose()
        {
            Path.Dispose();
        }
    }
}
