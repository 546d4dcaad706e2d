/*
 * Cache key for rendered Type 3 glyphs. Two keys are equal when their char-procedure lists are
 * equal, their fill brushes are equal, and the A, B, C and D matrix entries match at 1/1000
 * precision. The translation entries E and F are not stored, so the same glyph drawn at different
 * positions shares one entry.
 */
namespace CYMENEX.Pdf.Drawing.DirectX;

public class PdfDirectXType3FontCacheKey
{
    private readonly PdfDirectXObjectList charProc;
    private readonly int a;
    private readonly int b;
    private readonly int c;
    private readonly int d;
    private readonly PdfDirectXSolidColorBrush nonStrokingColor;

    public PdfDirectXType3FontCacheKey(PdfDirectXObjectList charProc, PdfTransformationMatrix matrix, PdfDirectXSolidColorBrush nonStrokingColor) {
        this.charProc = charProc;
        this.nonStrokingColor = nonStrokingColor;
        // Scaling by 1000 and truncating toward zero puts nearby values in one bucket. For
        // example, 1.0004 and 1.0009 both become 1000, and -0.0005 and 0.0005 both become 0.
        a = (int)(matrix.A * 1000.0);
        b = (int)(matrix.B * 1000.0);
        c = (int)(matrix.C * 1000.0);
        d = (int)(matrix.D * 1000.0);
    }
    public override bool Equals(object obj) {
        if(ReferenceEquals(this, obj))
            return true;
        return obj is PdfDirectXType3FontCacheKey cacheKey && Equals(charProc, cacheKey.charProc) && nonStrokingColor.Equals(cacheKey.nonStrokingColor) && a == cacheKey.a && b == cacheKey.b && c == cacheKey.c && d == cacheKey.d;
    }
    public override int GetHashCode() {
        // XOR of the same fields that Equals compares, so keys that are equal always produce equal
        // hash codes.
        return charProc.GetHashCode() ^ nonStrokingColor.GetHashCode() ^ a ^ b ^ c ^ d;
    }
}
