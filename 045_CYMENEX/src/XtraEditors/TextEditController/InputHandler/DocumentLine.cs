/*
 * Holds one line of editor text, its selection range and the layout data computed for it. Setting
 * Text to a different value clears the cached character data, mask text and width, so renderers
 * must rebuild them before measuring again. GetDisplayText prefers a non-empty mask text over the
 * real text, so drawing and hit-testing through it see the mask. A selection start of -1 means no
 * selection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.XtraEditors.TextEdit;

namespace CYMENEX.XtraEditors.TextEditController.InputHandler
{
    public class DocumentLine
    {
        public DocumentLine() : this(String.Empty)
        {
        }

        internal bool IsDirty { get; set; } = true;

        public DocumentLine(string text)
        {
            this.Text = text;
            this.selectionStart = -1;
        }

        string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Assigning the same string returns early and leaves the cached layout intact.
                if (Text == value) return;
                text = value;
                ResetCache();
            }
        }

        /// <summary>
        /// Cleared values mean "not computed yet": a null CharInfos, a null PassText and a MaxWidth
        /// of -1.
        /// </summary>
        internal void ResetCache()
        {
            CharInfos = null;
            PassText = null;
            MaxWidth = -1;
        }

        internal string GetDisplayText()
        {
            // A non-empty mask text takes precedence, so a masked line returns its mask characters
            // rather than the real text.
            if (!String.IsNullOrEmpty(PassText))
                return PassText;
            return Text;
        }

        public int Length
        {
            get
            {
                if (String.IsNullOrEmpty(Text))
                    return 0;
                return (Text.Length);
            }
        }

        public bool ContainsSelection
        {
            get { return (this.SelectionStart != -1); }
        }

        int selectionStart;
        public int SelectionStart
        {
            get
            {
                return selectionStart;
            }
            set
            {
                if (this.selectionStart == value)
                    return;
                this.selectionStart = value;
            }
        }
        int selectionLength;
        public int SelectionLength
        {
            get
            {
                return selectionLength;
            }
            set
            {
                if (selectionLength == value)
                    return;
                selectionLength = value;
            }
        }

        public void ClearSelection()
        {
            SelectionStart = -1;
            SelectionLength = 0;
        }

        public Size Size { get; set; }
        public int FontHeight { get; set; }
        public int Top { get; set; }
        public LineCharInfo[] CharInfos { get; set; }
        internal int MaxWidth { get; set; }
        public string PassText { get; set; }
        public DocumentSubLineInfo[] SubLineList { get; set; }
        public Block[] Blocks { get; set; }
        public int SubLineCount { get; set; }
        internal bool IsPromptText { get; set; }

        public bool ToUpper(CultureInfo culture)
        {
            if (String.IsNullOrEmpty(Text)) return false;
            // Stays true only if every converted character is uppercase; for example "ab1" becomes
            // "AB1" and returns false, because '1' is not uppercase. Empty or null text returns
            // false.
            bool isUpper = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Text);
            for (int i = 0; i < sb.Length; i++)
            {
                sb[i] = Char.ToUpper(Text[i], culture);
                isUpper &= Char.IsUpper(sb[i]);
            }
            Text = sb.ToString();
            return isUpper;
        }
        public bool ToLower(CultureInfo culture)
        {
            if (String.IsNullOrEmpty(Text)) return false;

            bool isUpper = true;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Text);
            for (int i = 0; i < Text.Length; i++)
            {
                sb[i] = Char.ToLower(Text[i], culture);
                isUpper &= Char.IsUpper(Text[i]);
            }
            Text = sb.ToString();
            return isUpper;
        }
        public DocumentCharInfo[] GetCharInfo(DocumentSubLineInfo subLine, bool isRightToLeft)
        {
            DocumentCharInfo[] infos = subLine.CharInfos;
            // Char data for a sub-line is built on the first request from the line's text and
            // CharInfos, then read back from the sub-line so later calls reuse it.
            if (infos == null)
            {
                DocumentTextLayoutHelper.CreateSublineCharInfos(Text, CharInfos, subLine, isRightToLeft);
                return subLine.CharInfos;
            }
            return infos;
        }
        /// <summary>
        /// Sums the widths of characters from startIndex up to endIndex, not including endIndex,
        /// and expands tabs to the next tab stop. A clipPosition of -1 means no clipping; otherwise
        /// characters whose leading or trailing edge lies past it are skipped.
        /// </summary>
        public int GetSegmentWidth(int startIndex, int endIndex, int tabSpaceCount, int clipPosition = -1)
        {
            LineCharInfo[] charInfos = CharInfos;
            int width = 0;
            LineCharInfo prevCharInfo = new LineCharInfo();
            if (tabSpaceCount <= 0) tabSpaceCount = 8;
            int insertedCount = 0;
            for (int i = startIndex; i < endIndex; i++)
            {
                LineCharInfo charInfo = charInfos[i];
                int leading = charInfo.Leading;
                int trailing = charInfo.Trailing;
                // A character with the same leading and trailing as the last counted one shares
                // its extent and is not counted again.
                if (prevCharInfo.Leading == leading && prevCharInfo.Trailing == trailing)
                    continue;
                if (clipPosition != -1)
                {
                    if (leading > clipPosition || trailing > clipPosition)
                        continue;
                }
                if (charInfo.TabSpaceCount > 0)
                {
                    int count = charInfo.TabSpaceCount;
                    // This is the number of columns left to the next stop, counted from startIndex
                    // plus the extra columns that earlier tabs added. Example: with a tab size of
                    // 4, a tab at i 1 from startIndex 0 gives 4 - 1 % 4 = 3.
                    int tabStepCount = tabSpaceCount - (i + insertedCount - startIndex) % tabSpaceCount;
                    // Width divided by TabSpaceCount is the width of one column; with Width 32 and
                    // TabSpaceCount 4, the tab above adds 8 * 3 = 24.
                    width += charInfo.Width / count * tabStepCount;
                    // The tab takes one index but fills tabStepCount columns, so the rest shift
                    // later columns; that is 2 in the example.
                    insertedCount += tabStepCount - 1;
                }
                else
                    width += charInfo.Width;
                prevCharInfo = charInfo;
            }
            return width;
        }

        public void SetDirty()
        {
            IsDirty = true;
            Top = -1;
            Size = Size.Empty;
        }

        public void Dispose()
        {
            ResetCache();
        }
    }
}
