using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Provides data for the <see cref="RepositoryItemTextEdit.CustomHighlightText" /> event.
    /// </summary>
    public class TextEditCustomHighlightTextEventArgs : EventArgs
    {
        /// <summary>
        /// Created lazily by the Blocks getter, so no list is allocated for lines that get no
        /// highlighting.
        /// </summary>
        private List<TextEdit.Block> blocks;

        /// <summary>
        /// startIndex is exposed as TextPosition, the offset of this line's text; block indexes
        /// added later are relative to Text, not to that offset.
        /// </summary>
        public TextEditCustomHighlightTextEventArgs(int lineIndex, string text, int startIndex, bool isMonospaceFont)
        {
            LineIndex = lineIndex;
            Text = text;
            TextPosition = startIndex;
            IsMonospaceFont = isMonospaceFont;
        }
        /// <summary>
        /// Gets the index of the text row being highlighted by the handler.
        /// </summary>
        public int LineIndex { get; }
        /// <summary>
        /// Gets the text position where the highlighted fragment starts.
        /// </summary>
        public int TextPosition { get; }
        /// <summary>
        /// Gets the text containing a fragment that should be highlighted.
        /// </summary>
        public string Text { get; }
        internal bool IsMonospaceFont { get; }
        /// <summary>
        /// Highlights a single text fragment with the given foreground color.
        /// </summary>
        /// <param name="startIndex">The zero-based index of the first character of the fragment to be highlighted.</param>
        /// <param name="length">The number of characters to highlight.</param>
        /// <param name="foreColor">The highlighting foreground color.</param>
        public void HighlightRange(int startIndex, int length, Color foreColor)
        {
            HighlightRange(startIndex, length, (block) => block.ForeColor = foreColor);
        }/// <summary>
         /// Highlights a single text fragment with the given foreground and background colors.
         /// </summary>
         /// <param name="startIndex">The zero-based index of the first character of the fragment to be highlighted.</param>
         /// <param name="length">The number of characters to highlight.</param>
         /// <param name="foreColor">The highlighting foreground color.</param>
         /// <param name="backColor">The highlighting background color.</param>
        public void HighlightRange(int startIndex, int length, Color foreColor, Color backColor)
        {
            HighlightRange(startIndex, length, (block) => { block.ForeColor = foreColor; block.BackColor = backColor; });
        }
        /// <summary>
        /// Highlights a single text fragment using the specified options.
        /// </summary>
        /// <param name="startIndex">The zero-based index of the first character of the fragment to be highlighted.</param>
        /// <param name="length">The number of characters to highlight.</param>
        /// <param name="settings">The action that specifies the highlighting colors or other options.</param>
        public void HighlightRange(int startIndex, int length, Action<TextEdit.Block> settings)
        {
            // A start at or past the end of Text adds nothing, and a length running past the end
            // is clipped. For example, Text of 10 chars with start 8 and length 5 highlights 2
            // chars. A negative start is handled later in AddBlockCore.
            int textLength = Text.Length;
            if (startIndex >= textLength)
                return;
            if (startIndex + length > textLength)
                length = textLength - startIndex;
            AddBlockCore(startIndex, length, settings);
        }
        /// <summary>
        /// Highlights text fragments with the specified foreground color.
        /// </summary>
        /// <param name="text">The text containing a fragment(s) that should be highlighted.</param>
        /// <param name="foreColor">The highlighting foreground color.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightRanges(string text, Color foreColor, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightRanges(text, (block) => block.ForeColor = foreColor, options);
        }
        /// <summary>
        /// Highlights text fragments with the specified foreground and background colors.
        /// </summary>
        /// <param name="text">The text containing a fragment(s) that should be highlighted.</param>
        /// <param name="foreColor">The highlighting foreground color.</param>
        /// <param name="backColor">The highlighting background color.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightRanges(string text, Color foreColor, Color backColor, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightRanges(text, (block) => { block.ForeColor = foreColor; block.BackColor = backColor; }, options);
        }
        /// <summary>
        /// Highlights text fragments using the specified options.
        /// </summary>
        /// <param name="text">The text containing a fragment(s) that should be highlighted.</param>
        /// <param name="settings">The action that specifies the highlighting colors or other options.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightRanges(string text, Action<TextEdit.Block> settings, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightRanges(text, settings, options, false);
        }
        /// <summary>
        /// Highlights whole words with the specified foreground color.
        /// </summary>
        /// <param name="text">The text containing a word(s) that should be highlighted.</param>
        /// <param name="foreColor">The highlighting foreground color.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightWords(string text, Color foreColor, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightWords(text, foreColor, Color.Empty, options);
        }
        /// <summary>
        /// Highlights whole words with the specified foreground and background colors.
        /// </summary>
        /// <param name="text">The text containing a word(s) that should be highlighted.</param>
        /// <param name="foreColor">The highlighting foreground color.</param>
        /// <param name="backColor">The highlighting background color.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightWords(string text, Color foreColor, Color backColor, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightRanges(text, (block) => { block.ForeColor = foreColor; block.BackColor = backColor; }, options, true);
        }
        /// <summary>
        /// Highlights whole words using the specified options.
        /// </summary>
        /// <param name="text">The text containing a word(s) that should be highlighted.</param>
        /// <param name="settings">The action that specifies the highlighting colors or other options.</param>
        /// <param name="options">A <see cref="CompareOptions" /> object used to override comparison behavior.</param>
        public void HighlightWords(string text, Action<TextEdit.Block> settings, CompareOptions options = CompareOptions.IgnoreCase)
        {
            HighlightRanges(text, settings, options, true);
        }
        /// <summary>
        /// Finds every occurrence of text in Text and highlights each one. When hightLightWords is
        /// set, a match counts only if the characters on both sides are word-end characters or the
        /// ends of the line.
        /// </summary>
        void HighlightRanges(string text, Action<TextEdit.Block> settings, CompareOptions options, bool hightLightWords)
        {
            int textLength = text.Length;
            // An empty pattern would match at every index, so it is rejected before the search
            // loop.
            if (textLength == 0)
                return;
            string sourceText = Text;
            int sourceTextLength = sourceText.Length;
            CompareInfo info = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
            int startIndex = GetIndexOf(info, sourceText, text, 0, options);
            while (startIndex != -1)
            {
                if (hightLightWords)
                {
                    // The match runs on from a preceding letter, so it is not a whole word. The
                    // search restarts one character later instead of after the match, so
                    // overlapping candidates are still tried.
                    if (startIndex > 0 && !IsWordEndChar(sourceText[startIndex - 1]))
                    {
                        startIndex = GetIndexOf(info, sourceText, text, startIndex + 1, options);
                        continue;
                    }
                    if (startIndex + textLength < sourceTextLength && !IsWordEndChar(sourceText[startIndex + textLength]))
                    {
                        startIndex = GetIndexOf(info, sourceText, text, startIndex + 1, options);
                        continue;
                    }
                }
                AddBlockCore(startIndex, textLength, settings);
                // The next search resumes after the accepted match, so accepted matches never
                // overlap. For example, "aa" in "aaaa" matches at 0 and 2 only.
                startIndex = GetIndexOf(info, sourceText, text, startIndex + textLength, options);
            }
        }

        private bool IsWordEndChar(char ch)
        {
            // Letters and digits continue a word; whitespace, separators and punctuation end it.
            return char.IsWhiteSpace(ch) || char.IsSeparator(ch) || char.IsPunctuation(ch);
        }
        int GetIndexOf(CompareInfo compareInfo, string source, string text, int startIndex, CompareOptions options)
        {
            int result = compareInfo.IndexOf(source, text, startIndex, options);
            // If the current culture finds no match, the invariant culture is tried as a fallback.
            // A match found under either culture counts.
            return result < 0 ? CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, text, startIndex, options) : result;
        }
        TextEdit.Block CreateBlock(int startIndex, int length, Action<TextEdit.Block> settings)
        {
            TextEdit.Block block = new TextEdit.Block(startIndex, length);
            if (settings != null)
                settings(block);
            return block;
        }
        TextEdit.Block CreateBlock(int startIndex, int length, TextEdit.Block owner, Action<TextEdit.Block> settings)
        {
            TextEdit.Block block = new TextEdit.Block(startIndex, length);
            // The new piece copies the split block's settings, so the unchanged remainder keeps
            // its look.
            block.Assign(owner);
            if (settings != null)
                settings(block);
            return block;
        }
        /// <summary>
        /// Keeps Blocks sorted by start index and free of overlaps. A new range is split against
        /// existing blocks: uncovered gaps get new blocks, and covered parts have settings applied
        /// on top of what they already have.
        /// </summary>
        void AddBlockCore(int startIndex, int length, Action<TextEdit.Block> settings)
        {
            if (startIndex < 0)
            {
                // Drops the part before the start of the line. For example, start -3 and length 5
                // becomes start 0 and length 2.
                length += startIndex;
                startIndex = 0;
            }
            int count = Blocks.Count;
            int endIndex = startIndex + length;
            if (count == 0)
            {
                Blocks.Add(CreateBlock(startIndex, length, settings));
                return;
            }
            // Shortcut for ranges that lie wholly before the first block or after the last. It
            // only applies to monospace text.
            if (IsMonospaceFont && count > 0)
            {
                if (endIndex < Blocks[0].StartIndex)
                {
                    Blocks.Insert(0, CreateBlock(startIndex, length, settings));
                    return;
                }
                if (startIndex > Blocks[count - 1].EndIndex)
                {
                    Blocks.Add(CreateBlock(startIndex, length, settings));
                    return;
                }
            }
            for (int i = 0; i < count; i++)
            {
                // The range has been used up by earlier iterations.
                if (endIndex <= startIndex)
                    break;
                TextEdit.Block block = Blocks[i];
                int blockStartIndex = block.StartIndex;
                int blockLength = block.Length;
                if (startIndex < blockStartIndex + blockLength)
                {
                    if (startIndex < blockStartIndex)
                    {
                        // The gap before this block gets its own block. The loop then continues
                        // from the block's start, with count raised to keep the index in step with
                        // the list after the insert.
                        int blockLenth = Math.Min(endIndex, blockStartIndex) - startIndex;
                        Blocks.Insert(i, CreateBlock(startIndex, blockLenth, settings));
                        startIndex = blockStartIndex;
                        count++;
                    }
                    else if (startIndex > blockStartIndex)
                    {
                        // The block starts before the range, so it is split at startIndex. The
                        // tail becomes a separate block that the next iteration handles through
                        // the equal-start case.
                        int blockLenth = blockLength - startIndex + blockStartIndex;
                        block.Length = blockLength - blockLenth;
                        Blocks.Insert(i + 1, CreateBlock(startIndex, blockLenth, block, null));
                        count++;
                    }
                    else
                    {
                        if (endIndex >= blockStartIndex + blockLength)
                        {
                            // The block is wholly covered, so it is restyled in place and the
                            // range advances past it.
                            startIndex = blockStartIndex + blockLength;
                            if (settings != null)
                                settings(block);
                        }
                        else
                        {
                            // The range ends inside the block. The block is cut to the covered
                            // length and restyled, and the uncovered tail keeps the old style as a
                            // new block.
                            int blockLenth = blockLength - endIndex + startIndex;
                            block.Length = blockLength - blockLenth;
                            Blocks.Insert(i + 1, CreateBlock(startIndex + block.Length, blockLenth, block, null));
                            if (settings != null)
                                settings(block);
                            return;
                        }
                    }
                }
            }
            // Whatever lies past the last block is added as a trailing block.
            if (endIndex > startIndex)
                Blocks.Add(CreateBlock(startIndex, endIndex - startIndex, settings));
        }
        internal List<TextEdit.Block> Blocks
        {
            get { return blocks ?? (blocks = new List<TextEdit.Block>()); }
        }
        /// <summary>
        /// Replaces the list reference as given; later highlighting calls modify the list that was
        /// passed in.
        /// </summary>
        internal void SetBlocks(List<TextEdit.Block> blocks)
        {
            this.blocks = blocks;
        }
    }
}
