/*
 * ExtTextOut option bits: treat input as glyph indices, and skip language processing.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum TextOutOptions
    {
        ETO_GLYPH_INDEX = 0x0010,
        ETO_IGNORELANGUAGE = 0x1000
    }
}
