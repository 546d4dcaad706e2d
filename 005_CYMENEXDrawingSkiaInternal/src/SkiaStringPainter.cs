/*
 * Paints a string by laying it out into lines with DXLineFormatter, choosing a placement strategy
 * and handing glyphs to a subclass one run at a time. Subclasses supply the three hooks: BeginDraw
 * receives the strategy's clip rectangle first, AddGlyphRun is called for each run that has
 * drawable glyphs, and EndDraw comes last with the underline and strikeout segments, even when
 * drawing throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

internal abstract class SkiaStringPainter
{
    protected abstract void BeginDraw(RectangleF? clipRect);
    protected abstract void EndDraw(IEnumerable<DXStringLine> decorations, SKPaint paint);
    protected abstract void AddGlyphRun(ushort[] glyphIndices, SKPoint[] positions, SKPaint paint, SkiaFont font);

    public void DrawString(string s, SkiaFont font, SKPaint paint, RectangleF bounds, DXStringFormat dxFormat,
        bool justifyText=false)
    {
        DrawString(s, font, paint, bounds.Location, bounds.Size, dxFormat, justifyText);
    }

    public void DrawString(string s, SkiaFont font, SKPaint paint, PointF point, DXStringFormat dxFormat)
    {
        DrawString(s, font, paint, point, null, dxFormat, false);
    }

    private void DrawString(string? str, SkiaFont skiaFont, SKPaint paint, PointF location, SizeF? layoutSize,
        DXStringFormat dxFormat, bool justifyText)
    {
        // A null string draws nothing and calls none of the hooks.
        if (str == null) return;

        using var formatterFont = skiaFont.CreateFormatterFont();
        var lines = DXLineFormatter.FormatLines(str, layoutSize, formatterFont, dxFormat, new DXLineFormatterOptions(DXKerningMode.FontDefault,justifyText));

        DXStringPaintingStrategy strategy;

        // A missing or empty layout size places text relative to the point; otherwise the lines
        // are positioned inside the rectangle.
        if (layoutSize == null || layoutSize.Value.IsEmpty)
        {
            strategy = new DXStringPaintingAtPointStrategy(location, dxFormat, skiaFont.FontSize);
        }
        else
        {
            strategy = new DXStringPaintingInsideRectStrategy(new RectangleF(location, layoutSize.Value), dxFormat,
                skiaFont.FontSize);
        }

        DrawTextLines(lines, paint, skiaFont, strategy, false);
    }

    private void DrawTextLines(IReadOnlyList<DXTextLine> lines, SKPaint paint, SkiaFont font,
        DXStringPaintingStrategy strategy, bool textOriginBaseLine)
    {
        var lineDecorations = new List<DXStringLine>();

        BeginDraw(strategy.ClipRect);
        try
        {
            var lineDecorationsNeeded = font.Underline || font.Strikeout;

            var metrics = font.Metrics;
            // Metrics are in font design units; scaling by FontSize / UnitsPerEm converts them,
            // e.g. size 12 with 2048 units per em turns an ascent of 1900 into about 11.13. Abs
            // makes ascent and descent positive distances whatever sign the font uses.
            var scale = font.FontSize / metrics.UnitsPerEm;
            var emAscent = Math.Abs(metrics.EmAscent * scale);
            var emDescent = Math.Abs(metrics.EmDescent * scale);
            var emLineSpacing = Math.Abs(metrics.EmLineSpacing * scale);
            var lineCount = lines.Count;

            float firstLineY = strategy.GetFirstLineVerticalPosition(lineCount, emLineSpacing, emAscent, emDescent);

            var visibleLines = strategy.CalculateActualLineBounds(firstLineY, emLineSpacing, lineCount);

            // Adding the ascent moves firstLineY from the top of the line to its baseline, where
            // glyphs are placed; the only caller passes false.
            if (!textOriginBaseLine)
                firstLineY += emAscent;

            // The first visible line may not be line 0, so y is moved down to that line's position;
            // the loop itself adds the spacing for each following line.
            float y = firstLineY + emLineSpacing * visibleLines.FirstLineIndex;

            // The paint's own typeface is saved so fallback runs can swap it and the finally block
            // can put it back after each run.
            var textPaint = paint.Typeface;

            // LastLineIndex is exclusive.
            for (int idx = visibleLines.FirstLineIndex; idx < visibleLines.LastLineIndex; ++idx)
            {
                var line = lines[idx];
                float x = strategy.GetHorizontalPosition(line);

                foreach (var run in line)
                {
                    SkiaFont? runFont = null;
                    try
                    {
                        // A run assigned a fallback family gets a temporary SkiaFont sized from
                        // paint.TextSize, disposed in the finally block after the run is emitted.
                        if (run.FallbackFontFamily != null)
                        {
                            runFont = new SkiaFont(run.FallbackFontFamily, run.FallbackFontStyle,
                                paint.TextSize);
                            paint.Typeface = runFont.Typeface;
                        }

                        var runIndices = new List<ushort>();
                        var runPositions = new List<SKPoint>();

                        foreach (var cluster in run.Clusters)
                        {
                            foreach (var glyph in cluster.Glyphs)
                            {
                                // Glyph index 0 is not drawn, but its advance is still added so
                                // later glyphs keep their positions.
                                if (glyph.Index != 0)
                                {
                                    // The vertical offset is subtracted because y grows downward
                                    // in Skia, so a positive offset raises the glyph.
                                    runPositions.Add(new SKPoint(x + glyph.Offset.HorizontalOffset,
                                        y - glyph.Offset.VerticalOffset));
                                    runIndices.Add(glyph.Index);
                                }

                                x += glyph.Advance;
                            }
                        }

                        if (runIndices.Count > 0)
                            AddGlyphRun(runIndices.ToArray(), runPositions.ToArray(), paint, runFont ?? font);
                    }
                    finally
                    {
                        paint.Typeface = textPaint;
                        runFont?.Dispose();
                    }
                }

                y += emLineSpacing;

                if (lineDecorationsNeeded)
                {
                    // After the runs, x is the line's right end, so subtracting the width gives
                    // its left edge; ly is this line's baseline, the value y had before the
                    // increment above.
                    var startX = x - line.GetWidth();
                    var ly = firstLineY + emLineSpacing * idx;

                    if (font.FontStyle.HasFlag(FontStyle.Underline))
                    {
                        // The underline sits half the descent below the baseline.
                        var yPos = ly + emDescent / 2;
                        lineDecorations.Add(new DXStringLine(new PointF(startX, yPos), new PointF(x, yPos)));
                    }

                    if (font.FontStyle.HasFlag(FontStyle.Strikeout))
                    {
                        // The strikeout sits half the ascent above the baseline, shifted down by
                        // the full descent.
                        var yPos = ly - emAscent / 2 + emDescent;
                        lineDecorations.Add(new DXStringLine(new PointF(startX, yPos), new PointF(x, yPos)));
                    }
                }
            }
        }
        finally
        {
            // Runs even when painting throws, so the subclass can finish what BeginDraw started;
            // the decorations gathered so far are passed along.
            EndDraw(lineDecorations, paint);
        }
    }
}
