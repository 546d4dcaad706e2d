/*
 * Splits a TextExtractor's text into bidi runs when the paragraph is right-to-left or the
 * extractor's RTL check passes. Runs are then merged by level, split at punctuation and collapsed
 * at marked positions, but only if RTL is confirmed. Otherwise the runs are returned as they are,
 * flagged false.
 */
using CYMENEX.DirectWrite;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CYMENEX.IxriVik.Unicode.TextAnalyzer {
    public static class DWriteTextAnalyzer {
        public static TextAnalyzerResult Analyze(TextExtractor extractor, bool rtlParagraph) {
            IList<AnalyzerTextRun> ftList = new List<AnalyzerTextRun>();
            bool? textMayHasRtl = null;
            // Because || short-circuits, textMayHasRtl is set only when rtlParagraph is false.
            if (rtlParagraph || (textMayHasRtl = extractor.PotentiallyHasRtl()).Value) {
                bool hasRtl = false;
                if (!rtlParagraph) {
                    rtlParagraph |= extractor.FirstRunIsRtl;
                }
                IEnumerable<TextAnalysisRun> txTR = AnalyzeBidiText.Analyze(extractor.GetText(), extractor.TextLength, rtlParagraph, null);
                foreach (var run in txTR) {
                    // An odd bidi level marks a right-to-left run, e.g. 1 or 3, while even levels
                    // such as 0 or 2 are left-to-right.
                    if ((run.BidiLevel & 0x1) == 1) {
                        hasRtl = true;
                    }
                    ftList.Add(new AnalyzerTextRun(run.StartPos, run.EndPos, run.BidiLevel));
                }
                if (!hasRtl) {
                    // With no odd level found, the extractor's check still decides, and it is
                    // rerun only if the short-circuit skipped it.
                    hasRtl = textMayHasRtl.HasValue ? textMayHasRtl.Value : extractor.PotentiallyHasRtl();
                }
                if (hasRtl) {
                    ftList = ftList.MergeByBidiLevels();
                    ftList = ftList.SplitByPunctuation(extractor.GetText());
                    ftList = ftList.CollapseMarkedPositions(extractor.GetMarkedPositions()).ToList();
                    return new TextAnalyzerResult(ftList, hasRtl);
                }
            }
            return new TextAnalyzerResult(ftList, false);
        }
    }

    static class TextExtractorExt {
        public static bool PotentiallyHasRtl(this string text) {
            for (int i = 0; i < text.Length; i++) {
                if (CharTable.IsRtlChar(text[i])) {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static char GetLastOrZero(this string text) {
            // Null or empty text yields '\0' rather than throwing.
            return (text == null || text.Length == 0) ? '\0' : text[text.Length - 1];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static char GetFirstOrZero(this string text) {
            return (text == null || text.Length == 0) ? '\0' : text[0];
        }
    }
}
