/*
 * A positioned run of glyph IDs in a single typeface, painted by an optional fill brush and an
 * optional stroke brush. CreateGlyphRuns resolves the text state's font through the renderer's
 * font cache and hands the splitting to RenderGlyphRunFactory. An empty string, or a font without
 * a face, yields no runs. Each run combines its text-space matrix with the graphics state's matrix
 * to reach user space. It builds a text blob and an outline path lazily, keeps them until Dispose,
 * and derives its bounding box from the blob.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using CYMENEX.DirectX.Common;
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal class PdfSkiaGlyphRun : GraphicsObject
    {
        //-----------------------------------------------------------------------
        #region PdfSkiaGlyphRun Members

        public static IEnumerable<PdfSkiaGlyphRun> CreateGlyphRuns(PdfSkiaRenderingContext context, PdfTextState textState, PdfStringData stringData, PdfGraphicsState graphicsState,
                                                                   PdfSkiaBrush fillBrush, PdfSkiaBrush strokeBrush)
        {
            // An empty string, or a cached font whose face is null, falls through to the shared
            // empty array.
            if (stringData.Str.Length > 0)
            {
                var cachedFont = context.Renderer.FontCache.GetRenderFont(textState.Font);
                var typeface = cachedFont.FontFace;
                if (typeface != null)
                {
                    using (var renderGlyphRunFont = new PdfSkiaRenderGlyphRunFont(cachedFont, graphicsState, fillBrush, strokeBrush))
                    {
                        return RenderGlyphRunFactory.CreateGlyphRuns<PdfSkiaGlyphRun>(renderGlyphRunFont, stringData, textState);
                    }
                }
            }

            return EmptyArray<PdfSkiaGlyphRun>.Instance;
        }
        #endregion

        //-----------------------------------------------------------------------
        #region GraphicsObject Members

        public override float Alpha { get; }

        /// <summary>
        /// Computed on first access; it can be null when the blob bounds are empty.
        /// </summary>
        public override PdfRectangle BoundingBox => this.boundingBox.Value;
        #endregion

        //-----------------------------------------------------------------------
        #region Properties

        private PdfTransformationMatrix TextSpaceToUserSpaceMatrix
            => PdfTransformationMatrix.Multiply(this.transformationMatrix, this.GraphicsState.TransformationMatrix);
        #endregion

        //-----------------------------------------------------------------------
        #region PdfSkiaGlyphRun Members

        public PdfSkiaGlyphRun(SKTypeface typeface, ushort[] glyphs, SKPoint[] positions, PdfTransformationMatrix transformationMatrix,
                               PdfGraphicsState graphicsState, PdfSkiaBrush fillBrush, PdfSkiaBrush strokeBrush)
            : base(null, graphicsState)
        {
            this.typeface = typeface;
            this.glyphs = glyphs;
            this.positions = positions;
            this.transformationMatrix = transformationMatrix;
            this.fillBrush = fillBrush;
            this.strokeBrush = strokeBrush;
            this.boundingBox = new Lazy<PdfRectangle>(this.CalculateBoundingBox);
            // Uses the fill brush's alpha, then the stroke brush's, and falls back to 1 when both
            // are null.
            this.Alpha = fillBrush?.Alpha ?? strokeBrush?.Alpha ?? 1;
        }

        /// <summary>
        /// Because the text size is 1, the blob bounds are in text-space units. They are then
        /// carried to user space through the combined matrix.
        /// </summary>
        private PdfRectangle CalculateBoundingBox()
        {
            var paint = new SKPaint();
            paint.IsAntialias = true;
            paint.Style = SKPaintStyle.Stroke;

            this.InitializeForTextRendering(paint);
            var rect = this.GetBlob(paint).Bounds;
            if (rect.IsEmpty)
                return null;

            return this.TextSpaceToUserSpaceMatrix.TransformBoundingBox(
                new PdfRectangle(rect.Left, rect.Top, rect.Right, rect.Bottom));
        }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            // Both passes use the text-to-user matrix. Fill runs first, so the stroke is drawn
            // over it.
            interpreter.UpdateMatrix(this.TextSpaceToUserSpaceMatrix);
            this.fillBrush?.FillText(canvas, interpreter, this);

            if (this.strokeBrush != null)
            {
                // The user-space line width is measured through the inverse text matrix only,
                // because the canvas will scale by that matrix. For example, with a text matrix
                // scaling by 10, a line width of 1 becomes 0.1.
                var invTransform = PdfTransformationMatrix.Invert(transformationMatrix);
                var lineWidth = (float)PdfPoint.Distance(invTransform.Transform(PdfPoint.Empty), invTransform.Transform(new PdfPoint(this.GraphicsState.LineWidth, 0)));
                this.strokeBrush.StrokeText(canvas, interpreter, this, lineWidth, this.GraphicsState);
            }
        }

        /// <summary>
        /// Size 1 and glyph-ID encoding keep positions and outlines in text-space units; all
        /// scaling comes from the matrix.
        /// </summary>
        public void InitializeForTextRendering(SKPaint paint)
        {
            paint.Typeface = this.typeface;
            paint.TextSize = 1;
            paint.TextEncoding = SKTextEncoding.GlyphId;
            paint.IsAntialias = true;
        }

        /// <summary>
        /// The first call's paint fixes the font. Later calls return the cached blob whatever paint
        /// they pass.
        /// </summary>
        public SKTextBlob GetBlob(SKPaint paint)
        {
            if (this.blob == null)
            {
                using (var builder = new SKTextBlobBuilder())
                {
                    builder.AddPositionedRun(this.glyphs, paint.ToFont(), this.positions);
                    this.blob = builder.Build();
                }
            }

            return this.blob;
        }

        /// <summary>
        /// The outline is built once and transformed into user space. The byte count is
        /// glyphs.Length * 2 because each glyph ID is a 16-bit ushort. The cached path is owned by
        /// this run and freed in Dispose.
        /// </summary>
        public SKPath GetTextGeometry()
        {
            if (this.path == null)
            {
                using (var glyphMarshaler = new ArrayMarshaler(this.glyphs))
                {
                    using (var paint = new SKPaint())
                    {
                        this.InitializeForTextRendering(paint);
                        this.path = paint.GetTextPath(glyphMarshaler.Pointer, glyphs.Length * 2, this.positions);
                        this.path.Transform(this.TextSpaceToUserSpaceMatrix.ToSkMatrix());
                    }
                }
            }

            return this.path;
        }

        /// <summary>
        /// Releases the cached path and blob before base disposal.
        /// </summary>
        public override void Dispose()
        {
            this.path?.Dispose();
            this.blob?.Dispose();
            base.Dispose();
        }
        #endregion

        private readonly SKTypeface typeface;
        private readonly ushort[] glyphs;
        private readonly SKPoint[] positions;
        private readonly PdfTransformationMatrix transformationMatrix;
        private readonly PdfSkiaBrush fillBrush;
        private readonly PdfSkiaBrush strokeBrush;

        private readonly Lazy<PdfRectangle> boundingBox;

        private SKTextBlob blob = null;
        private SKPath path;
    }
}
