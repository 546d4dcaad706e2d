/*
 * Extends the editor document with code folding, auto-indent and find/replace. Every line insert
 * or removal is passed on to the folding manager after the base change, so fold state stays
 * aligned with line indexes. Navigation and hit testing use the folding manager's visible-line
 * indexes. FindAll builds a per-line table of match ranges. ReplaceAll and ReplaceRange rewrite
 * those ranges and use the replaceOffset field to shift later ranges on the same line by the
 * length change of earlier replacements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.XtraEditors.TextEditController.Caret;
using CYMENEX.XtraEditors.TextEditController.InputHandler;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    public class SyntaxDocument : Document {
        /// <summary>
        /// Character delta left by the last single-range Replace: first line of the replacement
        /// minus the replaced length. It is also used by ReplaceAll as a running total.
        /// </summary>
        int replaceOffset;

        public SyntaxDocument(TextEditController.TextEditController owner) : base(owner) {
            OwnerCore = owner as SyntaxEditController;
        }

        SyntaxEditController OwnerCore { get; }
        SyntaxFoldingManagerBase FoldingManager { get { return OwnerCore.SyntaxEdit.FoldingManager; } }
        protected override bool ShouldUpdateOnlyDocumentLine(DocumentLine line) {
            return true;
        }
        internal override void LineBreakUpdateCaretState(CaretState state, int lineIndex, Document doc) {
            // The autocomplete handler may take over caret placement after a new line; the base
            // logic runs only when it declines.
            if(OwnerCore.SyntaxEdit.Highlighter != null && OwnerCore.SyntaxEdit.AutocompleteHandler.UpdateCaretPositionAfterNewLine(state))
                return;
            base.LineBreakUpdateCaretState(state, lineIndex, doc);
        }

        public override DocumentLine GetLineByTop(int top, out int index) {
            // Linear scan returning the first line whose bottom edge is below top.
            for(int i = 0; i < Lines.Count; i++) {
                DocumentLine line = Lines[i];
                if(top < line.Top + line.Size.Height) {
                    index = i;
                    return line;
                }
            }
            // A point below every line falls back to the last visible line, as judged by the
            // folding manager.
            index = FoldingManager.GetLastVisibleLineIndex(LinesCount);
            return Lines[index];
        }
        protected override void UpdateEditorState() {
            base.UpdateEditorState();
            OwnerCore.UpdateSearch();
        }
        public override void InsertLineBreak(int lineIndex, int cp) {
            int index = lineIndex;
            bool isCollapsed = FoldingManager.IsCollapsed(index);
            // A break inside a collapsed line is moved to the end of the last hidden line of its
            // folded region. GetNextVisibleIndex minus one is that line, and its length is the end
            // position. The original line's fold state is switched afterwards.
            if(isCollapsed) {
                index = FoldingManager.GetNextVisibleIndex(index) - 1;
                cp = Lines[index].Length;
            }
            base.InsertLineBreak(index, cp);
            if(isCollapsed)
                FoldingManager.SwitchLineState(lineIndex, false);
            OwnerCore.ScrollViewToCaret();
        }
        public override void InsertLine(int index, DocumentLine line) {
            base.InsertLine(index, line);
            // Base insert goes first so the folding manager shifts its per-line state against the
            // new line count.
            FoldingManager.InsertLine(index);
        }
        protected override int CalculateNextLineIndex(int lineIndex) {
            return FoldingManager.GetNextVisibleIndex(lineIndex);
        }
        public override void InsertRange(int index, DocumentLine[] lines) {
            base.InsertRange(index, lines);
            FoldingManager.InsertRange(index, lines.Length);
        }
        public override void RemoveRange(int start, int count) {
            base.RemoveRange(start, count);
            FoldingManager.RemoveRange(start, count);
        }
        protected override string GetLineBreak() {
            if(OwnerCore.SyntaxEdit.KeepIndentOnBreak) {
                // The autocomplete handler can supply the whole text that follows the new line;
                // null means it has no opinion.
                var newLine = OwnerCore.SyntaxEdit.AutocompleteHandler?.ProcessNewLine(Owner.Document, Owner.Caret.State);
                if(newLine != null)
                    return Environment.NewLine + newLine;

                StringBuilder spaces = new StringBuilder(128);
                DocumentLine line = Lines[Owner.Caret.State.LineIndex];
                // Copies leading whitespace, but only up to the caret. For "    foo", a caret at 2
                // carries two spaces onto the new line, and a caret at 6 carries four.
                for(int i = 0; i < line.Length && i < Owner.Caret.State.CharIndex; i++) {
                    if(!char.IsWhiteSpace(line.Text[i]))
                        break;
                    spaces.Append(line.Text[i]);
                }
                return Environment.NewLine + spaces;
            }
            return base.GetLineBreak();
        }
        internal SyntaxEditSearchTable FindAll(string substring, bool ignoreCase = true) {
            if(string.IsNullOrEmpty(substring))
                return null;

            SyntaxEditSearchTable table = new SyntaxEditSearchTable();

            BoyerMooreSearch search = new BoyerMooreSearch(ignoreCase ? substring.ToLower() : substring);
            for(int i = 0; i < LinesCount; i++) {
                string originText = Lines[i].Text;
                string text = ignoreCase ? originText.ToLower() : originText;
                // Lines shorter than the pattern cannot match.
                if(text.Length < substring.Length)
                    continue;

                // The first hit comes from IndexOf; only the rest of the line goes through
                // Boyer-Moore, starting right after this hit, so matches never overlap.
                int index = text.IndexOf(substring, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.Ordinal);
                if(index != -1) {
                    var ranges = new List<SearchRange>();
                    ranges.Add(new SearchRange(index, substring.Length));
                    var twoRanges = search.FindRanges(index + substring.Length, text);
                    if(twoRanges.Count > 0)
                        ranges.AddRange(twoRanges);
                    if(ranges.Count > 0)
                        table.Add(i, ranges);
                }
            }
            return table;
        }
        internal void Replace(int line, SearchRange range, Document replace) {
            if(replace == null)
                return;
            if(replace.LinesCount == 0) 
                return;

            // The replacement is inserted at the start of the removed range.
            Remove(line, range.Start, line, range.Start + range.Length, true, false);
            Insert(line, range.Start, replace);

            int length = replace.Lines[0].Length;
            replaceOffset = length - range.Length;
        }
        internal void ReplaceAll(SyntaxEditSearchTable searchTable, string replace) {
            Document replaceDoc = new Document(OwnerCore);
            replaceDoc.SetText(replace, true, false);
            foreach(var pair in searchTable) {
                replaceOffset = 0;
                for(int i = 0; i < pair.Value.Count; i++) {
                    SearchRange range = pair.Value[i];
                    // shift holds the total delta of earlier replacements on this line. Replace
                    // overwrites replaceOffset with its own delta, and adding shift back keeps the
                    // total. Example: replacing cat with tiger at chars 0 and 10 moves the second
                    // range to 12.
                    int shift = replaceOffset;
                    replaceOffset = 0;
                    range.Move(shift);
                    Replace(pair.Key, range, replaceDoc);
                    replaceOffset += shift;
                }
            }
            replaceOffset = 0;
        }
        internal void ReplaceRange(int line, List<SearchRange> ranges, int rangeIndex, Document replace) {
            SearchRange range = ranges[rangeIndex];
            Replace(line, range, replace);
            // Later ranges on the line are shifted by this one replacement's delta.
            range.Reform(0);
            for(int i = rangeIndex + 1; i < ranges.Count; i++)
                ranges[i].Move(replaceOffset);
            Lines[line].IsDirty = true;
        }
        internal void Replace(int startLine, int startChar, int endLine, int endChar, Document change) {
            Remove(startLine, startChar, endLine, endChar, true, false);
            int cp = InsertCore(startLine, startChar, change, false);
            // Last line touched by the insert; the caret goes there at the char index InsertCore
            // returned.
            int row = startLine + change.LinesCount - 1;
            UpdateUndoStateInsert(startLine, startChar, change);
            UpdateCaretState(row, cp);
            UpdateEditorState();
        }
        void UpdateUndoStateInsert(int lineIndex, int cp, Document doc) {
            int lastLineIndex = doc.LinesCount - 1;
            int row = lineIndex + lastLineIndex;
            int startCp = doc.Lines[lastLineIndex].Text.Length;
            // End char of the inserted text. Single-line text ends at cp plus its length: abc at
            // char 5 ends at 8. Multi-line text ends at the length of its last line.
            int endCp = doc.LinesCount > 1 ? startCp : cp + startCp;
            OwnerCore.UndoManager.PushReplaceState(doc, lineIndex, cp, row, endCp);
        }

        /// <summary>
        /// Boyer-Moore over the UTF-16 bytes of the text. A 256-entry bad-byte table holds shift
        /// distances.
        /// </summary>
        class BoyerMooreSearch {
            public BoyerMooreSearch(string substring) {
                substringBytes = Encoding.Unicode.GetBytes(substring);

                // Every byte value starts with a shift equal to the pattern byte length. Each
                // pattern byte except the last then gets its distance from the pattern end, and
                // the rightmost occurrence wins.
                charOffsets = new int[256];

                substringLength = substring.Length;
                substringBytesLength = substringBytes.Length;

                for(var i = 0; i < 256; ++i)
                    charOffsets[i] = substringBytesLength;

                for(var i = 0; i < substringBytesLength - 1; i++)
                    charOffsets[substringBytes[i]] = substringBytesLength - i - 1;
            }

            public List<SearchRange> FindRanges(int start, string text) {
                // Character positions are converted to byte positions, two bytes per UTF-16 unit.
                var bytePosition = start * 2;
                var textBytes = Encoding.Unicode.GetBytes(text);
                var lastVisibleBytePosition = textBytes.Length - substringBytesLength;
                var lastPatternBytePosition = substringBytesLength - 1;
                List<SearchRange> result = new List<SearchRange>();

                while(bytePosition <= lastVisibleBytePosition) {
                    var i = lastPatternBytePosition;
                    while(i >= 0 && substringBytes[i] == textBytes[bytePosition + i])
                        i--;

                    // A byte match at an odd position straddles two characters, so it is not
                    // counted.
                    if(i < 0 && bytePosition % 2 == 0) {
                        result.Add(new SearchRange(bytePosition / 2, substringLength));
                        // Skips the whole match, so ranges never overlap.
                        bytePosition += substringBytesLength;
                        continue;
                    }

                    // Math.Max guards the index when i is -1 after a full but misaligned match.
                    var c = textBytes[Math.Max(bytePosition + i, 0)];
                    // The shift is at least one byte, so the loop always moves forward.
                    bytePosition += Math.Max(charOffsets[c] - substringBytesLength + i + 1, 1);
                }

                return result;
            }

            private int[] charOffsets;

            private byte[] substringBytes;

            int substringLength;
            int substringBytesLength;
        }
    }
}
