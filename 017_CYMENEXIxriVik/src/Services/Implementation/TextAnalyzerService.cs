/*
 * Splits a paragraph's text into bidirectional runs. On Windows the cross-platform service hands
 * the work to DirectWrite, as the DirectWrite service always does. Elsewhere it runs its own bidi
 * analyzer and post-processes the runs only when right-to-left text is found. TryShape returns
 * glyph widths for a string, or null when shaping is not possible.
 */
using CYMENEX.Data.Utils;
using CYMENEX.DirectWrite;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Internal.Fonts.CrossPlatform;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Unicode.TextAnalyzer;
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.IxriVik.Services.Implementation {
    #region CrossPlatformTextAnalyzerService
    public class CrossPlatformTextAnalyzerService : ITextAnalyzerService {
        static readonly bool isWindows = PlatformHelpers.IsWindows;

        #region ITextAnalyzerService Members
        public TextAnalyzerResult Analyze(TextExtractor extractor, bool rtlParagraph) {
            if (isWindows)
                return DWriteTextAnalyzer.Analyze(extractor, rtlParagraph);

            IList<AnalyzerTextRun> analyzerResult = new List<AnalyzerTextRun>();

            // Nullable so PotentiallyHasRtl is computed at most once. The short-circuit skips it
            // when rtlParagraph is true, and it is evaluated later only if needed.
            bool? potentiallyHasRtl = null;
            if (rtlParagraph || (potentiallyHasRtl = extractor.PotentiallyHasRtl()).Value) {
                bool hasRtl = false;
                // Without an explicit RTL paragraph, the first run's direction decides the base
                // direction passed to the bidi analyzer.
                if (!rtlParagraph)
                    rtlParagraph |= extractor.FirstRunIsRtl;
                foreach (var run in CrossPlatformBidiAnalyzer.GetBidiRuns(extractor.GetText(), rtlParagraph)) {
                    // An odd bidi level marks a right-to-left run, e.g. level 1 or 3.
                    if ((run.BidiLevel & 0x1) == 1)
                        hasRtl = true;
                    analyzerResult.Add(new AnalyzerTextRun(run.StartIndex, run.EndIndex, run.BidiLevel));
                }
                hasRtl |= potentiallyHasRtl ?? extractor.PotentiallyHasRtl();
                // When no RTL is found, the raw runs are returned with the flag false.
                if (hasRtl) {
                    analyzerResult = AnalyzerTextRunExt.MergeByBidiLevels(analyzerResult);
                    analyzerResult = AnalyzerTextRunExt.SplitByPunctuation(analyzerResult, extractor.GetText());
                    analyzerResult = analyzerResult.CollapseMarkedPositions(extractor.GetMarkedPositions()).ToList();
                    return new TextAnalyzerResult(analyzerResult, true);
                }
            }
            return new TextAnalyzerResult(analyzerResult, false);
        }

        /// <summary>
        /// Only a CrossPlatformFontInfo that has an internal font can be shaped.
        /// </summary>
        public virtual GlyphWidths TryShape(string str, FontInfo fontInfo) {
            try {
                CrossPlatformFontInfo cpFontInfo = fontInfo as CrossPlatformFontInfo;
                if (cpFontInfo == null)
                    return null;
                DXFontInternal internalFont = cpFontInfo.InternalFont;
                if (internalFont == null)
                    return null;
                var shapedGlyphsInfo = internalFont.GetShapedGlyphsInfo(str);
                return new GlyphWidths(shapedGlyphsInfo.Clusters, shapedGlyphsInfo.Widths);
            } catch {
                return null;
            }
        }
        #endregion
    }
    #endregion

    #region DWriteTextAnalyzerService
    public class DWriteTextAnalyzerService : ITextAnalyzerService {

        #region ITextAnalyzerService Members
        public TextAnalyzerResult Analyze(TextExtractor extractor, bool rtlParagraph) {
            return DWriteTextAnalyzer.Analyze(extractor, rtlParagraph);
        }

        public virtual GlyphWidths TryShape(string str, FontInfo fontInfo) {
            return AnalyzeBidiText.TryShape(str, fontInfo);
        }
        #endregion
    }
    #endregion
}
