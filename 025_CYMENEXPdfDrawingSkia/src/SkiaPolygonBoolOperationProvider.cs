/*
 * Subtracts one PDF polygon from another by converting both to Skia paths, running Skia's path
 * difference operation, and reading the result back as a polygon. Conversion to Skia turns Bézier
 * segments into cubics and all other segments into lines. Conversion back walks the result's raw
 * verbs, restoring lines and cubics, raising quadratics to cubics and skipping conics. One shared
 * instance is exposed, and the class holds no state, so Dispose has nothing to release.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace CYMENEX.Pdf.Drawing.Skia
{
    class SkiaPolygonBoolOperationProvider : IPolygonBooleanOperationProvider, IDisposable
    {
        private static readonly SkiaPolygonBoolOperationProvider provider = new SkiaPolygonBoolOperationProvider();
        public static SkiaPolygonBoolOperationProvider Instance => provider;

        /// <summary>
        /// All three Skia paths are disposed on return, after FromSKPath has copied their points
        /// into new PDF objects.
        /// </summary>
        public PdfGraphicsPolygon Difference(PdfGraphicsPolygon subjectPolygon, PdfGraphicsPolygon clipPolygon)
        {
            using (SKPath subjectPath = ToSKPath(subjectPolygon))
            {
                using (SKPath clipPath = ToSKPath(clipPolygon))
                {
                    using (var path = subjectPath.Op(clipPath, SKPathOp.Difference))
                    {
                        return FromSKPath(path);
                    }
                }
            }
        }
        /// <summary>
        /// Each PDF path becomes one contour: a move to its start point, then its segments in
        /// order, then a close when the path is marked closed.
        /// </summary>
        static SKPath ToSKPath(PdfGraphicsPolygon polygon)
        {
            var path = new SKPath();
            foreach (var item in polygon.Paths)
            {
                SKPoint previousPoint = item.StartPoint.ToSkPoint();
                path.MoveTo(previousPoint);
                foreach (var segment in item.Segments)
                {
                    SKPoint currentPoint = segment.EndPoint.ToSkPoint();
                    PdfBezierGraphicsPathSegment bezierSegment = segment as PdfBezierGraphicsPathSegment;
                    if (bezierSegment == null)
                    {
                        path.LineTo(currentPoint);
                    }
                    else
                    {
                        path.CubicTo(bezierSegment.ControlPoint1.ToSkPoint(), bezierSegment.ControlPoint2.ToSkPoint(), currentPoint);
                    }
                    previousPoint = currentPoint;
                }
                if (item.Closed)
                    path.Close();
            }
            return path;
        }

        static PdfPoint Convert(SKPoint pt)
        {
            return new PdfPoint(pt.X, pt.Y);
        }
        /// <summary>
        /// The four-point buffer holds each verb's points with the contour's current point first,
        /// so a line's end is points[1] and a cubic's controls and end are points[1] to points[3].
        /// Each Move finishes the path being built and starts a new one, and the null checks drop
        /// segments or closes that come before any Move.
        /// </summary>
        static PdfGraphicsPolygon FromSKPath(SKPath path)
        {
            SKPoint[] points = new SKPoint[4];
            List<PdfGraphicsPath> paths = new List<PdfGraphicsPath>();
            PdfGraphicsPath currentPath = null;
            using (var iter = path.CreateRawIterator())
            {
                for (; ; )
                {
                    SKPathVerb verb = iter.Next(points);
                    switch (verb)
                    {
                        case SKPathVerb.Move:
                            if (currentPath != null)
                                paths.Add(currentPath);

                            currentPath = new PdfGraphicsPath(Convert(points[0]));
                            break;
                        case SKPathVerb.Line:
                            currentPath?.AppendLineSegment(Convert(points[1]));
                            break;
                        // A quadratic with control pt1 is raised to an equal cubic by placing each
                        // cubic control two thirds of the way from an end point toward pt1. For
                        // (0,0), (3,3), (6,0) that gives controls (2,2) and (4,2).
                        case SKPathVerb.Quad:
                            if (currentPath != null)
                            {
                                var pt0 = Convert(points[0]);
                                var pt1 = Convert(points[1]);
                                var pt2 = Convert(points[2]);
                                var c1 = pt0 + 2.0 / 3.0 * (pt1 - pt0);
                                var c2 = pt2 + 2.0 / 3.0 * (pt1 - pt2);
                                currentPath.AppendBezierSegment(c1, c2, pt2);
                            }
                            break;
                        // Conic segments add nothing to the resulting polygon.
                        case SKPathVerb.Conic:
                            break;
                        case SKPathVerb.Cubic:
                            currentPath?.AppendBezierSegment(Convert(points[1]), Convert(points[2]), Convert(points[3]));
                            break;
                        case SKPathVerb.Close:
                            if (currentPath != null)
                                currentPath.Closed = true;
                            break;
                        // Done ends the walk: the last path in progress is kept, and the polygon's
                        // nonzero flag follows the result path's fill type.
                        case SKPathVerb.Done:
                            if (currentPath != null)
                                paths.Add(currentPath);
                            return new PdfGraphicsPolygon(paths, path.FillType == SKPathFillType.Winding, false);
                        // Any other verb ends the conversion the same way Done does.
                        default:
                            if (currentPath != null)
                                paths.Add(currentPath);
                            return new PdfGraphicsPolygon(paths, path.FillType == SKPathFillType.Winding, false);
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
