/*
 * Brush that fills geometry with a PDF tiling pattern and passes its color components and
 * alternate color space to the interpreter. As with the shading brush, strokes and text are first
 * turned into filled Skia paths. At construction it scans the pattern's content once to decide
 * whether the interpreter's automatic tiling can be used or the tiles must be laid out manually.
 * Path objects also read this flag through SupportRenderingWithLayer.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class PdfSkiaTillingBrush : PdfSkiaBrush
    {
        private readonly PdfTilingPattern tilingPattern;
        private readonly double[] colorComponents;
        private readonly PdfColorSpace alternateColorSpace;

        /// <summary>
        /// Walks the command list and returns false for any graphics state that sets a blend mode
        /// other than Normal or Compatible; a null blend mode is accepted. Tiling patterns set as a
        /// color and form XObjects painted from the list are scanned recursively, so one such blend
        /// anywhere in nested content turns auto-tiling off.
        /// </summary>
        private static bool IsSupportAutotiling(PdfCommandList commands)
        {
            foreach (PdfCommand command in commands)
            {
                if (command is PdfSetGraphicsStateParametersCommand setgs && setgs.Parameters.BlendMode != null && setgs.Parameters.BlendMode != PdfBlendMode.Normal && setgs.Parameters.BlendMode != PdfBlendMode.Compatible)
                {
                    return false;
                }

                if ((command as PdfSetColorAdvancedCommand)?.Pattern is PdfTilingPattern p && !IsSupportAutotiling(p.Commands))
                {
                    return false;
                }

                if ((command as PdfPaintXObjectCommand)?.XObject is PdfForm f && !IsSupportAutotiling(f.Commands))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Set once in the constructor from the pattern's commands.
        /// </summary>
        public override bool SupportAutoTiling { get; }

        public PdfSkiaTillingBrush(PdfTilingPattern tilingPattern, double alpha, PdfColor color, PdfColorSpace alternateColorSpace) : base((float)alpha)
        {
            this.tilingPattern = tilingPattern;
            this.colorComponents = color.Components;
            this.alternateColorSpace = alternateColorSpace;
            this.SupportAutoTiling = IsSupportAutotiling(this.tilingPattern.Commands);
        }

        public override void FillPath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path)
        {
            FillPath(interpreter, path.Path);
        }

        public override void StrokePath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path, float lineWidth, PdfGraphicsState graphicsState)
        {
            using (SKPaint paint = CreateStrokePaint(lineWidth, graphicsState))
            using (SKPath strokedPath = paint.GetFillPath(path.Path))
            {
                FillPath(interpreter, strokedPath);
            }
        }

        public override void FillText(SKCanvas canvas, PdfSkiaInterpreter interpreter, PdfSkiaGlyphRun glyphRun)
        {
            FillPath(interpreter, glyphRun.GetTextGeometry());
        }

        public override void StrokeText(SKCanvas canvas, PdfSkiaInterpreter interpreter, PdfSkiaGlyphRun glyphRun, float lineWidth, PdfGraphicsState graphicsState)
        {
            using (SKPaint paint = CreateStrokePaint(lineWidth, graphicsState))
            using (SKPath strokedPath = paint.GetFillPath(glyphRun.GetTextGeometry()))
            {
                FillPath(interpreter, strokedPath);
            }
        }

        private void FillPath(PdfSkiaInterpreter interpreter, SKPath path)
        {
            // Takes the automatic tiling route when allowed, and the interpreter's manual tiling
            // routine otherwise.
            if (this.SupportAutoTiling)
                interpreter.FillPathWithTilingPattern(path, tilingPattern, colorComponents, alternateColorSpace);
            else
                interpreter.FillPathWithTilingPatternWithManualTailing(path, tilingPattern, colorComponents, alternateColorSpace);
        }

        /// <summary>
        /// Equality needs the same pattern, the same alternate color space and the same component
        /// array instance, because default array equality compares references.
        /// </summary>
        public override bool Equals(object obj)
        {
            var return1 = obj as PdfSkiaTillingBrush;

            return return1 != null &&
                   EqualityComparer<PdfTilingPattern>.Default.Equals(this.tilingPattern, return1.tilingPattern) &&
                   EqualityComparer<double[]>.Default.Equals(this.colorComponents, return1.colorComponents) &&
                   EqualityComparer<PdfColorSpace>.Default.Equals(this.alternateColorSpace, return1.alternateColorSpace);
        }

        public override int GetHashCode()
        {
            // Combines the three field hashes by repeated multiply-and-add. The array hash is
            // reference based as well, which matches Equals.
            var hashCode = -1931252734;
            hashCode = hashCode * -1521134295 + EqualityComparer<PdfTilingPattern>.Default.GetHashCode(this.tilingPattern);
            hashCode = hashCode * -1521134295 + EqualityComparer<double[]>.Default.GetHashCode(this.colorComponents);
            hashCode = hashCode * -1521134295 + EqualityComparer<PdfColorSpace>.Default.GetHashCode(this.alternateColorSpace);
            return hashCode;
        }
    }
}
