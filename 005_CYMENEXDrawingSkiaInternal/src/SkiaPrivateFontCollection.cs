/*
 * A thin adapter that exposes a SkiaFontProvider as a private font collection: families, lookups,
 * font info and added font bytes all pass straight to the provider. Dispose does nothing, so the
 * wrapped provider is not released here; the engine disposes its local provider itself.
 */
using System.Collections.Generic;

using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal.Fonts;

namespace CYMENEX.Drawing.Skia.Internal;

using static CYMENEX.Drawing.Internal.DXAssertions;

internal class SkiaPrivateFontCollection : IDXPrivateFontCollection
{
    private readonly SkiaFontProvider fontProvider;
    public IEnumerable<IDXFontFamily> Families => fontProvider.Families;

    public SkiaPrivateFontCollection(SkiaFontProvider fontProvider)
    {
        this.fontProvider = fontProvider;
    }

    public IDXFontFamily FindFamily(string familyName)
    {
        return fontProvider.FindFamily(familyName);
    }

    public IEnumerable<DXFontInfo> GetFontsInfo()
    {
        return fontProvider.GetFontsInfo();
    }

    public DXFontFace MatchFaceByWin32Name(string win32Name, DXFontStyle style)
    {
        return fontProvider.MatchFaceByWin32Name(win32Name, style);
    }

    public void Dispose()
    {
    }


    /// <summary>
    /// Returns the provider's result for the added bytes unchanged.
    /// </summary>
    public string[] AddFont(byte[] fontFileData)
    {
        return fontProvider.AddFontSource(fontFileData);
    }
}
