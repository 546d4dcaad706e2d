/*
 * Brush that paints with a shading pattern by turning every operation into a fill of a Skia path
 * through the interpreter. Fills pass the path, or the glyph run's outline geometry, straight
 * through. Strokes first build a stroke paint from the line width and graphics state and use
 * GetFillPath to turn the outline into the area the stroke covers, then fill that area.
 * SupportAutoTiling is always true for this brush.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Pdf;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class PdfSkiaShadingBrush : PdfSkiaBrush
    {
        private readonly PdfShadingPattern shadingPattern;

        public override bool SupportAutoTiling => true;

        public PdfSkiaShadingBrush(PdfShadingPattern shadingPattern, double alpha) : base((float)alpha)
        {
            this.shadingPattern = shadingPattern;
        }

        public override void FillPath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path)
        {
            FillPath(interpreter, path.Path);
        }

        public override void StrokePath(SKCanvas canvas, PdfSkiaInterpreter interpreter, SkiaPathWrapper path, float lineWidth, PdfGraphicsState graphicsState)
        {
            // GetFillPath converts the stroke into the closed region it covers, so a line of width
            // 2 becomes an area 2 units wide and only a fill routine is needed.
            using (SKPaint paint = CreateStrokePaint(lineWidth, graphicsState))
            using (SKPath strokedPath = paint.GetFillPath(path.Path))
            {
                FillPath(interpreter, strokedPath);
            }
        }

        public override void FillText(SKCanvas canvas, PdfSkiaInterpreter interpreter, PdfSkiaGlyphRun glyphRun)
        {
            // Text is filled as path geometry taken from the glyph run rather than drawn as
            // glyphs.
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
            interpreter.FillPathWithShadingPattern(path, shadingPattern);
        }

        /// <summary>
        /// Equality and the hash depend only on the shading pattern, compared by its default
        /// equality; alpha takes no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            var return1 = obj as PdfSkiaShadingBrush;

            return return1 != null &&
                   EqualityComparer<PdfShadingPattern>.Default.Equals(shadingPattern, return1.shadingPattern);
        }

        public override int GetHashCode()
        {
            return -1773257543 + EqualityComparer<PdfShadingPattern>.Default.GetHashCode(shadingPattern);
        }
    }
}
