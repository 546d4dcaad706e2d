/*
 * Graphics command that draws one Type 3 glyph by rendering its glyph procedure into a bitmap,
 * caching it and drawing the bitmap in device space. The bitmap size is the bounding rectangle
 * rounded to whole pixels. The interpreter's Type 3 cache is looked up by glyph commands, matrix
 * and fill color. A cached bitmap is reused only when its size also matches; otherwise the glyph
 * is rendered again and stored under the same key.
 */
using System;
using System.Drawing;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    /// <summary>
    /// Represents a command that draws a type 3 font glyph
    /// </summary>
    internal class PdfSkiaType3GlyphObject : GraphicsObject
    {
        private readonly PdfType3FontGlyph glyph;
        private readonly PdfTransformationMatrix matrix;
        private readonly PdfRectangle boundingRectangle;
        private readonly PdfRectangle glyphBBox;

        public override float Alpha
        {
            // Opacity is applied in Render through the paint, not here.
            get { return 1; } //Alpha is part of matrix
        }

        public PdfSkiaType3GlyphObject(
            PdfGraphicsState graphicsState,
            PdfType3FontGlyph glyph,
            PdfTransformationMatrix matrix,
            PdfRectangle boundingRectangle,
            PdfRectangle glyphBBox
            )
            : base(glyphBBox, graphicsState)
        {
            this.glyph = glyph;
            this.matrix = matrix;
            this.boundingRectangle = boundingRectangle;
            this.glyphBBox = glyphBBox;
        }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            int width = (int)Math.Round(this.boundingRectangle.Width);
            int height = (int)Math.Round(this.boundingRectangle.Height);

            PdfSkiaType3FontCacheKey key = new PdfSkiaType3FontCacheKey(this.glyph.Commands, this.matrix, this.GraphicsState.NonStrokingColor);
            SKBitmap bitmap = interpreter.Type3Cache.GetItem(key);

            // The size check guards against a hit whose bitmap size differs, for example a cached
            // bitmap 12 wide when this rectangle rounds to 13 wide; such an entry is rendered
            // again and replaced.
            if (bitmap == null || bitmap.Width != width || bitmap.Height != height)
            {
                var newState = this.GraphicsState.CloneForTransparencyGroupRendering();
                // Combines the glyph matrix with a shift by (-Left, -Bottom), which takes the
                // bounding rectangle's corner to the bitmap origin; with Left 40 and Bottom 15
                // that point lands on (0, 0).
                newState.TransformationMatrix = PdfTransformationMatrix.Multiply(this.matrix, new PdfTransformationMatrix(1, 0, 0, 1, -this.boundingRectangle.Left, -this.boundingRectangle.Bottom));

                bitmap = interpreter.RenderToBitmap(
                    new Size(width, height),
                    this.glyphBBox,
                    this.glyph.Commands, 
                    newState);
                
                interpreter.Type3Cache.UpdateValue(key, bitmap);
            }

            // An identity matrix places the bitmap at the rectangle's bottom-left in device pixels
            // with no further scaling.
            interpreter.SetMatrix(PdfTransformationMatrix.Identity);
            using (SKPaint paint = new SKPaint
            {
                IsAntialias = true,
                FilterQuality = SKFilterQuality.High,
                BlendMode = this.GraphicsState.BlendMode.ToSkiaBlendMode()
            })
            {
                // Opacity comes from the non-stroking alpha constant, and blending comes from the
                // state's blend mode set on the paint.
                paint.SetAlphaMatrixEffect((float)this.GraphicsState.NonStrokingAlphaConstant);
                canvas.DrawBitmap(bitmap, this.boundingRectangle.BottomLeft.ToSkPoint(), paint);
            }
        }
    }
}
