/*
 * A dictionary key for cached Type3 glyph renderings. Two keys are equal when they have the same
 * font and character procedure (by Equals), the same non-stroking color, and the same linear part
 * of the matrix. The translation terms E and F are left out, so the same glyph drawn at different
 * positions shares one entry.
 */
namespace CYMENEX.Pdf.Drawing
{
    public class PdfType3FontGlyphsCacheKey
    {
        private readonly PdfFont font;
        private readonly PdfCommandList charProc;
        private readonly int nonStrokingColor;
        private readonly int matrixA;
        private readonly int matrixB;
        private readonly int matrixC;
        private readonly int matrixD;

        public PdfType3FontGlyphsCacheKey(PdfFont font, PdfCommandList charProc,
            int nonStrokingColor, PdfTransformationMatrix matrix)
            {
                this.font = font;
                this.charProc = charProc;
                this.nonStrokingColor = nonStrokingColor;
                // Scaling by 1000 and casting to int truncates toward zero, so A = 0.0123 and A =
                // 0.0129 both store 12 and count as equal.
                this.matrixA = (int)(matrix.A * 1000);
                this.matrixB = (int)(matrix.B * 1000);
                this.matrixC = (int)(matrix.C * 1000);
                this.matrixD = (int)(matrix.D * 1000);
            }


            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj))
                    return true;

                PdfType3FontGlyphsCacheKey other = obj as PdfType3FontGlyphsCacheKey;

                return other != null && Equals(font, other.font) && Equals(charProc, other.charProc) && nonStrokingColor == other.nonStrokingColor && matrixA == other.matrixA && matrixB == other.matrixB && matrixC == other.matrixC && matrixD == other.matrixD;
            }

            public override int GetHashCode()
            {
                // The XOR hash matches Equals because it uses the same fields. font and charProc
                // must be non-null here, since their GetHashCode is called directly.
                return font.GetHashCode() ^ charProc.GetHashCode() ^ nonStrokingColor ^ matrixA ^ matrixB ^ matrixC ^ matrixD;
            }
    }
}
