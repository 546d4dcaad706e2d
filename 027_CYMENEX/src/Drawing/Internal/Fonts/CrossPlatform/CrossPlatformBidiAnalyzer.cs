/*
 * Splits a paragraph into bidirectional runs with a UBiDi analyzer and returns each run's
 * inclusive start and end indices together with its embedding level.
 */
using CYMENEX.Drawing.Internal.Fonts.Interop;
using System.Collections.Generic;

namespace CYMENEX.Drawing.Internal.Fonts.CrossPlatform;

public static class CrossPlatformBidiAnalyzer
{
    public static IList<DXTextRun> GetBidiRuns(string text, bool isRTLParagraph)
    {
        var length = text.Length;

       using var analyzer = new UBiDi(length, 0);

        analyzer.SetPara(text, isRTLParagraph ? UBiDiLevel.RTL : UBiDiLevel.LTR);

        var paraDirection = analyzer.Direction;

        // Text that is all one direction becomes a single run over the whole string, with level 1
        // for RTL and 0 otherwise.
        if (paraDirection != UBiDiDirection.UBIDI_MIXED)
        {
            return new[] { new DXTextRun(0, length - 1, (byte)(paraDirection == UBiDiDirection.UBIDI_RTL ? 1 : 0)) };
        }

        UBiDiLevel level;
        int        nextStart = 0, limit;

        List<DXTextRun> items = new List<DXTextRun>();

        do
        {
            // The limit is exclusive, so the run ends at limit - 1; for example, limit 5 from
            // start 0 gives run 0–4, and the next run starts at 5.
            analyzer.GetLogicalRun(nextStart, out limit, out level);
            items.Add(new DXTextRun(nextStart, limit - 1, level.BidiLevel));
            nextStart = limit;
        } while (limit < length);

        return items;
    }
}
