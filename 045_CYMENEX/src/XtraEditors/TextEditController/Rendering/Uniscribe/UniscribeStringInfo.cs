/*
 * Wraps one Uniscribe script-string analysis so a piece of text can be measured, drawn and queried
 * for per-character x offsets against a device context. Initialize analyses the text and stores
 * the handle in ssa; GetSizeCore, Draw and ScriptStringCPtoX read that handle, and Dispose frees
 * it. UpdateLine turns the analysis into cached per-character offsets and tab spans on a
 * DocumentLine. CreateSublineCharInfos rebases those offsets for one subline and then lets
 * CorrectCharPosition remap runs of whitespace, separators or punctuation at its edges. The
 * tab-stop memory is cached per thread in static fields shared by all instances.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;

using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.Rendering;
using CYMENEX.XtraEditors.TextEditController.Win32;
namespace CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe {
    using Uniscribe = CYMENEX.XtraEditors.TextEditController.Win32.Uniscribe;
    class UniscribeStringInfo : BaseStringInfo {
        readonly UniscribeTextProvider provider;
        int width;
        /// <summary>
        /// Analysis handle; zero until Initialize assigns it, then used by every drawing and
        /// measuring call and released in Dispose.
        /// </summary>
        IntPtr ssa;
        /// <summary>
        /// Together with tabDefPtr this caches one unmanaged int holding the tab width, so repeated
        /// analyses with the same count reuse one allocation; ThreadStatic gives each thread its
        /// own copy.
        /// </summary>
        [ThreadStatic]
        static int tabSpaceCount = 0;
        [ThreadStatic]
        static IntPtr tabDefPtr;
        /// <summary>
        /// Initialize cuts longer text to this many characters before analysis.
        /// </summary>
        static readonly int MaxTextLength = 43679; 
        /// <summary>
        /// Result GetClipBox reports when the clip is a single rectangle.
        /// </summary>
        static readonly int SIMPLEREGION = 2;
        /// <summary>
        /// SetBkMode value that draws glyphs without filling the background behind them.
        /// </summary>
        public const int TRANSPARENT = 1;

        /// <summary>
        /// Chosen at Initialize; Draw uses it with the stored width to place the text horizontally.
        /// </summary>
        StringAlignment Alignment { get; set; }
        public UniscribeStringInfo(UniscribeTextProvider provider) {
            this.provider = provider;
        }
        [SecuritySafeCritical]
        public override void Dispose()
        {


            // ScriptStringFree takes the handle by ref, so the analysis is released through the
            // field itself.
            Uniscribe.ScriptStringFree(ref ssa);

            GC.SuppressFinalize(this);
        }
        [SecuritySafeCritical]
        static IntPtr ScriptStringAnalyze(IntPtr hdc, string text, int strLen, bool isRightToLeft, int tabSpaceCount)
        {


            IntPtr ssa;
            int flags = GetSSAFlags(isRightToLeft);
            // With no tab count the tab definition keeps zero stops and the default tab handling
            // applies.
            SCRIPT_TABDEF tabDef = new SCRIPT_TABDEF();

            if (tabSpaceCount > 0)
            {
                tabDef.cTabStops = 1;
                tabDef.pTabStops = GetTabDefPtr(tabSpaceCount);
            }
            // The glyph buffer is sized from the length, e.g. 10 characters give (int)(15 + 16) =
            // 31 glyphs.
            Uniscribe.ScriptStringAnalyse(hdc, text, strLen, (int)(1.5 * strLen + 16), -1, flags, -1, IntPtr.Zero, IntPtr.Zero, null, ref tabDef, null, out ssa);

            return ssa;
        }
        [SecuritySafeCritical]
        static IntPtr GetTabDefPtr(int count) {
            // Reuses the cached pointer only when the count matches; e.g. 4 then 4 returns the
            // same pointer, while 4 then 8 frees it and allocates a new one.
            if(tabDefPtr != IntPtr.Zero) {
                if(tabSpaceCount == count)
                    return tabDefPtr;
                Marshal.FreeHGlobal(tabDefPtr);
            }
            tabDefPtr = CreateTabDefPtr(count);
            return tabDefPtr;
        }
        [SecuritySafeCritical]
        static IntPtr CreateTabDefPtr(int count) {
            // Allocates room for one int, writes the count into it and records that count so
            // GetTabDefPtr can compare later calls against it.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
            Marshal.StructureToPtr(count, ptr, false);
            tabSpaceCount = count;
            return ptr;
        }
        static int GetSSAFlags(bool rtl) {
            // Glyph output, linking, font fallback and tab expansion are always requested;
            // right-to-left text adds only the RTL flag.
            int flags = SSA_FLAGS.SSA_GLYPHS | SSA_FLAGS.SSA_LINK | SSA_FLAGS.SSA_FALLBACK | SSA_FLAGS.SSA_TAB;
            if(rtl)
                flags |= SSA_FLAGS.SSA_RTL;
            return flags;
        }
        [SecuritySafeCritical]
        public static UniscribeStringInfo Initialize(UniscribeTextProvider provider, IntPtr hdc, string text, 
            StringAlignment alignment, bool isRightToLeft, int width, int tabSpaceCount) {
            var result = new UniscribeStringInfo(provider) { 
                Alignment = alignment,
                width = width,
            };
            // Keeps the analysed text within MaxTextLength; characters past it are neither
            // measured nor drawn.
            if(text.Length > MaxTextLength) {
                text = text.Substring(0, MaxTextLength);
            }
            result.ssa = ScriptStringAnalyze(hdc, text, text.Length, isRightToLeft, tabSpaceCount);
            return result;
        }
        [SecuritySafeCritical]
        public static int CalcEllipsisWidth(IntPtr hdc) {
            // Analyses the single ellipsis character and measures both edges of position 0; the
            // absolute difference gives its width whatever the direction, e.g. edges 0 and 7 give
            // 7. The temporary analysis is freed before returning.
            IntPtr ssa = ScriptStringAnalyze(hdc, DocumentTextLayoutHelper.EllipsisChar, 1, false, 0);
            int left, right;
            Uniscribe.ScriptStringCPtoX(ssa, 0, false, out left);
            Uniscribe.ScriptStringCPtoX(ssa, 0, true, out right);
            Uniscribe.ScriptStringFree(ref ssa);
            return Math.Abs(left - right);
        }
        [SecuritySafeCritical]
        public override Size GetSizeCore(GraphicsCache cache) {
            // The size comes from a SIZE structure owned by the analysis; a zero pointer yields
            // Size.Empty.
            IntPtr ptr = Uniscribe.ScriptString_pSize(this.ssa);
            if(ptr == IntPtr.Zero)
                return Size.Empty;
            NativeMethods.SIZE size = (NativeMethods.SIZE)Marshal.PtrToStructure(ptr, typeof(NativeMethods.SIZE));
            return new Size(size.Width, size.Height);
        }
        [SecuritySafeCritical]
        public override void Draw(GraphicsCache cache, IntPtr hdc, Rectangle bounds, Rectangle clipBounds, Color foreColor, StringFormat format)
        {
           

            NativeMethods.SetBkMode(hdc, TRANSPARENT);
            GDI.SetTextColor(hdc, ColorTranslator.ToWin32(foreColor));
            NativeMethods.RECT rect = new NativeMethods.RECT(bounds);
            // Placement uses the width passed to Initialize, not the measured size; e.g. bounds X
            // 10, Width 100, width 60 gives x 30 for Center and 50 for Far.
            int x = bounds.X;
            switch (this.Alignment) {
                case StringAlignment.Near:
                    break;
                case StringAlignment.Center:
                    x = bounds.X + (bounds.Width - this.width) / 2;
                    break;
                case StringAlignment.Far:
                    x = bounds.Right - this.width;
                    break;
            }
            Size size = GetSizeCore(cache);
            // The output rectangle is as wide as the measured text, starting at the bounds' left
            // edge.
            rect.Right = rect.Left + size.Width;
            // Clipping is needed when clipBounds cuts into bounds on either side or when the text
            // is wider than bounds; otherwise it is drawn directly.
            bool clipRequired = clipBounds.Right < bounds.Right || clipBounds.X > bounds.X;
            if (size.Width > bounds.Width || clipRequired) {
                if (clipRequired)
                    clipBounds = Rectangle.Intersect(bounds, clipBounds);
                else
                    clipBounds = bounds;
                // Saves the device context's clip: GetClipRgn returns 1 when a clip region exists
                // and copies it; otherwise a simple clip box is turned into a rectangular region,
                // and if neither applies the empty region is kept.
                IntPtr currentClip = NativeMethods.CreateRectRgn(0, 0, 0, 0);
                if (NativeMethods.GetClipRgn(hdc, currentClip) != 1) {
                    NativeMethods.RECT rectClip = new NativeMethods.RECT();
                    if (NativeMethods.GetClipBox(hdc, ref rectClip) == SIMPLEREGION) {
                        NativeMethods.DeleteObject(currentClip);
                        currentClip = NativeMethods.CreateRectRgn(rectClip.Left, rectClip.Top, rectClip.Right, rectClip.Bottom);
                    }
                }
                try {
                    IntPtr rectIntersect = NativeMethods.CreateRectRgn(clipBounds);
                    // Narrows the target rectangle to the saved clip so drawing stays inside
                    // whatever clip was already active.
                    NativeMethods.CombineRgn(rectIntersect, rectIntersect, currentClip, NativeMethods.RGN_AND);
                    try {
                        NativeMethods.SelectClipRgn(hdc, rectIntersect);
                        Uniscribe.ScriptStringOut(ssa, x, bounds.Y, 0, ref rect, 0, 0, false);
                       
                    }
                    finally {
                        NativeMethods.DeleteObject(rectIntersect);
                    }
                }
                finally {
                    // Runs even when drawing throws, putting back the saved clip and releasing its
                    // region handle.
                    NativeMethods.SelectClipRgn(hdc, currentClip);
                    NativeMethods.DeleteObject(currentClip);
                }
            }
            else {
                Uniscribe.ScriptStringOut(ssa, x, bounds.Y, 0, ref rect, 0, 0, false);
            }
        }

        /// <summary>
        /// Offsets are computed once per line; a non-null CharInfos array is left as it is.
        /// </summary>
        public override void UpdateLine(GraphicsCache cache, DocumentLine line, int maxWidth) {
            if(line.CharInfos == null) {
                string text = line.Text;
                int len = text.Length;
                line.CharInfos = new LineCharInfo[len];
                bool checkMonospaceFont = provider.Owner.IsMonospaceFont;
                int tabCount = provider.Owner.TabSpaceCount;
                int tabCorrect = 0;
                // A non-positive tab setting falls back to 8 columns.
                if(tabCount <= 0)
                    tabCount = 8;

                for(int i = 0; i < len; i++) {
                    char ch = text[i];
                    LineCharInfo info = new LineCharInfo();
                    // For monospaced fonts the measurement is skipped for ordinary characters,
                    // which copy the previous character's width; the first character, tabs and
                    // characters just after a tab are still measured through the analysis.
                    if(!checkMonospaceFont || i == 0 || ch == '\t' || text[i - 1] == '\t') {
                        info.Trailing = ScriptStringCPtoX(i, true);
                        info.Leading = ScriptStringCPtoX(i, false);
                        info.Width = Math.Abs(info.Trailing - info.Leading);
                    }
                    else {
                        LineCharInfo prevInfo = line.CharInfos[i - 1];
                        info.Leading = prevInfo.Trailing;
                        info.Trailing = prevInfo.Trailing + prevInfo.Width;
                        info.Width = prevInfo.Width;
                    }
                    if(Char.IsWhiteSpace(ch)) {
                        info.IsWhiteSpace = true;
                        if(ch == '\t') {
                            // Tab span runs to the next multiple of tabCount in visual columns;
                            // tabCorrect adds the extra columns earlier tabs took. E.g. tabCount
                            // 4: a tab at i 1 spans 3 and sets tabCorrect 2, so a tab at i 2 spans
                            // 4 - (2 + 2) % 4 = 4.
                            int tab = tabCount - (i + tabCorrect) % tabCount;
                            info.TabSpaceCount = tab;
                            tabCorrect += tab - 1;
                        }
                    }
                    line.CharInfos[i] = info;
                }
            }
        }

        /// <summary>
        /// Expects subLine.CharInfos to be allocated with the subline's length and StartIndex plus
        /// that length to fit within line.CharInfos, which UpdateLine must have filled.
        /// </summary>
        public static void CreateSublineCharInfos(DocumentLine line, DocumentSubLineInfo subLine, bool isRightToLeft) {
            int trailing, leading;
            int left = Math.Min(subLine.Left, subLine.Right);
            int subLineLength = subLine.CharInfos.Length;
            int startIndex = subLine.StartIndex;
            for(int i = 0; i < subLineLength; i++) {
                LineCharInfo lineInfo = line.CharInfos[i + startIndex];
                trailing = lineInfo.Trailing;
                leading = lineInfo.Leading;
                // Characters at or right of the subline's left edge are shifted so that edge
                // becomes 0, e.g. left 120 and leading 130 give 10; characters left of it are
                // shifted by ExtraWidth instead.
                if(leading >= left) {
                    trailing -= left;
                    leading -= left;
                }
                else {
                    trailing -= subLine.ExtraWidth;
                    leading -= subLine.ExtraWidth;
                }
                subLine.CharInfos[i] = new DocumentCharInfo() { Leading = leading, Trailing = trailing };
            }
            CorrectCharPosition(line, subLine, isRightToLeft);
        }
        static void CorrectCharPosition(DocumentLine line, DocumentSubLineInfo subLine, bool isRightToLeft) {
            DocumentCharInfo[] chars = line.GetCharInfo(subLine, isRightToLeft);

            int leftWidth;
            int modifyLeft = GetLeftSpaceCount(line, subLine, chars, isRightToLeft, out leftWidth);

            // The left run's width is applied with a sign set by direction, and the right run's
            // width with the opposite sign.
            int lField = isRightToLeft ? -leftWidth : leftWidth;
            int rightWidth;
            int modifyRight = GetRightSpaceCount(line, subLine, chars, isRightToLeft, out rightWidth);
            int rField = isRightToLeft ? rightWidth : -rightWidth;

            if(modifyRight == 0 && modifyLeft == 0) return;
            for(int index = 0; index < chars.Length; index++) {
                DocumentCharInfo charInfo = chars[index];
                // Characters in the edge runs are mirrored inside the subline width, e.g. width
                // 200 and leading 8 give 192; all others move by the combined run offsets.
                if(index < modifyLeft || index >= chars.Length - modifyRight) {
                    chars[index].Trailing = subLine.Width - charInfo.Trailing;
                    chars[index].Leading = subLine.Width - charInfo.Leading;
                }
                else {
                    chars[index].Leading = charInfo.Leading + lField + rField;
                    chars[index].Trailing = charInfo.Trailing + lField + rField;
                }
            }
        }
        static int GetRightSpaceCount(DocumentLine line, DocumentSubLineInfo subLine, DocumentCharInfo[] charInfos, bool isRightToLeft, out int width) {
            int startIndex = subLine.StartIndex;
            int rightIndex = subLine.StartIndex + subLine.Length;
            width = 0;
            int count = 0;
            bool zeroEqualsWidth = false;
            bool isAllWhiteSpace = false;
            // Scans from the subline's last character backwards, stopping at the first character
            // that is not whitespace, separator or punctuation; charInfos is indexed relative to
            // StartIndex.
            for(int i = rightIndex - 1; i >= startIndex; i--) {
                char ch = line.Text[i];
                if(!Char.IsWhiteSpace(ch) && !Char.IsSeparator(ch) && !Char.IsPunctuation(ch)) {
                    isAllWhiteSpace = true;
                    break;
                }

                DocumentCharInfo charInfo = charInfos[i - startIndex];
                int intWidth = Math.Abs(charInfo.Trailing - charInfo.Leading);
                width += intWidth;
                count++;
                if(charInfo.Trailing == 0 || charInfo.Leading == 0)
                    zeroEqualsWidth = true;
            }
            // The count is dropped when the whole subline matched, or when the direction does not
            // fit: left-to-right keeps the run only if some offset in it is 0, right-to-left only
            // if none is.
            if(!isAllWhiteSpace || (isRightToLeft && zeroEqualsWidth || (!isRightToLeft && !zeroEqualsWidth))) {
                width = 0;
                count = 0;
            }
            return count;
        }

        static int GetLeftSpaceCount(DocumentLine line, DocumentSubLineInfo subLine, DocumentCharInfo[] charInfos, bool isRightToLeft, out int width) {
            int startIndex = subLine.StartIndex;
            int rightIndex = subLine.StartIndex + subLine.Length;
            width = 0;
            int count = 0;
            bool isAllWhiteSpace = false;
            bool zeroEqualsWidth = false;
            // Same scan as GetRightSpaceCount but from the subline's first character forwards.
            for(int i = startIndex; i < rightIndex; i++) {
                char ch = line.Text[i];
                if(!Char.IsWhiteSpace(ch) && !Char.IsSeparator(ch) && !Char.IsPunctuation(ch)) {
                    isAllWhiteSpace = true;
                    break;
                }
                DocumentCharInfo charInfo = charInfos[i - startIndex];
                int intWidth = Math.Abs(charInfo.Trailing - charInfo.Leading);
                width += intWidth;
                count++;
                if(charInfo.Trailing == 0 || charInfo.Leading == 0)
                    zeroEqualsWidth = true;
            }
            // The direction test is the reverse of the right side: left-to-right keeps the run
            // only if no offset in it is 0, right-to-left only if one is.
            if(!isAllWhiteSpace || (isRightToLeft && !zeroEqualsWidth || (!isRightToLeft && zeroEqualsWidth))) {
                width = 0;
                count = 0;
            }
            return count;
        }
        [SecuritySafeCritical]
        public int ScriptStringCPtoX(int charPosition, bool trailing) {
            int x;
            Uniscribe.ScriptStringCPtoX(this.ssa, charPosition, trailing, out x);
            return x;
        }
    }
}
