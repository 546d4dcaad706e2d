/*
 * Stores a vector path twice, as a Skia SKPath and as GDI+-style point and type lists. Every edit
 * goes through compatibleDataBuilder, which wraps an SkPathAdapter. That adapter's overrides
 * record MoveTo, LineTo, CubicTo, CloseFigure, Transform and Reset in its base lists and repeat
 * each call on the SKPath. PathPoints and PathTypes read the adapter, while GetBounds, IsVisible
 * and Unwrap use the SKPath. Widen changes the SKPath directly through Skia, so it rebuilds the
 * adapter from the new path to bring both views back in step. Text becomes glyph outlines through
 * the nested string painter, which feeds them into the same adapter.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using SkiaSharp;
using System.Drawing.Drawing2D;
using System.Linq;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.Drawing.Skia.Internal {
    /// <summary>
    /// Represents a graphical path to be rendered on a Skia canvas.
    /// </summary>
    /// <remarks>
    /// Use <see cref="SkiaGraphicsPath"/> to define and manipulate complex vector shapes composed of lines, arcs, Bezier curves, and text outlines.
    /// <para>
    /// <see cref="SkiaGraphicsPath"/> is commonly used in custom drawing operations, clipping regions, and complex shape rendering scenarios.
    /// </para>
    /// </remarks>
    [CLSCompliant(false)]
    public class SkiaGraphicsPath : IDXGraphicsPath, IDisposable {
        readonly SKPath skPath;
        /// <summary>
        /// Not readonly because Widen replaces it with an adapter built from the widened SKPath.
        /// </summary>
        DXGDIPlusCompatiblePathAdapter compatibleDataBuilder;

        /// <summary>
        /// Retrieves the underlying <see cref="SKPath"/> associated with the specified <see cref="IDXGraphicsPath"/>.
        /// </summary>
        /// <param name="path">The <see cref="IDXGraphicsPath"/> to extract the Skia path from.</param>
        /// <returns>
        /// The <see cref="SKPath"/> instance representing the Skia path.
        /// </returns>
        public static SKPath Unwrap(IDXGraphicsPath path) {
            // The cast throws InvalidCastException when the path is not a SkiaGraphicsPath.
            return ((SkiaGraphicsPath)path).skPath;
        }

        /// <inheritdoc/>
        public int PointCount => compatibleDataBuilder.PathPoints.Count;

        /// <inheritdoc/>
        public IReadOnlyList<PointF> PathPoints => compatibleDataBuilder.PathPoints;

        /// <inheritdoc/>
        public IReadOnlyList<DXPathPointType> PathTypes => compatibleDataBuilder.PathTypes;

        /// <inheritdoc/>
        public DXFillMode FillMode {
            // Any Skia fill type other than Winding, including EvenOdd, reads back as Alternate.
            get => skPath.FillType == SKPathFillType.Winding ? DXFillMode.Winding : DXFillMode.Alternate;
            set => skPath.FillType = value == DXFillMode.Winding ? SKPathFillType.Winding : SKPathFillType.EvenOdd;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SkiaGraphicsPath"/> class using the specified rectangle.
        /// </summary>
        /// <param name="rect">A <see cref="RectangleF"/> structure that defines the initial rectangular path.</param>
        public SkiaGraphicsPath(RectangleF rect) : this(DXFillMode.Alternate) {
            AddRectangle(rect);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SkiaGraphicsPath"/> class with an empty <see cref="SKPath"/>, setting the fill mode and creating an adapter for the Skia path.
        /// </summary>
        public SkiaGraphicsPath(DXFillMode fillMode) {
            skPath = new SKPath();
            // The fill type is set on the SKPath before the adapter is built, and the adapter
            // starts from the still-empty SKPath data.
            FillMode = fillMode;
            compatibleDataBuilder = new DXGDIPlusCompatiblePathAdapter(new SkPathAdapter(skPath));
        }


        public SkiaGraphicsPath(IReadOnlyList<PointF> points, IReadOnlyList<DXPathPointType> types, DXFillMode fillMode)
            : this(fillMode) {
            // The points are added with connect set to false, so the first figure is not joined to
            // anything before it.
            compatibleDataBuilder.AddPath(points, types, false);
        }

        /// <inheritdoc/>
        public void Dispose() {
            skPath.Dispose();
        }

        #region path methods

        /// <inheritdoc/>
        public void AddLine(float x1, float y1, float x2, float y2) {
            compatibleDataBuilder.AddLine(x1, y1, x2, y2);
        }

        /// <inheritdoc/>
        public void AddLine(PointF startPoint, PointF endPoint) {
            compatibleDataBuilder.AddLine(startPoint, endPoint);
        }

        /// <inheritdoc/>
        public void AddLines(IReadOnlyList<PointF> points) {
            compatibleDataBuilder.AddLines(points);
        }

        /// <inheritdoc/>
        public void AddLines(IReadOnlyList<Point> points) {
            compatibleDataBuilder.AddLines(points);
        }

        /// <inheritdoc/>
        public void AddArc(RectangleF rectangle, float startAngle, float sweepAngle) {
            compatibleDataBuilder.AddArc(rectangle, startAngle, sweepAngle);
        }

        /// <inheritdoc/>
        public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle) {
            compatibleDataBuilder.AddArc(x, y, width, height, startAngle, sweepAngle);
        }

        /// <inheritdoc/>
        public void AddBezier(PointF startPoint, PointF controlPoint1, PointF controlPoint2, PointF endPoint) {
            compatibleDataBuilder.AddBezier(startPoint, controlPoint1, controlPoint2, endPoint);
        }

        /// <inheritdoc/>
        public void AddBeziers(IReadOnlyList<PointF> points) {
            compatibleDataBuilder.AddBeziers(points);
        }

        /// <inheritdoc/>
        public void AddCurve(PointF[] points, float tension = 1) {
            compatibleDataBuilder.AddCurve(points, tension);
        }

        /// <inheritdoc/>
        public void AddPolygon(IReadOnlyList<PointF> points) {
            compatibleDataBuilder.AddPolygon(points);
        }

        /// <inheritdoc/>
        public void AddRectangle(RectangleF rectangle) {
            compatibleDataBuilder.AddRectangle(rectangle);
        }

        /// <inheritdoc/>
        public void AddRectangles(IReadOnlyList<RectangleF> rectangles) {
            compatibleDataBuilder.AddRectangles(rectangles);
        }

        /// <inheritdoc/>
        public void AddEllipse(float x, float y, float width, float height) {
            compatibleDataBuilder.AddEllipse(x, y, width, height);
        }

        /// <inheritdoc/>
        public void AddEllipse(RectangleF rect) {
            // Unpacks the rectangle into the float overload, so both overloads produce the same
            // figure.
            AddEllipse(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <inheritdoc/>
        public void AddPie(float x, float y, float width, float height, float startAngle, float sweepAngle) {
            compatibleDataBuilder.AddPie(x, y, width, height, startAngle, sweepAngle);
        }

        /// <inheritdoc/>
        public void AddPie(Rectangle rect, float startAngle, float sweepAngle) {
            // The integer rectangle's coordinates widen to float through the float overload.
            AddPie(rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <inheritdoc/>
        public void AddPath(DXGraphicsPath addingPath, bool connect) {
            // The source path is read through GetPathData as points and types, so it does not have
            // to be Skia-backed.
            var pathData = addingPath.GetPathData();
            compatibleDataBuilder.AddPath(pathData.PathPoints, pathData.PathTypes, connect);
        }

        /// <inheritdoc/>
        public void AddString(string text, DXFont font, RectangleF rect, DXStringFormat stringFormat) {
            // Both text overloads share the private helper for font and paint setup; only the
            // painter call differs by point or rectangle layout.
            AddString(font, (skiaFont, paint) => SkiaGraphicsPathStringPainter.AddString(compatibleDataBuilder, text, skiaFont, paint, rect, stringFormat));
        }

        /// <inheritdoc/>
        public void AddString(string text, DXFont font, PointF point, DXStringFormat stringFormat) {
            AddString(font, (skiaFont, paint) => SkiaGraphicsPathStringPainter.AddString(compatibleDataBuilder, text, skiaFont, paint, point, stringFormat));
        }

        private void AddString(DXFont font, Action<SkiaFont, SKPaint> addStringAction) {
            // The font size is converted to points before the Skia font is created, so all units
            // share one size basis.
            using var skiaFont = SkiaConverter.CreateFont(font, SkiaConverter.GetFontSize(font, DXGraphicsUnit.Point));
            using DXBrush brush = new DXSolidBrush(Color.Empty);
            using var paint = SkiaConverter.CreateTextPaint(skiaFont, brush, new DXMatrix());
            addStringAction(skiaFont, paint);
        }

        /// <summary>
        /// Gives the shared string layout a path as its target instead of a canvas: glyph runs
        /// become outline figures and decoration lines become closed segments.
        /// </summary>
        class SkiaGraphicsPathStringPainter : SkiaStringPainter {
            public static void AddString(DXGDIPlusCompatiblePathAdapter path, string str, SkiaFont font, SKPaint paint, PointF point, DXStringFormat format) {
                var painter = new SkiaGraphicsPathStringPainter(path);
                painter.DrawString(str, font, paint, point, format);
            }
            public static void AddString(DXGDIPlusCompatiblePathAdapter path, string str, SkiaFont font, SKPaint paint, RectangleF bounds, DXStringFormat format) {
                var painter = new SkiaGraphicsPathStringPainter(path);
                painter.DrawString(str, font, paint, bounds, format, false);
            }

            readonly DXGDIPlusCompatiblePathAdapter path;

            private SkiaGraphicsPathStringPainter(DXGDIPlusCompatiblePathAdapter path) {
                this.path = path;
            }

            /// <summary>
            /// GetTextPath takes text as bytes, so each ushort glyph index is written as two bytes
            /// in BinaryWriter's little-endian order. The writer is disposed, which flushes it,
            /// before ToArray reads the buffer.
            /// </summary>
            protected override void AddGlyphRun(ushort[] glyphIndices, SKPoint[] positions, SKPaint paint, SkiaFont font) {
                using var memoryStream = new MemoryStream();
                using(var writer = new BinaryWriter(memoryStream)) {
                    foreach(var item in glyphIndices)
                        writer.Write(item);
                }
                // The positions array gives one origin per glyph index, in the same order.
                using var skPath = paint.GetTextPath(memoryStream.ToArray(), positions.ToArray());
                var data = SkiaConverter.CreatePathData(skPath);
                // Each glyph run's outline is added as separate figures, not joined to earlier
                // ones.
                path.AddPath(data.PathPoints, data.PathTypes, false);
            }

            /// <summary>
            /// Outlines are not clipped, so there is nothing to set up before drawing.
            /// </summary>
            protected override void BeginDraw(RectangleF? clipRect) {
            }

            protected override void EndDraw(IEnumerable<DXStringLine> decorations, SKPaint paint) {
                // A path has no stroke, so each underline or strike-through line becomes its own
                // closed two-point figure.
                foreach(var line in decorations) {
                    path.AddLine(line.Begin, line.End);
                    path.CloseFigure();
                }
            }
        }

        /// <summary>
        /// Replaces the current path with its outline widened by the specified pen.
        /// </summary>
        /// <param name="pen">The pen to use for widening the path.</param>
        public void Widen(DXPen pen) {
            // The pen is converted with an identity matrix, so the stroke width is taken in path
            // coordinates.
            using (SKPaint paint = SkiaConverter.ConvertPen(pen, new DXMatrix())) {
                // GetFillPath writes the stroked outline back into skPath without going through
                // the adapter. The adapter is therefore rebuilt on the next line; without that,
                // PathPoints would still report the old geometry.
                paint.GetFillPath(skPath, skPath);
            }
            compatibleDataBuilder = new DXGDIPlusCompatiblePathAdapter(new SkPathAdapter(skPath));
        }

        /// <inheritdoc/>
        public void Widen(DXPen pen, DXMatrix matrix) {
            Widen(pen);
            // Widening happens first, then the result is transformed; a null matrix falls back to
            // identity.
            Transform(matrix ?? new DXMatrix());
        }

        /// <inheritdoc/>
        public void StartFigure() {
            compatibleDataBuilder.StartFigure();
        }

        /// <inheritdoc/>
        public void CloseFigure() {
            compatibleDataBuilder.CloseFigure();
        }

        /// <inheritdoc/>
        public void Transform(DXMatrix matrix) {
            compatibleDataBuilder.Transform(matrix);
        }

        /// <inheritdoc/>
        public RectangleF GetBounds() {
            // SKPath.Bounds covers all path points, including Bezier control points, so it can be
            // larger than the drawn curve.
            return skPath.Bounds.ToRectF();
        }

        /// <inheritdoc/>
        public bool IsVisible(PointF point) {
            // Containment follows the path's fill type, so overlapping areas can test differently
            // under Alternate and Winding.
            return skPath.Contains(point.X, point.Y);
        }

        /// <inheritdoc/>
        public void Reset() {
            compatibleDataBuilder.Reset();
        }

        /// <inheritdoc/>
        public void Flatten() {
            Flatten(null);
        }

        /// <inheritdoc/>
        public void Flatten(DXMatrix? transform, float flatness = 0.25F) {
            // The transform is applied before flattening, so the curves are approximated in
            // transformed coordinates.
            if(transform is not null) {
                compatibleDataBuilder.Transform(transform);
            }
            compatibleDataBuilder.Flatten(flatness);
        }

        /// <inheritdoc></inheritdoc>
        public DXGraphicsPath Clone() {
            // The copy is rebuilt from the point and type lists with the same fill mode, which
            // gives it a separate SKPath.
            return new DXGraphicsPath(new SkiaGraphicsPath(PathPoints, PathTypes, FillMode));
        }
        /// <inheritdoc/>
        public void WindingOutline(float flatness) {
            // Flattening first with an identity matrix leaves only line segments.
            Flatten(new DXMatrix(), flatness);
            using var tempPath = new SKPath();
            // A union with an empty path makes Skia resolve self-overlaps into one outline of the
            // filled area, written to tempPath.
            skPath.Op(new SKPath(), SKPathOp.Union, tempPath);
            // The adapter over tempPath is created before Reset, so its lists capture the union
            // result that is added back once the path is cleared.
            var adapter = new SkPathAdapter(tempPath);
            Reset();
            compatibleDataBuilder.AddPath(adapter.PathPoints, adapter.PathTypes, false);
        }
        #endregion

        /// <summary>
        /// Starts from the SKPath's current data so the lists and the path begin equal; each
        /// override updates the base lists first and then mirrors the same step on the SKPath.
        /// </summary>
        class SkPathAdapter : DXLowLevelGraphicsPath {
            readonly SKPath path;

            public SkPathAdapter(SKPath path) : base(SkiaConverter.CreatePathData(path)) {
                this.path = path;
            }

            public override void CloseFigure() {
                base.CloseFigure();
                path.Close();
            }

            public override void CubicTo(PointF p1, PointF p2, PointF p3) {
                base.CubicTo(p1, p2, p3);
                path.CubicTo(p1.ToSkPoint(), p2.ToSkPoint(), p3.ToSkPoint());
            }

            public override void LineTo(PointF point) {
                base.LineTo(point);
                path.LineTo(point.ToSkPoint());
            }

            public override void MoveTo(PointF point) {
                base.MoveTo(point);
                path.MoveTo(point.ToSkPoint());
            }

            public override void Transform(DXMatrix transform) {
                base.Transform(transform);
                path.Transform(transform.ToSkMatrix());
            }

            public override void Reset() {
                base.Reset();
                path.Reset();
            }
        }
    }
}
