/*
 * Wraps shared font data as a face that may simulate bold or oblique, and exposes its metrics,
 * character coverage, file bytes, measurement and shaping. The typeface, metrics and ranges come
 * straight from the shared data. The descriptor is rebuilt for each face so that a simulated style
 * reports Bold weight or Oblique slant. Measurement either shapes text through CrossPlatformShaper
 * or measures at em size, and scales font-unit values by font size over units per em. Dispose
 * releases nothing, and the shared data is not disposed by this class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SkiaSharp;

using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Internal.Fonts.CrossPlatform;

namespace CYMENEX.Drawing.Skia.Internal;

using static CYMENEX.Drawing.Internal.DXAssertions;

internal class SkiaFontFace: DXFontFace, IFontFace
{
    private readonly SkiaSharedFontData fontData;
    private readonly DXFontDescriptor descriptor;

    public SKTypeface Typeface => fontData.Typeface;

    public override string FamilyName => descriptor.FamilyName;
    public override DXFontWeight Weight => descriptor.Weight;
    public override DXFontStretch Stretch => descriptor.Stretch;
    public override DXFontStyleSlant Slant => descriptor.Slant;

    public override DXFontSimulations Simulations { get; }
    public override byte[] Panose => fontData.Panose;

    public override DXFontMetrics Metrics => fontData.Metrics;

    public override bool IsComplexScript => fontData.IsComplexScript;
    public override bool IsCjk => fontData.IsCjk;

    public SkiaFontFace(SkiaSharedFontData fontData, DXFontSimulations simulations)
    {
        this.fontData = fontData;

        // Simulation flags override only the weight and slant; the family name and stretch always
        // come from the shared data.
        var weight = simulations.HasFlag(DXFontSimulations.Bold) ? DXFontWeight.Bold : fontData.Weight;
        var slant = simulations.HasFlag(DXFontSimulations.Oblique) ? DXFontStyleSlant.Oblique : fontData.Slant;

        Simulations = simulations;
        descriptor = new(fontData.FamilyName, weight, slant, fontData.Stretch);
    }

    public int TTCIndex => fontData.TTCIndex;

    public override string GetWin32FamilyName()
    {
        return fontData.Win32FamilyName ?? FamilyName;
    }

    public override IDXShaper CreateShaper(IDXFontFallback fontFallback = null)
    {
        return new CrossPlatformShaper(this, CrossPlatformTextAnalyzer.Instance,
            fontData.CreateFontShaper(), fontFallback, fontData.HasKernTable);
    }

    public override IList<DXCharRange> GetFontCharacterRanges()
    {
        return fontData.CharacterRanges;
    }

    public override DXFontFileInfo GetFontFile()
    {
        // OpenStream also returns the collection index. The whole stream is read into an array
        // sized to its length.
        using var stream = fontData.Typeface.OpenStream(out int ttcIndex);
        var data = new byte[stream.Length];
        stream.Read(data, stream.Length);

        return new DXFontFileInfo(ttcIndex, data);
    }

    public override float MeasureCharacterWidth(char character, float fontSize)
    {
        using var paint = new SKPaint();
        paint.Typeface = fontData.Typeface;
        // Measuring at a text size equal to units per em gives the width in font units, which is
        // then scaled to fontSize. For example, an advance of 1139 at 2048 units per em and size
        // 12 gives 1139*12/2048, about 6.67.
        paint.TextSize = (float)fontData.Typeface.UnitsPerEm;

        var result = paint.MeasureText(character.ToString()) * fontSize / fontData.Typeface.UnitsPerEm;
        return result;
    }

    public override SizeF MeasureString(string text, float fontSize)
    {
        var metrics = Metrics;

        var fontDivider = (float)fontData.Typeface.UnitsPerEm;
        var fontMultiplier = fontSize / fontDivider;

        using var shaper = CreateShaper(null);

        // Text is shaped left to right with kerning. The width is the sum of the cluster widths,
        // and the height is the em line spacing scaled by fontSize/unitsPerEm; for example, 2355
        // units at 2048 units per em and size 10 gives about 11.5.
        var clusters = shaper.ShapeText(text, rtl: false, fontSize * 1.0f, useKerning: true);
        var measureWidth = CalculateWidth(clusters);

        return new SizeF(measureWidth, metrics.EmLineSpacing * fontMultiplier);
    }
    
    private static float CalculateWidth(Span<DXCluster> span)
    {
        float result = 0.0f;
        foreach(var c in span)
        {
            result += c.Width;
        }
        return result;
    }

    /// <summary>
    /// An empty string counts as fully covered. Glyph id 0 is the missing-glyph index, so any zero
    /// means at least one character is not in the font. A null or empty glyph array also returns
    /// false.
    /// </summary>
    public override bool HasCharacters(StringView str)
    {
        if (str.Length == 0)
            return true;

        using var paint = new SKPaint();
        paint.Typeface = Typeface;

        // Only the slice starting at Offset with length Length is checked, not the whole source
        // string.
        var glyphs = paint.GetGlyphs(str.Source.AsSpan(str.Offset, str.Length));

        if (glyphs == null || glyphs.Length == 0)
            return false;

        foreach (ushort glyph in glyphs)
        {
            if (glyph == 0)
                return false;
        }

        return true;
    }

    public override void Dispose()
    {
    }
}
