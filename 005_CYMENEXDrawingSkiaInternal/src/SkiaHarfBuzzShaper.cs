/*
 * Shapes one text run with HarfBuzz and turns the resulting glyph buffer into DXCluster values at
 * the run's font size. ShapeRun loads the run's UTF-16 text, sets the direction from the bidi
 * level and the script from the run, and shapes with kerning switched on or off. It reverses the
 * buffer for right-to-left runs, then passes it to ShaperClusterBuilder. A builder holds the run,
 * the buffer and the scale for a single conversion.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using HarfBuzzSharp;

using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Internal.Fonts.CrossPlatform;

namespace CYMENEX.Drawing.Skia.Internal;

using static CYMENEX.Drawing.Internal.DXAssertions;

internal partial class SkiaHarfBuzzShaper : ICrossPlatformShaper
{
    /// <summary>
    /// Shared static feature lists that set the OpenType kern feature to 0 or 1 across the whole
    /// buffer.
    /// </summary>
    private static readonly Feature[] kerningOff = [new Feature(Tag.Parse("kern"), 0)];
    private static readonly Feature[] kerningOn = [new Feature(Tag.Parse("kern"), 1)];

    private partial class ShaperClusterBuilder
    {
        public static Span<DXCluster> BuildClusters(CrossPlatformTextRun run, HarfBuzzSharp.Buffer buffer, int unitsPerEm, float fontSize)
        {
            var builder = new ShaperClusterBuilder(run, buffer, unitsPerEm, fontSize);
            return builder.BuildClusters();
        }

        private readonly CrossPlatformTextRun run;
        private readonly int unitsPerEm;
        private readonly float fontSize;
        private readonly HarfBuzzSharp.Buffer buffer;

        private ShaperClusterBuilder(CrossPlatformTextRun run, HarfBuzzSharp.Buffer buffer, int unitsPerEm,
            float fontSize)
        {
            this.run = run;
            this.unitsPerEm = unitsPerEm;
            this.fontSize = fontSize;
            this.buffer = buffer;
        }

        /// <summary>
        /// Converts font units to the run's size; for example, 1024 units at 2048 units per em and
        /// size 12 gives 6. The switch has only a discard arm, so it always takes that formula.
        /// </summary>
        private float ConvertPosition(int position)
        {
            return unitsPerEm switch
            {
                _ => position / (float)unitsPerEm * fontSize,
            };
        }
    }

    private readonly Font font;
    private readonly int unitsPerEm;

    public SkiaHarfBuzzShaper(Font font, int unitsPerEm)
    {
        this.font = font;
        this.unitsPerEm = unitsPerEm;
    }

    public Span<DXCluster> ShapeRun(CrossPlatformTextRun textRun, float fontSize, bool useKerning)
    {
        // The buffer is disposed when ShapeRun returns, so the cluster builder must finish reading
        // it before then.
        using var buffer = new HarfBuzzSharp.Buffer();
        buffer.AddUtf16(textRun.Text.GetText());
        // Odd bidi levels such as 1 or 3 are right-to-left; even levels are left-to-right.
        var isRTL = textRun.BidiLevel % 2 != 0;

        buffer.Direction = isRTL ? HarfBuzzSharp.Direction.RightToLeft : HarfBuzzSharp.Direction.LeftToRight;
        buffer.Script = Script.Parse(textRun.Script);

        font.Shape(buffer, useKerning ? kerningOn : kerningOff);
        // HarfBuzz emits right-to-left glyphs in visual order. Reversing the buffer puts the
        // clusters in increasing order, as they are for left-to-right runs.
        if (isRTL)
            buffer.Reverse();

        var clusters = ShaperClusterBuilder.BuildClusters(textRun, buffer, unitsPerEm, fontSize);

        return clusters;
    }

    public void Dispose()
    {
    }
}
