/*
 * Font abstraction generic over its run type: it maps PDF string data to glyph indices, measures
 * widths at a size, and builds glyph runs.
 */
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    public interface IRenderGlyphRunFont<TRun>
    {
        bool IsSubstituted { get; }

        double[] GetGlyphWidths(short[] str, double fontSize);
        short[] GetGlyphIndices(PdfStringData data);

        TRun CreateGlyphRun(short[] glyphIndices, float[] glyphAdvances, PdfTransformationMatrix textTransform);
    }
}
