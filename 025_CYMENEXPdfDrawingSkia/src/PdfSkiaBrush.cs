/*
 * Abstract base for brushes that paint PDF paths and glyph runs onto a Skia canvas, with a
 * constant alpha fixed at construction. Subclasses implement fill and stroke for both paths and
 * text. The two protected stroke-paint factories share one private builder, which maps the
 * graphics state's cap, join, miter limit and dash settings onto a new SKPaint. The factories
 * differ only in how each dash length and the dash phase are converted: either used as they are,
 * or measured through a transform and divided by the line width.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using System;
    using CYMENEX.Drawing.Brushes;
    using CYMENEX.Pdf;
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal abstract class PdfSkiaBrush
    {
        //-----------------------------------------------------------------------
        #region Properties

        public abstract bool SupportAutoTiling { get; }

        /// <summary>
        /// Read by glyph runs to report their own alpha, with the fill brush taking precedence over
        /// the stroke brush.
        /// </summary>
        public float Alpha { get; }

        #endregion

        //-----------------------------------------------------------------------
        #region PdfSkiaBrush Members

        protected PdfSkiaBrush(float alpha)
        {
            this.Alpha = alpha;
        }

        public abstract void FillPath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path);

        public abstract void StrokePath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path, 
            float lineWidth, PdfGraphicsState graphicsState);

        public abstract void FillText(SKCanvas canvas, PdfSkiaInterpreter interpreter, PdfSkiaGlyphRun glyphRun);

        public abstract void StrokeText(SKCanvas canvas, PdfSkiaInterpreter interpreter, PdfSkiaGlyphRun glyphRun,
            float lineWidth, PdfGraphicsState graphicsState);

        protected static SKPaint CreateStrokePaint(float lineWidth, PdfGraphicsState graphicsState)
        {
            return CreateStrokePaint(lineWidth, graphicsState, value => (float)value);
        }

        /// <summary>
        /// Each dash value v becomes the transformed length of the vector (v, 0), divided by
        /// lineWidth. For example, with a transform that scales by 2, a line width of 0.5 and a
        /// dash of 3, the distance is 6 and the dash becomes 6 / 0.5 = 12.
        /// </summary>
        protected static SKPaint CreateHairlineStrokePaint(float lineWidth, PdfGraphicsState graphicsState, PdfTransformationMatrix transform)
        {
            var transformedStartPoint = transform.Transform(new PdfPoint(0, 0));
            return CreateStrokePaint(lineWidth, graphicsState, value => (float)PdfPoint.Distance(transformedStartPoint,
                                                                                                  transform.Transform(new PdfPoint(value, 0))) / lineWidth);
        }

        /// <summary>
        /// Returns a new paint that the caller must dispose. convertDashPattern is applied to every
        /// dash entry and to the phase.
        /// </summary>
        private static SKPaint CreateStrokePaint(float lineWidth, PdfGraphicsState graphicsState, Func<double, float> convertDashPattern)
        {
            var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Style = SKPaintStyle.Stroke;
            paint.StrokeWidth = lineWidth;

            // Any cap style other than round or projecting square falls back to butt.
            switch (graphicsState.LineCap)
            {
            case PdfLineCapStyle.Round:
                paint.StrokeCap = SKStrokeCap.Round;
                break;
            case PdfLineCapStyle.ProjectingSquare:
                paint.StrokeCap = SKStrokeCap.Square;
                break;
            default:
                paint.StrokeCap = SKStrokeCap.Butt;
                break;
            }

            // Truncated mitered joins map to bevel; every other join value falls back to miter.
            switch (graphicsState.LineJoin)
            {
            case PdfLineJoinStyle.Round:
                paint.StrokeJoin = SKStrokeJoin.Round;
                break;
            case PdfLineJoinStyle.TruncatedMitered:
                paint.StrokeJoin = SKStrokeJoin.Bevel;
                break;
            default:
                paint.StrokeJoin = SKStrokeJoin.Miter;
                break;
            }

            paint.StrokeMiter = (float)graphicsState.MiterLimit;

            var lineStyle = graphicsState.LineStyle;
            if (lineStyle.IsDashed)
            {
                var dashPattern = lineStyle.DashPattern;
                int dashPatternLength = dashPattern.Length;

                // Skia dash arrays need an even number of intervals, so an odd pattern is repeated
                // once. This keeps the PDF on/off cycle: [3] becomes [3, 3], and [2, 1, 4] becomes
                // [2, 1, 4, 2, 1, 4], which swaps the dash and gap roles on the second pass.
                bool isOddDashArray = dashPatternLength % 2 != 0;
                var convertedDashPattern = new float[isOddDashArray ? dashPatternLength * 2 : dashPatternLength];

                for (int i = 0; i < dashPatternLength; ++i)
                    convertedDashPattern[i] = convertDashPattern(dashPattern[i]);

                // Copies the already converted first half into the second half, so each entry is
                // converted only once.
                if (isOddDashArray)
                    Array.Copy(convertedDashPattern, 0, convertedDashPattern, dashPatternLength, dashPatternLength);

                paint.PathEffect = SKPathEffect.CreateDash(convertedDashPattern, convertDashPattern(lineStyle.DashPhase));
            }

            return paint;
        }

        #endregion
    }
}
