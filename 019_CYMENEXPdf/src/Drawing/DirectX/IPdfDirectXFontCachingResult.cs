/*
 * Result of a font lookup: a DirectWrite font face and whether it was substituted.
 */
using CYMENEX.DirectX.NativeInterop.DirectWrite;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXFontCachingResult
    {
        DWriteFontFace FontFace { get; }

        bool IsSubstituted { get; }
    }
}
