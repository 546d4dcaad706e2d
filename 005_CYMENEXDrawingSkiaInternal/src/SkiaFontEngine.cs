/*
 * A Skia-backed font engine that builds font collections over SkiaFontProvider instances and picks
 * a fallback face for text the requested font cannot show. A local provider lives as long as the
 * engine and is disposed with it, while the global private collection wraps the provider held by
 * DXFontRepository. The fallback search asks the default Skia font manager, one code point at a
 * time, which typeface covers that character.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

using static CYMENEX.Drawing.Internal.DXAssertions;

internal class SkiaFontEngine : DXFontEngine
{
    /// <summary>
    /// Computed once per process and passed to the base constructor as the default family name.
    /// </summary>
    private static readonly string defaultFontFamily = CYMENEX.Data.Utils.PlatformHelpers.IsWindows ? "Arial" : "Liberation Sans";

    private readonly SkiaFontProvider localFonts = new();

    public SkiaFontEngine() : base(defaultFontFamily)
    {
    }

    /// <summary>
    /// Because this is an iterator, the temporary provider is created only when enumeration starts
    /// and is disposed when enumeration ends or is abandoned. Fonts loaded from bytes get a null
    /// file path in DXFontData.
    /// </summary>
    public override IEnumerable<DXFontData> CreateFontData(byte[] fontFile)
    {
        using var provider = new SkiaFontProvider();
        provider.AddFontSource(fontFile);

        foreach (var info in provider.GetFontsInfo())
        {
            yield return new DXFontData(null, info);
        }
    }

    /// <summary>
    /// Same as the byte-array overload, except that each DXFontData records the path it was loaded
    /// from.
    /// </summary>
    public override IEnumerable<DXFontData> CreateFontData(string fontFile)
    {
        using var provider = new SkiaFontProvider();
        provider.AddFontSource(fontFile);

        foreach (var info in provider.GetFontsInfo())
        {
            yield return new DXFontData(fontFile, info);
        }
    }

    protected override IDXFontCollection CreateGlobalPrivateFontCollection()
    {
        return new SkiaPrivateFontCollection(DXFontRepository.Instance.GetFontProvider<SkiaFontProvider>());
    }

    protected override IDXFontCollection CreateSystemFontCollection()
    {
        return new SkiaSystemFontCollection();
    }

    protected override IDXPrivateFontCollection CreateLocalPrivateFontCollection()
    {
        return new SkiaPrivateFontCollection(localFonts);
    }

    /// <summary>
    /// The base is disposed first, then the local provider that backs the collections made by
    /// CreateLocalPrivateFontCollection.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        localFonts.Dispose();
    }

    public override DXFontFace GetFallbackFont(StringView str, DXFontDescriptor font)
    {
        //this code tries to exclude tofu from results, but may also suggest font already in use

        //1) First step - search for chars surved by other fonts
        {
            // First pass: for each code point, find a typeface that covers it, and accept the
            // matching face only if it covers the whole string. A rejected face is disposed before
            // the next character is tried.
            var profiler = new Utf32Enumerator(str);
            foreach (var ch in profiler)
            {
                using var typeface = MatchChar(font, ch);
                if (typeface != null)
                {
                    var variant = MatchFontFace(SkiaConverter.GetFontDescriptor(typeface));
                    if (variant.HasCharacters(str))
                    {
                        return variant;
                    }

                    variant.Dispose();
                }
            }
        }

        //2) Second step - search for chars non-served by any font actually
        //This step allows us to have fallback on tofu chars inside fallback font
        {
            // Second pass: accepts the first covering typeface whose family name differs from the
            // requested one, compared ordinally, even if it lacks some characters. If neither pass
            // finds a face, for example when the string is all whitespace, the method returns
            // null.
            var profiler = new Utf32Enumerator(str);
            foreach (var ch in profiler)
            {
                using var typeface = MatchChar(font, ch);
                if ((typeface != null) && (!typeface.FamilyName.Equals(font.FamilyName, StringComparison.Ordinal)))
                {
                    return MatchFontFace(SkiaConverter.GetFontDescriptor(typeface));
                }
            }
        }

        return null;
    }

    private static SKTypeface MatchChar(DXFontDescriptor font, int ch)
    {
        //will prevent us from selecting fallback font for white spaces
        if (ch.IsBmpChar() && char.IsWhiteSpace((char)ch))
        {
            // Whitespace gets no fallback, so a space alone never switches fonts. Only BMP code
            // points are tested here.
            return null;
        }

        // Weight and stretch enum values are cast straight to Skia's integer scales. The null
        // argument passes no language hints to the match.
        return SKFontManager.Default.MatchCharacter(font.FamilyName, (int)font.Weight, (int)font.Stretch,
            font.Slant.ToSkFontStyleSlant(), null, ch);
    }
}
