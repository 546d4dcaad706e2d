/*
 * Works out the vertical pixel shift for subscript or superscript text, relative to the baseline
 * font, for a cell's vertical alignment. Baseline text shifts by 0. The font's own offset is then
 * corrected by ascent or descent differences, chosen by alignment.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public static class SubscriptSuperscriptOffsetCalculator {
        public static int CalculateSubscriptOrSuperScriptOffset(IActualRunFontInfo actualFont, XlVerticalAlignment alignment) {
            // The baseline check comes first, so baseline runs never call GetFontInfo.
            return actualFont.Script != XlScriptType.Baseline ? CalculateSubscriptOrSuperScriptOffset(actualFont.GetFontInfo(), actualFont.Script, alignment) : 0;
        }
        public static int CalculateSubscriptOrSuperScriptOffset(FontInfo fontInfo, XlScriptType script, XlVerticalAlignment alignment) {
            switch (script) {
                case XlScriptType.Baseline:
                    return 0;
                case XlScriptType.Superscript:
                    return CalculateSubscriptOrSuperScriptOffsetCore(fontInfo, alignment, fontInfo.SuperscriptOffset.Y);
                case XlScriptType.Subscript:
                    return CalculateSubscriptOrSuperScriptOffsetCore(fontInfo, alignment, fontInfo.SubscriptOffset.Y);
                default:
                    // Any other script value throws an internal exception. The return only
                    // satisfies the compiler.
                    Exceptions.ThrowInternalException();
                    return 0;
            }
        }
        public static int CalculateSubscriptOrSuperScriptOffsetCore(FontInfo fontInfo, XlVerticalAlignment alignment, int offset) {
            switch (alignment) {
                case XlVerticalAlignment.Center:
                    // Centers the script font within the baseline line, using half of the combined
                    // ascent and descent difference. Integer division truncates toward zero.
                    return offset - (fontInfo.BaselineFontInfo.Descent - fontInfo.BaselineFontInfo.AscentAndFree + fontInfo.AscentAndFree - fontInfo.Descent) / 2;
                case XlVerticalAlignment.Bottom:
                    // Bottom alignment lines up the descents.
                    return offset + fontInfo.Descent - fontInfo.BaselineFontInfo.Descent;
                default: //XlVerticalAlignment.Top, XlVerticalAlignment.Justify, XlVerticalAlignment.Distributed
                    // Top alignment lines up the ascent-plus-free space. With offset -5, script
                    // AscentAndFree 8 and baseline 12, the result is -5 - 8 + 12 = -1.
                    return offset - fontInfo.AscentAndFree + fontInfo.BaselineFontInfo.AscentAndFree;
            }
        }
    }
}
