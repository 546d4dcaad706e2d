/*
 * Lays out and paints multi-line text onto a Win32 device context, using per-character x positions
 * taken from a Uniscribe-analysed string. DrawText builds those positions with CreateCharInfos and
 * splits the text at CR and LF into document lines. Each line is wrapped into width-limited
 * sublines by PopulateSubLineListCore and measured by CalculateSubLineListInfo; the total is
 * capped at what fits vertically, and the last visible subline is trimmed. Highlight rectangles
 * come from GetRangeBounds, and sublines are drawn through DrawTextCore and DrawCore, with a
 * second pass clipped to the highlights when the highlight fore color differs. The device
 * context's clip region is saved, narrowed and restored around all drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Paint;

namespace CYMENEX.XtraEditors.TextEditController
{
    public class DocumentTextLayoutHelper
    {
        /// <summary>
        /// One source line between breaks. SubLines comes from PopulateSubLineListCore and can hold
        /// more slots than are in use, so SubLineCount says how many entries are real. SubLineCount
        /// can also be lower than the number wrapped when the line was cut to fit the bounds
        /// height.
        /// </summary>
        class DocumentLineInfo
        {
            public DocumentSubLineInfo[] SubLines { get; set; }
            public int SubLineCount { get; set; }
        }

        /// <summary>
        /// Win32 GetClipBox returns this value when the clip area is a single rectangle, which lets
        /// GetClipRgn rebuild it as a rectangular region.
        /// </summary>
        static readonly int SIMPLEREGION = 2;
        /// <summary>
        /// The single horizontal-ellipsis character. Trimming appends it, CalcEllipsisWidth
        /// measures it, and DrawTextCore re-adds it to sublines marked UseEllipsis.
        /// </summary>
        public static readonly string EllipsisChar = ((char)0x2026).ToString();

        /// <summary>
        /// uniString must be analysed for this same text, because CreateCharInfos queries its x
        /// position for every index. ranges and e.Ranges are read with the same index j, so
        /// e.Ranges needs at least ranges.Length entries.
        /// </summary>
        public static void DrawText(string text, Rectangle bounds, UniscribeString uniString, bool isRightToLeft, IntPtr hdc, 
            StringFormat format, MultiColorDrawStringParams e, CharacterRange[] ranges) {
            int textLength = text.Length;
            LineCharInfo[] charInfos = CreateCharInfos(text, uniString);
            int subLineCount;
            // Every subline row uses this one height, both for vertical placement here and for the
            // highlight rectangles.
            int height = uniString.GetSize().Height;
            bool lineCountLimited;

            List<DocumentLineInfo> lines = CreateDocumentLines(hdc, text, charInfos, textLength, bounds, height, format, isRightToLeft, out subLineCount, out lineCountLimited);
            int y;
            // Picks the top of the first row. Example for Center: bounds.Y 10, Height 100, row
            // height 16 and 3 sublines give 10 + (100 - 48) / 2 = 36; Far gives 110 - 48 = 62.
            // When the lines were cut to fit, the text fills the area, so Center starts at the
            // top.
            switch (format.LineAlignment) {
                case StringAlignment.Center:
                    if (lineCountLimited) {
                        y = bounds.Y;
                    }
                    else {
                        y = bounds.Y + (bounds.Height - (height * subLineCount)) / 2;
                    }
                    break;
                case StringAlignment.Far:
                    y = bounds.Bottom - subLineCount * height;
                    break;
                default:
                    y = bounds.Y;
                    break;
            }
            StringAlignment alignment = format.Alignment;
            // The last non-highlighted entry in e.Ranges supplies the normal fore color, and the
            // last highlighted entry supplies both highlight colors. Any color with no matching
            // entry stays Color.Empty.
            Color mainForeColor = Color.Empty, mainHighLightForeColor = Color.Empty; Color mainHighLightBackColor = Color.Empty;
            for (int j = 0; j < e.Ranges.Count; j++) {
                CharacterRangeWithFormat range = e.Ranges[j];
                if (range.Highlighted) {
                    mainHighLightForeColor = range.ForeColor;
                    mainHighLightBackColor = range.BackColor;
                }
                else {
                    mainForeColor = range.ForeColor;
                }
            }
            // The drawing clip is the intersection of bounds with the existing clip, so text never
            // spills outside either. oldClipRgn is reselected in the finally block.
            IntPtr oldClipRgn = GetClipRgn(hdc);
            IntPtr mainClipRgn = NativeMethods.CreateRectRgn(bounds);
            NativeMethods.CombineRgn(mainClipRgn, mainClipRgn, oldClipRgn, NativeMethods.RGN_AND);
            NativeMethods.SelectClipRgn(hdc, mainClipRgn);
            List<RectangleF> highlightRects = null;
            try
            {                
                // Text is anchored to the right edge for left-to-right Far or right-to-left Near
                // alignment. textXPos is the anchor that CheckPosition measures from.
                bool farTextPos = (!isRightToLeft && alignment == StringAlignment.Far) || (isRightToLeft && alignment == StringAlignment.Near);
                int textXPos = farTextPos ? bounds.Right : bounds.X;
                for (int j = 0; j < ranges.Length; j++) {
                    if (e.Ranges[j].Highlighted) {
                        CharacterRange range = ranges[j];
                        List<RectangleF> rangeBounds = GetRangeBounds(hdc, lines, text, charInfos, range.First, range.First + range.Length, y, height, 
                            isRightToLeft, ToHorzAlignment(alignment), farTextPos, textXPos, bounds.Width);
                        // If the highlight fore color equals the normal one, a single text pass is
                        // enough, so the background is filled now, before the text. Otherwise the
                        // rectangles are collected for the second pass below.
                        if (mainHighLightForeColor != mainForeColor) {
                            if (highlightRects == null) {
                                highlightRects = new List<RectangleF>();
                            }
                            highlightRects.AddRange(rangeBounds);
                        }
                        else {
                            FillHighlight(hdc, mainHighLightBackColor, rangeBounds);
                        }
                    }
                }
                // First pass: every subline is drawn in the normal fore color on top of any
                // highlight already filled.
                DrawTextCore(text, bounds, isRightToLeft, hdc, subLineCount, lines, y, height, alignment, mainForeColor);
                if (highlightRects == null)
                    return;
                //draw text as selected 
                IntPtr highlightClip = NativeMethods.CreateRectRgn(0, 0, 0, 0);
                for (int j = 0; j < highlightRects.Count; j++) {
                    IntPtr rectRgn = NativeMethods.CreateRectRgn(Rectangle.Round(highlightRects[j]));
                    NativeMethods.CombineRgn(highlightClip, highlightClip, rectRgn, NativeMethods.RGN_OR);
                    NativeMethods.DeleteObject(rectRgn);
                }
                NativeMethods.CombineRgn(highlightClip, highlightClip, mainClipRgn, NativeMethods.RGN_AND);
                NativeMethods.SelectClipRgn(hdc, highlightClip);
                NativeMethods.DeleteObject(highlightClip);
                // Covers the first-pass glyphs inside the highlights with the back color, then
                // redraws them in the highlight fore color.
                FillHighlight(hdc, mainHighLightBackColor, highlightRects);
                DrawTextCore(text, bounds, isRightToLeft, hdc, subLineCount, lines, y, height, alignment, mainHighLightForeColor);
            }
            finally {
                // Runs on every exit, including the early return when there is no second pass,
                // restoring the caller's clip and freeing both region handles.
                NativeMethods.SelectClipRgn(hdc, oldClipRgn);
                NativeMethods.DeleteObject(mainClipRgn);
                NativeMethods.DeleteObject(oldClipRgn);
            }
        }
        /// <summary>
        /// Returns a new region handle that the caller must delete. Win32 GetClipRgn returns 1 only
        /// when an explicit clip region exists. Otherwise a single-rectangle clip box from
        /// GetClipBox is turned into a region, and in any other case the empty 0,0,0,0 region is
        /// returned.
        /// </summary>
        static IntPtr GetClipRgn(IntPtr hdc) {
            IntPtr rgn = NativeMethods.CreateRectRgn(0, 0, 0, 0);
            NativeMethods.RECT clipRect;
            int result = NativeMethods.GetClipRgn(hdc, rgn);
            if (result != 1) {
                if (NativeMethods.GetClipBox(hdc, out clipRect) == SIMPLEREGION) {
                    NativeMethods.DeleteObject(rgn);
                    rgn = NativeMethods.CreateRectRgn(clipRect.Left, clipRect.Top, clipRect.Right, clipRect.Bottom);
                }
            }
            return rgn;
        }
        /// <summary>
        /// Returns true only when the text was shortened; result and lineWidth then hold the
        /// shortened text and its pixel width. A null chars array yields false with an empty
        /// result. EllipsisPath goes to path trimming, and every other mode goes to
        /// ProcessEllipsisTrimming.
        /// </summary>
        public static bool ProcessTrimming(string text, LineCharInfo[] chars, int startChar, int maxWidth, int ellipsisWidth,
            StringTrimming trimming, out string result, out int lineWidth) {
            result = string.Empty;
            lineWidth = 0;
            if (chars == null)
                return false;
            if (trimming == StringTrimming.EllipsisPath)
                return ProcessPathTrimming(text, chars, startChar, maxWidth, ellipsisWidth, out result, out lineWidth);
            else
                return ProcessEllipsisTrimming(text, chars, startChar, maxWidth, ellipsisWidth, trimming, out result, out lineWidth);
        }
        /// <summary>
        /// Walks forward from startChar, adding the width of each distinct glyph position, and
        /// remembers in spaceIdx the last cut point that still leaves room for the ellipsis.
        /// Example in character mode, with maxWidth 50, ellipsisWidth 10 and 8-pixel chars: after 5
        /// chars the sum is 40, so spaceIdx is 5. The 6th char brings it to 48, which is too wide
        /// to leave ellipsis room. The 7th brings it to 56, which overflows, so the result is the
        /// first 5 chars plus the ellipsis. Returns false when the whole text fits.
        /// </summary>
        static bool ProcessEllipsisTrimming(string text, LineCharInfo[] chars, int startChar, int maxWidth, int ellipsisWidth, 
            StringTrimming trimming, out string result, out int lineWidth) {            
            result = string.Empty;
            lineWidth = 0;
            bool useEllipsis = trimming == StringTrimming.EllipsisCharacter || trimming == StringTrimming.EllipsisWord;
            bool isSpaceMode = trimming == StringTrimming.EllipsisWord || trimming == StringTrimming.Word;
            LineCharInfo prevInfo = new LineCharInfo();
            int length = chars.Length;
            int curWidth = 0;
            int spaceIdx = -1;
            bool spaceMode = false;
            // The scan covers at most text.Length characters, so text.Substring below stays in
            // range.
            length = Math.Min(length, startChar + text.Length);
            for (int index = startChar; index < length; index++) {
                LineCharInfo charInfo = chars[index];
                // A character whose leading and trailing positions repeat the previous one, such
                // as a later code unit of the same cluster, adds no width and is skipped.
                if ((prevInfo.Trailing != charInfo.Trailing) || (prevInfo.Leading != charInfo.Leading)) {
                    prevInfo = charInfo;
                    int charWidth = Math.Abs(prevInfo.Trailing - prevInfo.Leading);
                    curWidth += charWidth;
                    if (curWidth > maxWidth) {
                        // spaceIdx is an absolute index, so subtracting startChar makes it an
                        // offset into text. A value of 0 or less keeps no characters, leaving only
                        // the ellipsis in ellipsis modes.
                        string res = spaceIdx - startChar <= 0 ? string.Empty : text.Substring(0, spaceIdx - startChar);
                        lineWidth = curWidth - charWidth;
                        if (useEllipsis) {
                            res += EllipsisChar;
                            lineWidth += ellipsisWidth;
                        }
                        result = res;
                        return true;
                    }
                    else if (curWidth <= maxWidth - ellipsisWidth) {
                        // In word modes, a whitespace becomes the cut point (the space itself is
                        // dropped), and later non-space chars do not move it. Until the first
                        // whitespace, the cut follows each char as in character mode.
                        if (isSpaceMode) {
                            if (charInfo.IsWhiteSpace) {
                                spaceIdx = index;
                                spaceMode = true;
                            }
                            else if (!spaceMode) {
                                spaceIdx = index + 1;
                            }
                        }
                        else {
                            spaceIdx = index + 1;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Keeps the end of a path and as much of the start as fits, joined by an ellipsis. The
        /// scan indexes chars from startChar and text relative to startChar.
        /// </summary>
        static bool ProcessPathTrimming(string text, LineCharInfo[] chars, int startChar, int maxWidth, int ellipsisWidth, out string result, out int lineWidth) {
            int length = chars.Length;
            length = Math.Min(length, startChar + text.Length);
            LineCharInfo prevInfo = new LineCharInfo();
            int curWidth = 0, backStartIdx = startChar;
            int index = 0; // Index for the string that begins at the end. 
            // Scans backwards to size the kept tail. It stops once tail plus ellipsis reaches
            // maxWidth, or when the next character is Path.DirectorySeparatorChar, so for a path
            // like C:\dir\file.txt the tail starts at the separator before file.txt.
            for (index = length - 1; index >= startChar; index--) {
                LineCharInfo charInfo = chars[index];
                if ((prevInfo.Trailing != charInfo.Trailing) || (prevInfo.Leading != charInfo.Leading)) {
                    prevInfo = charInfo;
                    int charWidth = Math.Abs(prevInfo.Trailing - prevInfo.Leading);
                    curWidth += charWidth;
                    if ((curWidth + ellipsisWidth >= maxWidth) || (index < length - 1 && text[index + 1 - startChar] == Path.DirectorySeparatorChar))
                        break;
                    backStartIdx = index;
                }
            }
            // The tail fits with room to spare, so as much of the front as fits is kept.
            // backEndIdx is the last front character kept.
            if (curWidth + ellipsisWidth < maxWidth) {
                int curWidthBegin = 0, backEndIdx = startChar;
                prevInfo = new LineCharInfo();
                for (int j = startChar; j < length; j++) {
                    LineCharInfo charInfo = chars[j];
                    if ((prevInfo.Trailing != charInfo.Trailing) || (prevInfo.Leading != charInfo.Leading)) {
                        prevInfo = charInfo;
                        int charWidth = Math.Abs(prevInfo.Trailing - prevInfo.Leading);
                        curWidthBegin += charWidth;
                        if (curWidthBegin + curWidth + ellipsisWidth >= maxWidth) {
                            curWidthBegin -= charWidth; // Backup if we are going over the limit
                            break;
                        }
                        backEndIdx = j;
                    }
                }
                // When the kept front reaches or passes the tail start, nothing needs removing, so
                // the original text is returned with false.
                if (backEndIdx < backStartIdx) {
                    result = text.Substring(0, backEndIdx + 1 - startChar) + EllipsisChar + text.Substring(backStartIdx - startChar);
                    lineWidth = curWidthBegin + curWidth + ellipsisWidth;
                    return true;
                }
                else {
                    result = text;
                    lineWidth = 0;
                    return false;
                }
            }
            else {
                // The tail alone is too wide. Characters are taken alternately from the front and
                // the back against one shared width budget until either would overflow. If no back
                // character fits, backStartIdx stays -1 and the result ends with the ellipsis.
                int curWidthBegin = 0, backEndIdx = startChar;
                backStartIdx = -1;
                prevInfo = new LineCharInfo();
                LineCharInfo prevInfoBackEnd = new LineCharInfo();
                for (int i = startChar, j = length - 1; i < j; i++, j--) {
                    LineCharInfo charInfo = chars[i];
                    LineCharInfo charInfoBackEnd = chars[j];
                    if ((prevInfo.Trailing != charInfo.Trailing) || (prevInfo.Leading != charInfo.Leading)) {
                        prevInfo = charInfo;
                        int charWidth = Math.Abs(prevInfo.Trailing - prevInfo.Leading);
                        curWidthBegin += charWidth;
                        if (curWidthBegin + ellipsisWidth < maxWidth) {
                            backEndIdx = i;
                        }
                        else {
                            curWidthBegin -= charWidth;
                            break;
                        }
                    }
                    if ((prevInfoBackEnd.Trailing != charInfoBackEnd.Trailing) || (prevInfoBackEnd.Leading != charInfoBackEnd.Leading)) {
                        prevInfoBackEnd = charInfoBackEnd;
                        int charWidth = Math.Abs(prevInfoBackEnd.Trailing - prevInfoBackEnd.Leading);
                        curWidthBegin += charWidth;
                        if (curWidthBegin + ellipsisWidth < maxWidth) {
                            backStartIdx = j;
                        }
                        else {
                            curWidthBegin -= charWidth;
                            break;
                        }
                    }
                }
                string end = (backStartIdx > -1) ? text.Substring(backStartIdx - startChar) : "";
                result = text.Substring(0, backEndIdx + 1 - startChar) + EllipsisChar + end;
                lineWidth = curWidthBegin + ellipsisWidth;
                return true;
            }
        }
        /// <summary>
        /// Width of the ellipsis in the font currently selected into hdc: the distance between the
        /// leading and trailing edge of its only character. The Uniscribe analysis is freed before
        /// returning.
        /// </summary>
        [SecuritySafeCritical]
        public static int CalcEllipsisWidth(IntPtr hdc) {            
            IntPtr ssa0 = UniscribeString.ScriptStringAnalyse(hdc, EllipsisChar, false, 0, 0);
            int ellipsisPos;
            UniscribeString.ScriptStringCPtoX(ssa0, 0, false, out ellipsisPos);
            int ellipsisPos2;
            UniscribeString.ScriptStringCPtoX(ssa0, 0, true, out ellipsisPos2);
            UniscribeString.ScriptStringFree(ref ssa0);
            return Math.Abs(ellipsisPos - ellipsisPos2);
        }

        /// <summary>
        /// Splits text into document lines at each CR or LF and wraps each to bounds.Width unless
        /// NoWrap is set. It stops once the number of rows that fit in bounds.Height is reached. LF
        /// is replaced by CR in a working copy, while sourceText keeps the original for CRLF
        /// detection. lineHeight must be nonzero.
        /// </summary>
        static List<DocumentLineInfo> CreateDocumentLines(IntPtr hdc, string text, LineCharInfo[] charInfos, int length,
            Rectangle bounds, int lineHeight, StringFormat format, bool isRightToLeft, out int subLineCount, out bool lineCountLimited) {
            List<DocumentLineInfo> result = new List<DocumentLineInfo>();
            string sourceText = text;
            text = text.Replace('\n', '\r');
            int textPos = 0;
            int prevLineIndex = 0;
            subLineCount = 0;
            DocumentSubLineInfo[] subLineList;
            // At least one row is allowed, even when bounds is shorter than a line. Example:
            // height 50 with 16-pixel rows gives 3.
            int lineCountArea = Math.Max(1, bounds.Height / lineHeight);
            bool noWrap = ((int)format.FormatFlags & (int)StringFormatFlags.NoWrap) != 0;
            var trimming = format.Trimming;
            bool trimmingUsed = trimming != StringTrimming.None;
            bool useEllipsis = trimming == StringTrimming.EllipsisCharacter || trimming == StringTrimming.EllipsisWord;
            int ellipsisWidth = useEllipsis ? CalcEllipsisWidth(hdc) : 0;
            lineCountLimited = false;
            while (true) {
                int index = text.IndexOf('\r', textPos);
                // A "\n" that sits right after a "\r" is skipped, so "\r\n" makes one break. The
                // index > 0 test keeps a separator at position 0 from being skipped.
                if (index > 0 && index == prevLineIndex && sourceText[index - 1] == '\r' && sourceText[index] == '\n') {
                    textPos++;
                    continue;
                }
                int subLineStringLength;
                // The end index is inclusive. For a broken line it is the index of the break
                // character; for the last line it is the last character of the text.
                int lastIndex = index == -1 ? length - 1 : index;
                // NoWrap uses int.MaxValue, so a line is never split.
                int subLineMaxWidth = noWrap ? int.MaxValue : bounds.Width;
                subLineList = PopulateSubLineListCore(null, charInfos, subLineMaxWidth, subLineMaxWidth, textPos, lastIndex,
                    0, out subLineStringLength);
                CalculateSubLineListInfo(subLineList, subLineStringLength, charInfos, isRightToLeft);
                subLineCount += subLineStringLength;
                // Drops the sublines that do not fit. Example: capacity 3, with 2 already used and
                // 2 more from this line, gives 4, so only 1 of this line's sublines is kept and
                // lineCountLimited is set.
                if (subLineCount > lineCountArea) {
                    subLineStringLength = subLineStringLength - (subLineCount - lineCountArea);
                    subLineCount = lineCountArea;
                    lineCountLimited = true;
                }
                result.Add(new DocumentLineInfo { SubLineCount = subLineStringLength, SubLines = subLineList });
                // The area is full, so the loop ends here. If trimming is set, the last visible
                // subline is trimmed first. A count of 0 or less means none of this line's
                // sublines are visible.
                if (subLineCount >= lineCountArea) {
                    if (!trimmingUsed || subLineStringLength <= 0)
                        break;
                    DocumentSubLineInfo subline = subLineList[subLineStringLength - 1];                    
                    // Read from the CR-substituted copy. The replacement is one character for one,
                    // so indices match the source text.
                    string sublineText = text.Substring(subline.StartIndex, subline.Length); int sublineTextWidth;
                    if (!ProcessTrimming(sublineText, charInfos, subline.StartIndex, bounds.Width, ellipsisWidth, trimming, out sublineText, out sublineTextWidth))
                        break;
                    // subline is the same object stored in the result list, so these changes
                    // affect drawing and hit testing.
                    subline.Length = sublineText.Length;
                    subline.Width = sublineTextWidth;
                    // Non-ellipsis trimming keeps only the shortened length and width. Ellipsis
                    // modes set UseEllipsis and drop the ellipsis from Length, because the trimmed
                    // string ends with EllipsisChar and DrawTextCore appends it again.
                    if (!useEllipsis) 
                        break;
                    subline.UseEllipsis = true;
                    subline.Length--;
                    break;
                }
                if (index == -1)
                    break;
                // prevLineIndex records where the next line starts, so an LF directly after a CR
                // is recognised and skipped at the top of the loop.
                textPos = index + 1;
                prevLineIndex = textPos;
            }
            return result;
        }
        static HorzAlignment ToHorzAlignment(StringAlignment alignment) {
            switch (alignment) {
                case StringAlignment.Far:
                    return HorzAlignment.Far;
                case StringAlignment.Center:
                    return HorzAlignment.Center;
                default:
                    return HorzAlignment.Near;
            }
        }
        /// <summary>
        /// Rectangles are rounded to whole pixels. A brush is created and deleted for each one.
        /// </summary>
        static void FillHighlight(IntPtr hdc, Color highlightBackColor, List<RectangleF> highlightRects)
        {
            foreach (var rect in highlightRects) {
                IntPtr hBrush = NativeMethods.CreateSolidBrush(highlightBackColor);
                var bounds = new NativeMethods.RECT(Rectangle.Round(rect));
                NativeMethods.FillRect(hdc, ref bounds, hBrush);
                NativeMethods.DeleteObject(hBrush);
            }
        }
        /// <summary>
        /// Draws rows in order from y, one per visible subline, analysing each subline's text
        /// separately and freeing the analysis afterwards. Example with bounds.X 0, Width 100 and a
        /// 60-pixel subline: Center gives x 20, and left-to-right Far gives 40. For right-to-left
        /// text, Far and Near swap edges.
        /// </summary>
        [SecuritySafeCritical]
        static void DrawTextCore(string text, Rectangle bounds, bool isRightToLeft, IntPtr hdc, int subLineCount, List<DocumentLineInfo> lines, 
            int y, int height, StringAlignment alignment, Color mainForeColor) {
            
            int curY = y;
            for (int j = 0; j < lines.Count; j++) {
                DocumentLineInfo line = lines[j];
                for (int sublineIndex = 0; sublineIndex < line.SubLineCount; sublineIndex++) {
                    DocumentSubLineInfo subLine = line.SubLines[sublineIndex];
                    string sublineText = text.Substring(subLine.StartIndex, subLine.Length);
                    if (subLine.UseEllipsis)
                        sublineText += EllipsisChar;
                    IntPtr ssa = UniscribeString.ScriptStringAnalyse(hdc, sublineText, isRightToLeft, bounds.Width, 0);
                    int x;
                    switch (alignment) {
                        case StringAlignment.Center:
                            x = bounds.X + (bounds.Width - subLine.Width) / 2;
                            break;
                        case StringAlignment.Far:
                            x = isRightToLeft ? bounds.X : bounds.Right - subLine.Width;
                            break;
                        default:
                            x = isRightToLeft ? bounds.Right - subLine.Width : bounds.X;
                            break;
                    }
                    Rectangle lineBounds = new Rectangle(x, curY, subLine.Width, height);
                    curY += height;
                    DrawCore(hdc, ssa, lineBounds, bounds, mainForeColor);
                    UniscribeString.ScriptStringFree(ref ssa);
                }
            }
        }

        /// <summary>
        /// Clips both the GDI device context and the GDI+ Graphics to the union of the rounded
        /// rectangles. The GDI region is selected while the hdc is held and released in finally,
        /// and the GDI+ clip is then replaced by the rectangle path. An empty list leaves clipping
        /// untouched.
        /// </summary>
        public virtual void SetClipRegion(GraphicsCache cache, List<RectangleF> rects) {
            int count = rects.Count;
            if (count == 0)
                return;
            IntPtr regionHandle = cache.Graphics.GetHdc();
            GraphicsPath path = new GraphicsPath();
            try {
                Rectangle rect = Rectangle.Round(rects[0]);
                IntPtr rgn = NativeMethods.CreateRectRgn(rect);
                path.AddRectangle(rect);
                for (int i = 1; i < count; i++) {
                    rect = Rectangle.Round(rects[i]);
                    path.AddRectangle(rect);
                    IntPtr rgnRect = NativeMethods.CreateRectRgn(rect);
                    NativeMethods.CombineRgn(rgn, rgn, rgnRect, NativeMethods.RGN_OR);
                    NativeMethods.DeleteObject(rgnRect);
                }
                NativeMethods.SelectClipRgn(regionHandle, rgn);
                NativeMethods.DeleteObject(rgn);
            }
            finally {
                cache.Graphics.ReleaseHdc(regionHandle);
            }
            cache.Graphics.SetClip(path);
            path.Dispose();
        }
        /// <summary>
        /// Background mode 1 is the Win32 TRANSPARENT mode, so only glyphs are painted and any
        /// highlight fill underneath stays visible. The analysed string is drawn at the top-left of
        /// destRectangle.
        /// </summary>
        [SecuritySafeCritical]
        static void DrawCore(IntPtr hdc, IntPtr ssa, Rectangle destRectangle, Rectangle clipRectangle, Color foreColor) {
            NativeMethods.SetBkMode(hdc, 1);
            UniscribeString.SetTextColor(hdc, ColorTranslator.ToWin32(foreColor));
            NativeMethods.RECT rect = new NativeMethods.RECT(destRectangle);
            int x = destRectangle.X;
            if (destRectangle.Width > destRectangle.Width) {
                IntPtr mainClipRgn = NativeMethods.CreateRectRgn(0, 0, 0, 0);
                NativeMethods.GetClipRgn(hdc, mainClipRgn);
                try {
                    IntPtr rgn = NativeMethods.CreateRectRgn(clipRectangle);
                    NativeMethods.CombineRgn(rgn, rgn, mainClipRgn, (int)RegionCombineMode.AND);
                    try {
                        NativeMethods.SelectClipRgn(hdc, rgn);
                        UniscribeString.ScriptStringOut(ssa, x, destRectangle.Y, 0, ref rect, 0, 0, false);
                    }
                    finally {
                        NativeMethods.DeleteObject(rgn);
                    }
                }
                finally {
                    NativeMethods.SelectClipRgn(hdc, mainClipRgn);
                    NativeMethods.DeleteObject(mainClipRgn);
                }
                return;
            }
            UniscribeString.ScriptStringOut(ssa, x, destRectangle.Y, 0, ref rect, 0, 0, false);
        }
        /// <summary>
        /// Converts absolute glyph positions into positions relative to the subline, caching them
        /// on subLine.CharInfos. Each edge is shifted by the subline's left extent, which is the
        /// smaller of Left and Right. Characters lying left of that extent, the ones
        /// CalculateSubLineListInfo counted in ExtraWidth, are shifted by ExtraWidth instead.
        /// Example: with Left 120 and Right 200, a char at 130..140 becomes 10..20.
        /// </summary>
        public static void CreateSublineCharInfos(string text, LineCharInfo[] charInfos, DocumentSubLineInfo subLine, bool isRightToLeft) {
            int count = subLine.Length;
            subLine.CharInfos = new DocumentCharInfo[count];
            int right, left;
            int start = Math.Min(subLine.Left, subLine.Right), startIndex = subLine.StartIndex;
            for (int i = 0; i < count; i++) {
                LineCharInfo info = charInfos[i + startIndex];
                right = info.Trailing;
                left = info.Leading;
                if (left >= start) {
                    right -= start;
                    left -= start;
                }
                else {
                    right -= subLine.ExtraWidth;
                    left -= subLine.ExtraWidth;
                }
                subLine.CharInfos[i] = new DocumentCharInfo { Leading = left, Trailing = right };
            }
            CorrectCharPosition(text, subLine, isRightToLeft);
        }
        /// <summary>
        /// Adjusts runs of whitespace, separator and punctuation characters at either end of the
        /// subline, as counted by GetLeftSpaceCount and GetRightSpaceCount. Characters in those
        /// runs are mirrored within the subline width; for example, with Width 100, edges 0 and 6
        /// become 100 and 94. All other characters move by the left run width and back by the right
        /// run width, with the signs reversed for right-to-left text.
        /// </summary>
        static void CorrectCharPosition(string text, DocumentSubLineInfo subLine, bool isRightToLeft) {
            DocumentCharInfo[] charInfos = subLine.CharInfos;
            int width;
            int left = GetLeftSpaceCount(text, subLine, charInfos, isRightToLeft, out width);
            int pos = isRightToLeft ? -width : width;
            int right = GetRightSpaceCount(text, subLine, charInfos, isRightToLeft, out width);
            int pos2 = isRightToLeft ? width : -width;
            if (right == 0 && left == 0)
                return;
            for (int i = 0; i < charInfos.Length; i++) {
                DocumentCharInfo info = charInfos[i];
                if (i < left || i >= (charInfos.Length - right)) {
                    charInfos[i].Trailing = subLine.Width - info.Trailing;
                    charInfos[i].Leading = subLine.Width - info.Leading;
                }
                else {
                    charInfos[i].Leading = info.Leading + pos + pos2;
                    charInfos[i].Trailing = info.Trailing + pos + pos2;
                }
            }
        }
        /// <summary>
        /// Counts the whitespace, separator and punctuation characters at the end of the subline
        /// and sums their widths, noting whether any of them has an edge at 0. The run is discarded
        /// when the subline holds no other characters. For left-to-right text it is kept only if
        /// some run character touches 0, and for right-to-left only if none does.
        /// </summary>
        static int GetRightSpaceCount(string text, DocumentSubLineInfo subLine, DocumentCharInfo[] charInfos, bool isRightToLeft, out int width) {
            int start = subLine.StartIndex, end = subLine.StartIndex + subLine.Length;
            width = 0;
            int count = 0;
            bool isAtZeroPos = false;
            bool contextIsText = false;
            for (int i = end - 1; i >= start; i--) {
                char ch = text[i];
                if (!(char.IsWhiteSpace(ch) || char.IsSeparator(ch) || char.IsPunctuation(ch))) {
                    contextIsText = true;
                    break;
                }
                DocumentCharInfo info = charInfos[i - start];
                int charWidth = Math.Abs(info.Trailing - info.Leading);
                width += charWidth;
                count++;
                if (info.Trailing == 0 || info.Leading == 0)
                    isAtZeroPos = true;
            }
            if (!contextIsText || isRightToLeft && isAtZeroPos || !isRightToLeft && !isAtZeroPos) {
                width = 0;
                count = 0;
            }
            return count;
        }
        public static int CheckPosition(float position, float lineWidth, bool isRightToLeft, HorzAlignment alignment, 
            bool isFarTextPos, int textXPos, int textAreaWidth) {
            float posX = isFarTextPos ? (float)textXPos - position : position + (float)textXPos;
            float offset = 0f;
            bool isCenter = alignment == HorzAlignment.Center;
            if (isCenter) {
                offset = (textAreaWidth - lineWidth) / 2;
            }
            if (offset <= 0)
                return (int)posX;
            posX += (isRightToLeft && !isCenter) ? -offset : offset;
            return (int)posX;
        }
        /// <summary>
        /// Collects the per-line rectangles. lineTop advances by each line's visible subline count
        /// times the font height, matching the rows DrawTextCore draws.
        /// </summary>
        static List<RectangleF> GetRangeBounds(IntPtr hdc, List<DocumentLineInfo> lines, string lineText, LineCharInfo[] lineChars, int startIndex,
            int endIndex, int lineTop, int fontHeight, bool isRightToLeft, HorzAlignment alignment, bool isFarTextPos, int textXPos, int textAreaWidth) {

            List<RectangleF> rects = new List<RectangleF>();
            for (int i = 0; i < lines.Count; i++) {
                DocumentLineInfo line = lines[i];
                List<RectangleF> lineRects = GetRangeBounds(hdc, line.SubLines, line.SubLineCount, lineText, lineChars, startIndex, endIndex, 
                    lineTop, fontHeight, isRightToLeft, alignment, isFarTextPos, textXPos, textAreaWidth);
                rects.AddRange(lineRects);
                lineTop += line.SubLineCount * fontHeight;
            }
            return rects;
        }
        /// <summary>
        /// Returns rectangles covering characters from startIndex up to, but not including,
        /// endIndex within the first lineCount sublines. A fully covered subline gives one
        /// rectangle of its whole width. Otherwise there is one rectangle per character, merged
        /// with the previous one when they touch on the same row.
        /// </summary>
        public static List<RectangleF> GetRangeBounds(IntPtr hdc, DocumentSubLineInfo[] subLineList, int lineCount, string lineText, 
            LineCharInfo[] lineChars, int startIndex, int endIndex, int lineTop, int fontHeight, bool isRightToLeft, HorzAlignment alignment, 
            bool isFarTextPos, int textXPos, int textAreaWidth) {
            List<RectangleF> result = new List<RectangleF>();
            RectangleF lastBoundsF = RectangleF.Empty;
            int curIndex = 0;
            for (int i = 0; i < lineCount; i++) {
                DocumentSubLineInfo info = subLineList[i];
                int charCount = info.Length;
                int lastCharIndex = info.StartIndex + charCount - 1;                
                // Sublines are ordered by StartIndex, so once one starts past the range end, none
                // of the later ones can overlap.
                if (endIndex < info.StartIndex)
                    break;
                // On an ellipsis subline, the range is clamped so it covers the ellipsis glyph at
                // lastCharIndex + 1. Example: StartIndex 0 and Length 10 give lastCharIndex 9, so
                // an endIndex of 15 becomes 11, covering indices 0 to 10 including the ellipsis.
                if (info.UseEllipsis) {
                    if (startIndex > lastCharIndex)
                        startIndex = lastCharIndex + 1;
                    if (endIndex - 1 > lastCharIndex)
                        endIndex = lastCharIndex + 2;
                }
                else {
                    if (startIndex > lastCharIndex || charCount == 0)
                        continue;
                }
                if (info.StartIndex >= startIndex && lastCharIndex < endIndex && charCount > 0) { 
                    int lineWidth = 0;
                    // For a far anchor, the subline width is passed so that CheckPosition
                    // subtracts it from the right anchor, giving the rectangle's left edge.
                    if (isFarTextPos)
                        lineWidth = info.Width;
                    lineWidth = CheckPosition(lineWidth, info.Width, isRightToLeft, alignment, isFarTextPos, textXPos, textAreaWidth);
                    RectangleF boundsF = new RectangleF(lineWidth, lineTop + i * fontHeight, info.Width, fontHeight);
                    result.Add(boundsF);
                    lastBoundsF = boundsF;
                    curIndex++;
                    continue;
                }
                int startVisibleIndex, endVisibleIndex;
                DocumentCharInfo[] charInfos;
                // The subline text plus the ellipsis is analysed again so the ellipsis gets its
                // own position. info is replaced by a subline starting at 0, so indices become
                // relative to the old subline start. With a zero hdc, the stored positions are
                // used without the ellipsis.
                if (info.UseEllipsis && hdc != IntPtr.Zero) {
                    string ellipsisText = lineText.Substring(info.StartIndex, info.Length) + EllipsisChar; LineCharInfo[] ellipsisChars;
                    using (TextRendererHelper helper = TextRendererHelper.Initialize(hdc, ellipsisText, isRightToLeft))
                        ellipsisChars = CreateCharInfos(ellipsisText, helper.uString);
                    startVisibleIndex = Math.Max(0, startIndex - info.StartIndex);
                    endVisibleIndex = Math.Max(0, Math.Min(endIndex - 1 - info.StartIndex, ellipsisChars.Length - 1));
                    info = new DocumentSubLineInfo(0, ellipsisChars.Length) { Width = info.Width + CalcEllipsisWidth(hdc) };
                    charInfos = GetCharInfo(ellipsisText, ellipsisChars, info, isRightToLeft);
                }
                else {
                    // Absolute indices are limited to this subline. charInfos is indexed relative
                    // to the subline start in the loop below.
                    startVisibleIndex = Math.Max(startIndex, info.StartIndex);
                    endVisibleIndex = Math.Min(endIndex - 1, lastCharIndex);
                    charInfos = GetCharInfo(lineText, lineChars, info, isRightToLeft);
                }
                for (int j = startVisibleIndex; j <= endVisibleIndex; j++) {
                    DocumentCharInfo charInfo = charInfos[j - info.StartIndex];
                    int wordStartPos = Math.Min(charInfo.Trailing, charInfo.Leading);
                    int wordLength = Math.Abs(Math.Max(charInfo.Trailing, charInfo.Leading) - wordStartPos);
                    // With a far anchor, distances are measured from the right edge, so the
                    // position is flipped within the subline width, less ExtraWidth.
                    if (isFarTextPos) {
                        wordStartPos = info.Width - wordStartPos - info.ExtraWidth;
                    }
                    wordStartPos = CheckPosition(wordStartPos, info.Width, isRightToLeft, alignment, isFarTextPos, textXPos, textAreaWidth);
                    var boundsF = new RectangleF(wordStartPos, lineTop + i * fontHeight, wordLength, fontHeight);
                    // Right-to-left characters can advance leftwards, so a new rectangle is merged
                    // whether it lies directly left of the last one (extending it leftwards) or
                    // directly right of it (widening the last one).
                    if (curIndex > 0 && boundsF.Y == lastBoundsF.Y) {
                        if (lastBoundsF.X == boundsF.Right) {
                            boundsF.Width += lastBoundsF.Width;
                            result[curIndex - 1] = boundsF;
                            lastBoundsF = boundsF;
                            continue;
                        }
                        if (boundsF.X == lastBoundsF.Right) {
                            lastBoundsF.Width += boundsF.Width;
                            result[curIndex - 1] = lastBoundsF;
                            continue;
                        }
                    }
                    result.Add(boundsF);
                    lastBoundsF = boundsF;
                    curIndex++;
                }
            }
            return result;
        }
        /// <summary>
        /// Forward counterpart of GetRightSpaceCount for the run at the start of the subline. The
        /// direction test is reversed: for left-to-right text the run is kept only if none of its
        /// characters touches 0, and for right-to-left only if one does.
        /// </summary>
        static int GetLeftSpaceCount(string text, DocumentSubLineInfo subLine, DocumentCharInfo[] charInfos, bool isRightToLeft, out int width) {
            int start = subLine.StartIndex, end = subLine.StartIndex + subLine.Length;
            width = 0;
            int count = 0;
            bool isAtZeroPos = false;
            bool contextIsText = false;
            for (int i = start; i < end; i++) {
                char ch = text[i];
                if (!(char.IsWhiteSpace(ch) || char.IsSeparator(ch) || char.IsPunctuation(ch))) {
                    contextIsText = true;
                    break;
                }
                DocumentCharInfo info = charInfos[i - start];
                int charWidth = Math.Abs(info.Trailing - info.Leading);
                width += charWidth;
                count++;
                if (info.Trailing == 0 || info.Leading == 0)
                    isAtZeroPos = true;
            }
            if (!contextIsText || (isRightToLeft && !isAtZeroPos || (!isRightToLeft && isAtZeroPos))) {
                width = 0;
                count = 0;
            }
            return count;
        }
        /// <summary>
        /// Queries the trailing and leading x of each UTF-16 index and stores their distance as
        /// Width. Whitespace is flagged, and tabs get a TabSpaceCount; for example, a first tab at
        /// index 3 gets 8 - (11 % 8) = 5. After each tab, tabCount grows by spaceToAdd - 1 and
        /// serves as both offset and modulus for later tabs.
        /// </summary>
        static LineCharInfo[] CreateCharInfos(string text, UniscribeString uniString) {
            int textLength = text.Length;
            LineCharInfo[] charInfos = new LineCharInfo[textLength];
            const int DEFAULT_TAB_LENGTH = 8;
            int tabCount = DEFAULT_TAB_LENGTH;
            for (int i = 0; i < textLength; i++) {
                char ch = text[i];
                LineCharInfo charInfo = new LineCharInfo();
                charInfo.Trailing = uniString.CPtoX(i, true);
                charInfo.Leading = uniString.CPtoX(i, false);
                charInfo.Width = Math.Abs(charInfo.Trailing - charInfo.Leading);
                if (Char.IsWhiteSpace(ch)) {
                    charInfo.IsWhiteSpace = true;
                    if (ch == '\t') {
                        int spaceToAdd = tabCount - (i + tabCount) % tabCount;
                        charInfo.TabSpaceCount = spaceToAdd;
                        tabCount += spaceToAdd - 1;
                    }
                }
                charInfos[i] = charInfo;
            }
            return charInfos;
        }
        /// <summary>
        /// Builds the subline's relative positions on the first request and returns the cached
        /// array while CharInfos stays set.
        /// </summary>
        public static DocumentCharInfo[] GetCharInfo(string text, LineCharInfo[] charInfos, DocumentSubLineInfo subLine, bool isRightToLeft) {
            var result = subLine.CharInfos;
            if (result == null) {
                CreateSublineCharInfos(text, charInfos, subLine, isRightToLeft);
                return subLine.CharInfos;
            }
            return result;
        }
        /// <summary>
        /// Wraps characters startIndex to endIndex (inclusive) into sublines, reusing the given
        /// array when it has endIndex - startIndex + 2 slots and updating existing entries in
        /// place. curWidth is an absolute limit on the running total and grows by maxWidth at each
        /// break; the first row may use a different limit. A nonzero forcedWidth gives every
        /// character that width instead of its measured position. Example with maxWidth 30 and
        /// 10-pixel chars for "ab cd": c overflows at 40, so the break falls at the space, giving
        /// sublines (0,2) and (3,2).
        /// </summary>
        public static DocumentSubLineInfo[] PopulateSubLineListCore(DocumentSubLineInfo[] subLineList, LineCharInfo[] charInfos, 
            int maxWidth, int firstLineMaxWidth, int startIndex, int endIndex, int forcedWidth, out int count) {
            if (subLineList == null || endIndex - startIndex + 2 > subLineList.Length)
                subLineList = new DocumentSubLineInfo[endIndex - startIndex + 2];
            count = 0;
            int spaceIndex = -1;
            int start = startIndex;
            int curWidth = firstLineMaxWidth, prevWidth = -1;
            int newWidth = 0;
            int prevSpaceWidth = -1, lastTotalWidth = 0;
            int width;
            int trailing = 0, leading, prevTrailing = -1, prevLeading = -1;
            LineCharInfo charInfo = new LineCharInfo();
            for (int i = startIndex; i <= endIndex; i++) {
                if (forcedWidth == 0) {
                    charInfo = charInfos[i];
                    width = charInfo.Width;
                    leading = charInfo.Leading;
                    trailing = charInfo.Trailing;
                    // A repeated glyph position, such as within a cluster, adds no width, and the
                    // running total is kept as it was.
                    if (leading == prevLeading && trailing == prevTrailing) {
                        newWidth = lastTotalWidth;
                        continue;
                    }
                    prevTrailing = trailing;
                    prevLeading = leading;
                }
                else {
                    width = forcedWidth;
                }
                lastTotalWidth = newWidth + width;
                if (charInfos != null && charInfo.IsWhiteSpace) {
                    spaceIndex = i;
                    prevSpaceWidth = lastTotalWidth;
                }
                if (lastTotalWidth > curWidth) {
                    count++;
                    var subLine = subLineList[count - 1];
                    bool isForceRow = firstLineMaxWidth != maxWidth && curWidth == firstLineMaxWidth;
                    // A narrower first row with no space seen so far becomes an empty subline, and
                    // the same character is scanned again against the full width.
                    if (isForceRow && spaceIndex == -1) {
                        if (subLine == null) {
                            subLineList[count - 1] = new DocumentSubLineInfo(start, 0);
                        }
                        else {
                            subLine.Update(start, 0);
                        }
                        curWidth = maxWidth;
                        i--;
                        continue;
                    }
                    else if (i == start) {
                        int forceRowValue = isForceRow ? 0 : 1;
                        if (subLine == null) {
                            subLineList[count - 1] = new DocumentSubLineInfo(start, forceRowValue);
                        }
                        else {
                            subLine.Update(start, forceRowValue);
                        }
                        curWidth = lastTotalWidth + maxWidth;
                        start = i + 1;
                        prevWidth = lastTotalWidth;
                        newWidth += width;
                    }
                    else if (spaceIndex != -1) {
                        if (subLine == null) {
                            subLineList[count - 1] = new DocumentSubLineInfo(start, spaceIndex - start);
                        }
                        else {
                            subLine.Update(start, spaceIndex - start);
                        }
                        i = spaceIndex;
                        newWidth = prevSpaceWidth;
                        start = i + 1;
                        curWidth = prevSpaceWidth + maxWidth;
                    }
                    else {
                        // With no space, the break falls before the current character, which is
                        // scanned again as the first character of the next row.
                        if (subLine == null) {
                            subLineList[count - 1] = new DocumentSubLineInfo(start, i - start);
                        }
                        else {
                            subLine.Update(start, i - start);
                        }
                        curWidth = prevWidth + maxWidth;
                        start = i;
                        i--;
                    }
                    spaceIndex = -1;
                    prevSpaceWidth = -1;
                }
                else {
                    prevWidth = lastTotalWidth;
                    newWidth += width;
                }
            }
            // Leftover characters form the final subline. count says how many entries are valid;
            // slots beyond it may hold stale sublines from a reused array.
            if (start <= endIndex) {
                count++;
                var subLine = subLineList[count - 1];
                if (subLine == null) {
                    subLineList[count - 1] = new DocumentSubLineInfo(start, endIndex + 1 - start);
                }
                else {
                    subLine.Update(start, endIndex + 1 - start);
                }
            }
            return subLineList;
        }
        /// <summary>
        /// For each of the first subLineCount sublines, sums the widths of distinct glyph positions
        /// into Width and finds the outermost edges. Characters lying at or left of the previous
        /// subline's starting edge go into ExtraWidth instead of the edges. prevInfo is not reset
        /// between sublines, so a first character repeating the previous subline's last position is
        /// skipped.
        /// </summary>
        public static void CalculateSubLineListInfo(DocumentSubLineInfo[] slineList, int subLineCount, LineCharInfo[] charInfos, 
            bool isRightToLeft) {
            int textBegin = 0;
            int width, start, end;
            int firstTextBegin = -1, textEnd, leading, trailing;
            LineCharInfo prevInfo = new LineCharInfo();
            for (int subLineIndex = 0; subLineIndex < subLineCount; subLineIndex++) {
                DocumentSubLineInfo subLine = slineList[subLineIndex];
                int totalWidth = 0;
                subLine.ExtraWidth = 0;
                textEnd = 0;
                start = int.MaxValue;
                width = 0;
                int charIndex = subLine.StartIndex;
                int endIndex = charIndex + subLine.Length;
                for (int index = charIndex; index < endIndex; index++) {
                    LineCharInfo charInfo = charInfos[index];
                    leading = charInfo.Leading;
                    trailing = charInfo.Trailing;
                    if ((leading != prevInfo.Leading) || (trailing != prevInfo.Trailing)) {
                        if (leading > trailing) {
                            width = leading;
                            end = trailing;
                        }
                        else {
                            width = trailing;
                            end = leading;
                        }
                        int charWidth = charInfo.Width;
                        totalWidth += charWidth;
                        prevInfo = charInfo;
                        if (index == charIndex) {
                            firstTextBegin = width;
                        }
                        else if (firstTextBegin >= textBegin && width <= textBegin) {
                            subLine.ExtraWidth += charWidth;
                            textEnd += charWidth;
                            continue;
                        }
                        if (width > textEnd)
                            textEnd = width;
                        if (end < start)
                            start = end;
                    }
                }
                subLine.Width = totalWidth;
                // If the last character's far edge is beyond the first one's, the text runs
                // rightwards and Left is the smaller edge; otherwise Left and Right are swapped.
                if (width > firstTextBegin) {
                    subLine.Left = start;
                    subLine.Right = textEnd;
                }
                else {
                    subLine.Left = textEnd;
                    subLine.Right = start;
                }
                // The smaller of the two edges is carried to the next subline as textBegin for the
                // ExtraWidth test.
                if (start > textEnd) {
                    textBegin = textEnd;
                }
                else {
                    textBegin = start;
                }
            }
        }
    }
}
