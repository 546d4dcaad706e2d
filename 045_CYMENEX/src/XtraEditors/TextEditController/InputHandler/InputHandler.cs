/*
 * Turns arrow, page, Home/End, Backspace/Delete, typing and clipboard input into caret moves and
 * document edits for a text edit controller, and converts between screen points, per-line
 * character indices and flat character indices. Every member reaches shared state through
 * owner.EditController: Document holds the lines, CaretState holds caret and selection, ViewInfo
 * holds layout and scrolling, and TextProvider maps characters to pixels and back. Navigation
 * methods write new line and char indices into CaretState. Some get there directly and others by
 * mapping a pixel point back to a character. Editing methods first remove any selection, then call
 * Document insert or remove methods and refresh ViewInfo. Flat character indices count each line
 * break as two characters.
 */
using CYMENEX.Data.Utils;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.TextEdit;
using CYMENEX.XtraEditors.TextEditController.Caret;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
using CYMENEX.XtraEditors.TextEditController.Undo;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

namespace CYMENEX.XtraEditors.TextEditController.InputHandler {
    using CYMENEX.XtraEditors.Senders;

    internal class InputHandler {
        /// <summary>
        /// Sentinel point; SetCharIndexByPosition returns at once when given it, leaving the caret
        /// where it is.
        /// </summary>
        internal static readonly Point InvalidPoint = new Point(-1000, -1000);
        readonly ITextEditControllerOwner owner;
        /// <summary>
        /// Null until AllowUpdateRightToLeft first runs, then holds that result for the lifetime of
        /// the handler.
        /// </summary>
        bool? allowUpdateRightToLeft;
        /// <summary>
        /// CheckTextDirection sets the new direction to the negation of this flag, so true gives
        /// left-to-right and false gives right-to-left.
        /// </summary>
        internal bool LastLeftShiftPressed;
        /// <summary>
        /// Null until the first direction switch in CheckTextDirection; afterwards it holds the
        /// last direction applied.
        /// </summary>
        internal bool? IsRightToLeft;
        /// <summary>
        /// Armed by a Ctrl+Shift key-down and cleared by any other key-down and by every key-up, so
        /// only a Ctrl+Shift press released with no other key in between switches direction.
        /// </summary>
        bool CanUpdateDirection;

        public InputHandler(ITextEditControllerOwner owner) {
            this.owner = owner;
        }

        internal TextEditController Controller => owner.EditController;

        protected Document Document => Controller.Document;

        protected TextEditControllerViewInfo ViewInfo => Controller.ViewInfo;

        protected internal CaretState CaretState => Controller.Caret.State;

        #region ProcessNavigationKey
        /// <summary>
        /// When a selection exists and no extending selection is in progress, Right collapses the
        /// caret to the selection's right edge. Example: selStart 5, selLength 3 gives char 8;
        /// selStart 5, selLength -3 covers 2..5 and gives 5. Otherwise the caret moves one step or
        /// one word. Either way, the undo manager is reset when the caret no longer matches its
        /// current state.
        /// </summary>
        public void ProcessRightButton(int lineIndex, int selStart, int selLength, bool hasControlModifier) {
            if(!CaretState.UnderSelection && selStart > -1 && selLength != 0) {
                CaretState.LineIndex = lineIndex;
                CaretState.CharIndex = selLength < 0 ? selStart : selStart + selLength;
            }
            else {
                MoveCaretToTheRight(hasControlModifier);
            }
            if(!Controller.UndoManager.IsInCurrentState(CaretState.GetLeadingCharIndex(), CaretState.LineIndex)) {
                Controller.UndoManager.Reset();
            }
        }
        /// <summary>
        /// In right-to-left mode the visual right moves toward lower character indices, so the
        /// increment and decrement roles are swapped.
        /// </summary>
        public void MoveCaretToTheRight(bool hasControlModifier) {
            if(Controller.IsRightToLeft) DecrementCharIndex(hasControlModifier); else IncrementCharIndex(hasControlModifier);
        }
        /// <summary>
        /// Mirrors ProcessRightButton but collapses to the left edge. Example: selStart 5,
        /// selLength -3 gives char 2; selStart 5, selLength 3 gives 5.
        /// </summary>
        public void ProcessLeftButton(int lineIndex, int selStart, int selLength, bool hasControlModifier) {
            if(!CaretState.UnderSelection && selStart > -1 && selLength != 0) {
                CaretState.LineIndex = lineIndex;
                CaretState.CharIndex = selLength < 0 ? selStart + selLength : selStart;
            }
            else {
                MoveCaretToTheLeft(hasControlModifier);
            }
            if(!Controller.UndoManager.IsInCurrentState(CaretState.GetLeadingCharIndex(), CaretState.LineIndex)) {
                Controller.UndoManager.Reset();
            }
        }
        public void MoveCaretToTheLeft(bool hasControlModifier) {
            if(Controller.IsRightToLeft) IncrementCharIndex(hasControlModifier); else DecrementCharIndex(hasControlModifier);
        }
        public void ProcessUpButton() {
            CaretState.SaveCharIndex();
            ProcessLineNavigateCore(true);
        }
        /// <summary>
        /// Finds the caret's pixel point, moves it one pixel above the current line or one pixel
        /// below its bottom (Y + FontHeight + 1), and hit-tests there so the caret lands on the
        /// adjacent visual row. X is nudged by one pixel, left when it sits exactly on the text
        /// area's left edge and right otherwise.
        /// </summary>
        void ProcessLineNavigateCore(bool navigateUp) {
            using(StringFormat format = new StringFormat()) {
                ViewInfo.ConfigureStringFormat(format);
                DocumentLine sourceLine = Document.Lines[CaretState.LineIndex];
                var position = Controller.TextProvider.GetCPByChar(sourceLine, format, CaretState.CharIndex, CaretState.Trailing);
                position.Y = navigateUp ? position.Y - 1 : position.Y + sourceLine.FontHeight + 1;
                if(position.X == ViewInfo.TextAreaBounds.X) position.X--; else position.X++;
                SetCharIndexByPosition(position, false);
            }
        }
        /// <summary>
        /// Undo state is reset only for multiline controls; single-line page moves leave it
        /// untouched.
        /// </summary>
        public void ProcessPageButton(bool navigateUp) {
            CaretState.SaveCharIndex();
            ProcessPageNavigateCore(navigateUp);
            if(Controller.Multiline)
                Controller.UndoManager.Reset();
        }
        /// <summary>
        /// Does nothing when all text fits in the text area or there is no vertical scroll bar. The
        /// caret's point is taken before scrolling, so after the scroll the same screen point falls
        /// on a different line.
        /// </summary>
        void ProcessPageNavigateCore(bool navigateUp) {
            if(ViewInfo.TextBounds.Height <= ViewInfo.TextAreaBounds.Height)
                return;
            using(StringFormat format = new StringFormat()) {
                ViewInfo.ConfigureStringFormat(format);
                int curLineInd = CaretState.LineIndex;
                DocumentLine curLine = Document.Lines[curLineInd];
                Point curPos = Controller.TextProvider.GetCPByChar(curLine, format, CaretState.CharIndex, CaretState.Trailing);
                var vScrollBar = ViewInfo.ScrollInfo.VScroll;
                if(vScrollBar == null)
                    return;
                int curValue = vScrollBar.Value;
                // Caret updates are locked while the scroll value changes, and the finally block
                // unlocks them even if setting Value throws.
                Controller.LockUpdateCaret();
                try {
                    if(navigateUp) {
                        vScrollBar.Value = Math.Max(0, vScrollBar.Value - ViewInfo.TextAreaBounds.Height);
                    }
                    else {
                        // The scroll value stays within 0..(TextBounds.Height -
                        // TextAreaBounds.Height). Example: text 1000, area 300, value 600: Page
                        // Down gives min(900, 700) = 700; Page Up from 200 gives max(0, -100) = 0.
                        int maxBound = Math.Max(0, ViewInfo.TextBounds.Height - ViewInfo.TextAreaBounds.Height);
                        vScrollBar.Value = Math.Min(vScrollBar.Value + ViewInfo.TextAreaBounds.Height, maxBound);
                    }
                }
                finally {
                    Controller.UnlockUpdateCaret();
                }
                // If the scroll bar could not move, it is already at the top or bottom, so the
                // caret jumps to the start or end of the document as Ctrl+Home/End would.
                if(curValue == vScrollBar.Value) {
                    ProcessEndHomeButton(navigateUp, true);
                }
                else {
                    // Re-hit-tests the old caret point one pixel lower, nudged one pixel toward
                    // the text direction, against the scrolled content. If the caret is still on
                    // the same line, it falls back to the document start or end.
                    curPos.Y += 1;
                    curPos.X = Controller.IsRightToLeft ? --curPos.X : ++curPos.X;
                    SetCharIndexByPosition(curPos, false);
                    if(curLineInd == CaretState.LineIndex) {
                        ProcessEndHomeButton(navigateUp, true);
                    }
                }
            }
        }
        public void ProcessDownButton() {
            CaretState.SaveCharIndex();
            ProcessLineNavigateCore(false);
        }
        /// <summary>
        /// Letters, digits and non-spacing marks count as word characters. Word navigation and
        /// SelectCurrentWord stop at every other character. Derived handlers may override this.
        /// </summary>
        protected virtual bool IsWordChar(char symbol) {
            return Char.IsLetterOrDigit(symbol) || CharUnicodeInfo.GetUnicodeCategory(symbol) == UnicodeCategory.NonSpacingMark;
        }
        /// <summary>
        /// Moves the caret one step back, or to the start of a word when Ctrl is held. A line with
        /// null text sends the caret to char 0 of the previous line instead.
        /// </summary>
        void DecrementCharIndex(bool hasControlModifier) {
            int lineInd = CaretState.LineIndex;
            DocumentLine line = Document.Lines[lineInd];
            var text = line.Text;
            if(text == null) {
                DecrementLineIndex();
                CaretState.CharIndex = 0;
                return;
            }
            int lineLength = line.Length;
            // One step back from the leading index. If that character is a low surrogate, the
            // caret steps back once more to land on its high surrogate. If it is a combining mark,
            // the caret also steps back once more so it does not stop between a base letter and
            // its mark. Both checks look at the same character.
            int newCharInd = CaretState.GetLeadingCharIndex() - 1;
            if(!String.IsNullOrEmpty(text)) {
                char currentCh = text[Math.Min(Math.Max(newCharInd, 0), line.Length - 1)];
                if(Char.IsLowSurrogate(currentCh))
                    newCharInd--;
                UnicodeCategory currentCategory = Char.GetUnicodeCategory(currentCh);
                if(currentCategory == UnicodeCategory.NonSpacingMark ||
                    currentCategory == UnicodeCategory.EnclosingMark ||
                    currentCategory == UnicodeCategory.SpacingCombiningMark)
                    newCharInd--;
            }
            int calcNewCharInd = newCharInd;
            if(hasControlModifier) {
                calcNewCharInd = GetWordStartIndex(text, calcNewCharInd, lineLength);
            }
            // A negative result either clamps to 0, on the first line or when only the word search
            // went below zero, or wraps to the end of the previous visible line.
            if(calcNewCharInd < 0) {
                if(lineInd == 0 || newCharInd >= 0) {
                    calcNewCharInd = 0;
                }
                else {
                    lineInd = GetPreviousVisibleLineIndex(lineInd);
                    line = Document.Lines[lineInd];
                    calcNewCharInd = line.Length;
                }
            }
            // Landing inside a block with AllowNavigation false snaps the caret to the block's
            // start. Example: block StartIndex 4, Length 3 (chars 4..6), target 5 gives 4. A caret
            // wrapped to a previous line end sits at line.Length and skips this check.
            if(calcNewCharInd < line.Length) {
                Block block = GetDocumentBlock(line, calcNewCharInd);
                if(block != null && block.AllowNavigation == false) {
                    if(calcNewCharInd < block.StartIndex + block.Length)
                        calcNewCharInd = block.StartIndex;
                }
            }
            CaretState.CharIndex = calcNewCharInd;
            CaretState.LineIndex = lineInd;
        }
        /// <summary>
        /// Returns the line just before; derived handlers can override it to skip lines.
        /// </summary>
        protected virtual int GetPreviousVisibleLineIndex(int lineIndex) {
            return lineIndex - 1;
        }
        /// <summary>
        /// Linear search for the block whose range StartIndex..StartIndex+Length-1 contains index.
        /// Returns null when the line has no blocks or none covers the index.
        /// </summary>
        Block GetDocumentBlock(DocumentLine line, int index) {
            var blocks = line.Blocks;
            if(blocks == null)
                return null;
            for(int i = 0; i < blocks.Length; i++) {
                Block block = blocks[i];
                if(block.StartIndex <= index && (block.StartIndex + block.Length - 1) >= index)
                    return block;
            }
            return null;
        }
        /// <summary>
        /// Moves the caret one step forward, or to the next word start when Ctrl is held. A line
        /// with null text sends the caret to char 0 of the next line instead.
        /// </summary>
        void IncrementCharIndex(bool hasControlModifier) {
            int lineInd = CaretState.LineIndex;
            DocumentLine line = Document.Lines[lineInd];
            var text = line.Text;
            if(text == null) {
                IncrementLineIndex();
                CaretState.CharIndex = 0;
                return;
            }
            int lineLength = line.Length;
            // Skips a whole surrogate pair and a following combining mark before the +1. Example:
            // text "e" + U+0301 + "x" with the caret at 0: text[1] is a non-spacing mark, so
            // newCharInd becomes 1 and then 2, which places the caret after the accent.
            int newCharInd = CaretState.GetLeadingCharIndex();
            if(!String.IsNullOrEmpty(text)) {
                if(Char.IsHighSurrogate(text[Math.Min(newCharInd, text.Length - 1)]))
                    newCharInd++;
                UnicodeCategory category = Char.GetUnicodeCategory(text[Math.Min(newCharInd + 1, text.Length - 1)]);
                if(category == UnicodeCategory.NonSpacingMark ||
                    category == UnicodeCategory.EnclosingMark ||
                    category == UnicodeCategory.SpacingCombiningMark)
                    newCharInd++;
            }
            newCharInd = newCharInd + 1;
            int calcNewCharInd = newCharInd;
            if(hasControlModifier) {
                // The word search starts from the character just stepped over, not from the new
                // position.
                calcNewCharInd = GetWordEndIndex(text, calcNewCharInd - 1, lineLength);
            }
            // Moving past the line end stays at line end on the last line and otherwise moves to
            // char 0 of the next visible line.
            if(calcNewCharInd > lineLength) {
                if(lineInd >= Document.LinesCount - 1) {
                    calcNewCharInd = lineLength;
                }
                else {
                    lineInd = GetNextVisibleLineIndex(lineInd);
                    calcNewCharInd = 0;
                }
            }
            CaretState.LineIndex = lineInd;
            // Landing after the start of a non-navigable block puts the caret on the block's last
            // character with the trailing flag set, just after the block. Example: block 4..6 with
            // target 5 calls SetCharIndex(6, true).
            if(calcNewCharInd < line.Length) {
                Block block = GetDocumentBlock(line, calcNewCharInd);
                if(block != null && block.AllowNavigation == false) {
                    if(calcNewCharInd > block.StartIndex) {
                        CaretState.SetCharIndex(block.StartIndex + block.Length - 1, true);
                        return;
                    }
                }
            }
            CaretState.CharIndex = calcNewCharInd;
        }
        /// <summary>
        /// Returns the line just after; derived handlers can override it to skip lines.
        /// </summary>
        protected virtual int GetNextVisibleLineIndex(int lineIndex) {
            return lineIndex + 1;
        }
        /// <summary>
        /// Walks backward from charIndex. Indices at or past length are skipped, and whitespace is
        /// skipped until the first non-white character. After that, the walk stops at the first
        /// whitespace or non-word character and returns the index after it, capped at charIndex.
        /// Example: "foo bar", charIndex 6 scans r, a, b, hits the space at 3, and returns 4. A
        /// punctuation character at charIndex returns charIndex itself. Reaching the line start
        /// returns -1.
        /// </summary>
        protected virtual int GetWordStartIndex(string text, int charIndex, int length) {
            bool space = false;
            int index;
            for(index = charIndex; index >= 0; index--) {
                if(index >= length)
                    continue;
                char symbol = text[index];
                bool isWhiteSpace = Char.IsWhiteSpace(symbol);
                if(!isWhiteSpace || space) {
                    space = true;
                    if(isWhiteSpace || !IsWordChar(symbol)) {
                        index = Math.Min(charIndex, index + 1);
                        break;
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// Walks forward from charIndex. Leading whitespace is skipped. Whitespace after a
        /// non-white character marks a gap, and the next non-white character ends the walk, so the
        /// result is the next word's start. Example: "foo bar", charIndex 0 returns 4. A non-word
        /// character stops the walk there, but the result is always at least charIndex + 1, so a
        /// lone punctuation character is stepped over. Running off the end returns length.
        /// </summary>
        protected virtual int GetWordEndIndex(string text, int charIndex, int length) {
            bool space = false;
            bool wordChar = false;
            int index;
            for(index = charIndex; index < length; index++) {
                char symbol = text[index];
                if(Char.IsWhiteSpace(symbol)) {
                    if(wordChar)
                        space = true;
                    continue;
                }
                wordChar = true;
                if(space) break;
                if(!IsWordChar(symbol)) {
                    index = Math.Max(charIndex + 1, index);
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Clamped so a line index below 0 is never set.
        /// </summary>
        void DecrementLineIndex() {
            CaretState.LineIndex = Math.Max(GetPreviousVisibleLineIndex(CaretState.LineIndex), 0);
        }
        /// <summary>
        /// Clamped to the last line.
        /// </summary>
        void IncrementLineIndex() {
            CaretState.LineIndex = Math.Min(GetNextVisibleLineIndex(CaretState.LineIndex), Document.LinesCount - 1);
        }
        /// <summary>
        /// With Ctrl, goes to the document start or to the end of the last line. Without word wrap,
        /// Home uses GetHomeIndexSimple and End uses the logical line's length. With word wrap,
        /// Home and End act on the visual row under the caret.
        /// </summary>
        public void ProcessEndHomeButton(bool isHome, bool hasControlModifier) {
            if(hasControlModifier) {
                if(isHome) {
                    CaretState.LineIndex = 0;
                    CaretState.CharIndex = 0;
                }
                else {
                    int linesCount = Document.LinesCount - 1;
                    CaretState.CharIndex = Document.Lines[linesCount].Length;
                    CaretState.LineIndex = linesCount;
                }
            }
            else {
                if(!Controller.WordWrap) {
                    if(isHome)
                        CaretState.CharIndex = GetHomeIndexSimple();
                    else
                        CaretState.CharIndex = Document.Lines[CaretState.LineIndex].Length;
                }
                else {
                    using(StringFormat format = new StringFormat()) {
                        ViewInfo.ConfigureStringFormat(format);
                        int lineInd = CaretState.LineIndex;
                        DocumentLine line = Document.Lines[lineInd];
                        // Hit-tests the caret's row one pixel below its top, at X = -1 and at X =
                        // control width, to get the characters at both physical ends of the
                        // wrapped row.
                        Point position = Controller.TextProvider.GetCPByChar(line, format, CaretState.CharIndex, CaretState.Trailing);
                        position.Y += 1;
                        position.X = -1;
                        bool leading, leading2;
                        int charInd = GetCharIndexByPosition(line, lineInd, position, false, out leading);
                        position.X = Controller.Owner.Instance.Width;
                        int charInd2 = GetCharIndexByPosition(line, lineInd, position, false, out leading2);
                        // Each end's effective position is its index plus 1 when the hit-test flag
                        // is set. These values are taken before the surrogate and combining-mark
                        // adjustments below.
                        int s1 = leading ? charInd + 1 : charInd;
                        int s2 = leading2 ? charInd2 + 1 : charInd2;
                        if(leading) {
                            if(Char.IsHighSurrogate(line.Text[Math.Min(charInd, line.Length - 1)]))
                                charInd++;
                            UnicodeCategory category = Char.GetUnicodeCategory(line.Text[Math.Min(charInd + 1, line.Text.Length - 1)]);
                            if(category == UnicodeCategory.NonSpacingMark ||
                                category == UnicodeCategory.EnclosingMark ||
                                category == UnicodeCategory.SpacingCombiningMark)
                                charInd++;
                        }
                        if(leading2) {
                            if(Char.IsHighSurrogate(line.Text[Math.Min(charInd2, line.Length - 1)]))
                                charInd2++;
                            UnicodeCategory category2 = Char.GetUnicodeCategory(line.Text[Math.Min(charInd2 + 1, line.Text.Length - 1)]);
                            if(category2 == UnicodeCategory.NonSpacingMark ||
                                category2 == UnicodeCategory.EnclosingMark ||
                                category2 == UnicodeCategory.SpacingCombiningMark)
                                charInd2++;
                        }
                        // Home takes whichever end has the smaller effective position and End the
                        // larger. The choice does not depend on which physical side is which, so
                        // it works for both left-to-right and right-to-left rows.
                        if(isHome) {
                            if(s1 < s2)
                                CaretState.SetCharIndex(charInd, leading);
                            else
                                CaretState.SetCharIndex(charInd2, leading2);
                        }
                        else {
                            if(s1 > s2)
                                CaretState.SetCharIndex(charInd, leading);
                            else
                                CaretState.SetCharIndex(charInd2, leading2);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Home target on an unwrapped line; derived handlers may override it.
        /// </summary>
        protected virtual int GetHomeIndexSimple() {
            return 0;
        }

        #endregion ProcessNavigationKey
        /// <summary>
        /// A selection, if present, is removed and nothing else happens. Otherwise one character
        /// before the caret is deleted, or at column 0 the line is joined to the previous one.
        /// </summary>
        public void ProcessBackButton() {
            if(!RemoveSelectedChars()) {
                CaretState.ClearSelection();
                int curCharPos = CaretState.GetLeadingCharIndex();
                if(curCharPos > 0) {
                    Remove(CaretState.LineIndex, true);
                }
                else {
                    if(CaretState.LineIndex > 0) {
                        // Removes from the end of the previous line to char 0 of the current line,
                        // which merges the two lines. initCharIndex holds a line index and length
                        // holds 0; they are passed in RemoveString's endLine and endChar
                        // positions, matching RemoveSelectedChars.
                        int initLineIndex = CaretState.LineIndex - 1;
                        int initCharIndex = CaretState.LineIndex;
                        int lineLength = Document.Lines[CaretState.LineIndex - 1].Length;
                        int length = curCharPos;
                        Document.RemoveString(initLineIndex, lineLength, initCharIndex, length, true);
                    }
                    else {
                        Remove(CaretState.LineIndex, true);
                    }
                }
            }
            // Layout is recalculated after every call, even when nothing was removed.
            ViewInfo.CalcViewInfo();
        }

        public void ProcessDeleteButton(bool control) {
            if(!RemoveSelectedChars()) {
                CaretState.ClearSelection();
                DocumentLine docLine = Document.Lines[CaretState.LineIndex];
                if(!control) {
                    // At the end of a line that is not the last, Delete removes the line break by
                    // removing from line end to char 0 of the next line.
                    if(CaretState.GetLeadingCharIndex() == docLine.Length && CaretState.LineIndex < Document.LinesCount - 1) {
                        Document.RemoveString(CaretState.LineIndex, docLine.Length, CaretState.LineIndex + 1, 0, true);
                    }
                    else {
                        Remove(CaretState.LineIndex, false);
                    }
                }
                else {
                    // Ctrl+Delete turns the span from the caret to the next word start into a
                    // selection, resets undo state, and removes that selection like a normal
                    // selected deletion.
                    CaretState.UnderSelection = true;
                    IncrementCharIndex(true);
                    Controller.UndoManager.Reset();
                    Controller.InputHandler.RemoveSelectedChars();
                    Controller.InputHandler.UpdateCaretPosition();
                }
            }
            ViewInfo.CalcViewInfo();
        }
        public void SetSelectedText(string value) {
            Insert(value);
        }
        /// <summary>
        /// Orders the selection lines, then reads each end's char index from its line's own
        /// selection state. An empty document, a missing selection, or an out-of-range index yields
        /// an empty string.
        /// </summary>
        public string GetSelectedText() {
            if(!Document.HasText) return String.Empty;
            int start = Math.Min(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
            int end = Math.Max(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
            if(start < 0 && end < 0) return String.Empty;
            string startText = Document.Lines[start].Text;
            string endText = Document.Lines[end].Text;
            int startChar = GetSelectionStartCharIndex(start);
            if(startChar < 0 || startChar > startText.Length) return String.Empty;
            int endChar = GetSelectionEndCharIndex(end);
            if(endChar < 0 || endChar > endText.Length) return String.Empty;
            if(start == end) {
                return startText.Substring(startChar, Math.Max(0, endChar - startChar));
            }
            else {
                StringBuilder sb = new StringBuilder(128);
                // A multi-line result joins lines with Environment.NewLine via AppendLine. Only
                // the tail of the first line and the head of the last line are taken.
                sb.AppendLine(startText.Substring(startChar, startText.Length - startChar));
                for(int i = start + 1; i < end; i++) {
                    sb.AppendLine(Document.Lines[i].Text);
                }
                sb.Append(endText.Substring(0, endChar));
                return sb.ToString();
            }
        }
        /// <summary>
        /// The text is removed only after Copy reports success, so masked text or a failed
        /// clipboard write never deletes it.
        /// </summary>
        public void Cut() {
            if(Copy()) {
                RemoveSelectedChars();
            }
        }
        public bool Copy() {
            // Copying is refused while a password character or the system password character masks
            // the text.
            if(Controller.PasswordChar != 0 || Controller.UseSystemPasswordChar) return false;
            string text = GetSelectedText();
            if(String.IsNullOrEmpty(text))
                return false;
            // Wraps the text in a Windows Forms DataObject and converts it to the portable form
            // before writing. Any exception during conversion or the clipboard write makes Copy
            // return false.
            DataObject dataObj = new DataObject(text);
            try {
                IPortableDataObject portableDataObj = ((IDataObject)dataObj).ToPortable();
                return SafeClipboardWin.Instance.SetDataObject(portableDataObj, true);
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Prefers Unicode text over plain text. Returns null when the clipboard is empty or holds
        /// neither format.
        /// </summary>
        protected virtual string GetClipboardTextData() {
            IPortableDataObject portableDataObj = SafeClipboardWin.Instance.GetDataObject();
            if(portableDataObj == null)
                return null;
            if(portableDataObj.GetDataPresent(DataFormats.UnicodeText))
                return portableDataObj.GetData(DataFormats.UnicodeText) as string;
            if(portableDataObj.GetDataPresent(DataFormats.Text))
                return portableDataObj.GetData(DataFormats.Text) as string;
            return null;
        }
        public void ClipboardPaste() {
            string text = GetClipboardTextData();
            if(text != null)
                Paste(text);
        }
        public void Paste(string value) {
            Insert(value);
        }
        public void SelectAll(bool reversed = false) {
            CaretState.SelectAll(reversed);
        }
        internal virtual void Append(string text) {
            Document.Append(text);
        }
        /// <summary>
        /// Places the caret at the current char's pixel point without scrolling. For empty text,
        /// when that point equals the text origin, the caret's own start placement is used instead.
        /// </summary>
        public void UpdateCaretPosition() {
            int lineInd = CaretState.LineIndex;
            DocumentLine docLine = Document.Lines[lineInd];
            Point point2 = GetCPByChar(docLine, lineInd, CaretState.CharIndex, CaretState.Trailing);
            if(point2.X == ViewInfo.TextBounds.X && point2.Y == ViewInfo.TextBounds.Y && string.IsNullOrEmpty(Controller.Text)) {
                Controller.Caret.SetToStart();
                return;
            }
            Controller.Caret.SetPosition(point2.X, point2.Y);
        }
        /// <summary>
        /// Maps a point to a line and char, stores both with the trailing flag, saves the char
        /// index, then scrolls so the caret is visible and positions it.
        /// </summary>
        public virtual void SetCharIndexByPosition(Point position, bool isMousePosition) {
            if(position == InvalidPoint) return;
            int lineInd, charInd;
            DocumentLine docLine;
            bool trailing;
            GetCharByPosition(position, isMousePosition, out docLine, out lineInd, out charInd, out trailing);
            CaretState.LineIndex = lineInd;
            CaretState.SetCharIndex(charInd, trailing);
            CaretState.SaveCharIndex();
            SetCaretPositionCore(docLine);
        }
        /// <summary>
        /// X is made relative to the text start, except with far alignment where it stays absolute.
        /// The line is picked from Y minus the scroll offset. Y is then clamped between the first
        /// line's top plus the font's internal leading and the found line's bottom plus TopPadding,
        /// so points above or below the text still resolve to a character.
        /// </summary>
        protected void GetCharByPosition(Point position, bool isMousePosition, out DocumentLine line, out int lineIndex, out int charPosition, out bool trailing) {
            int xPos = (Controller.ActualTextPosition == StringAlignment.Far) ? position.X : position.X - ViewInfo.TextXPos;
            Point newPoint = new Point(xPos, position.Y);
            TextEditControllerViewInfo viewInfo = Controller.ViewInfo;
            int yPos = position.Y - viewInfo.ScrollPosition.Y;
            line = Document.GetLineByTop(yPos, out lineIndex);
            int yTop = Document.Lines[0].Top + viewInfo.ScrollPosition.Y;
            int lineIntLeading = Controller.TextProvider.FontMetrics.InternalLeading;
            newPoint.Y = Math.Min(Document.GetLineBottom(lineIndex) + Controller.TopPadding, Math.Max(newPoint.Y, yTop + lineIntLeading));
            charPosition = GetCharIndexByPosition(line, lineIndex, newPoint, isMousePosition, out trailing);
        }
        internal int GetLineIndexByPosition(Point position) {
            int lineInd, charPosition;
            DocumentLine line;
            bool trailing;
            GetCharByPosition(position, true, out line, out lineInd, out charPosition, out trailing);
            return lineInd;
        }
        /// <summary>
        /// Refreshes layout when the document is dirty. Returns '\0' for no line or an empty line.
        /// A trailing hit reads the next character, clamped to the line's last character.
        /// </summary>
        internal char GetCharFromPosition(Point position) {
            if(Document.IsDirty)
                Controller.CheckViewInfo();
            int lineInd, charInd;
            DocumentLine docLine;
            bool trailing;
            GetCharByPosition(position, true, out docLine, out lineInd, out charInd, out trailing);
            if(docLine == null) return '\0';
            if(trailing) charInd++;
            if(String.IsNullOrEmpty(docLine.Text)) return '\0';
            return docLine.Text[Math.Min(charInd, docLine.Text.Length - 1)];
        }
        internal int GetCharIndexByPosition(Point position) {
            if(Document.IsDirty)
                Controller.CheckViewInfo();
            int lineInd, charInd;
            DocumentLine docLine;
            bool trailing;
            GetCharByPosition(position, true, out docLine, out lineInd, out charInd, out trailing);
            if(docLine == null) return -1;
            if(trailing) charInd++;
            var lines = Document.Lines;
            for(int i = 0, cnt = lines.Count; i < cnt; i++) {
                DocumentLine currDocLine = lines[i];
                if(currDocLine == docLine)
                    break;
                charInd += currDocLine.Length + 2;
            }
            return charInd;
        }
        internal int GetLineFromCharIndex(int charIndex, out int length) {
            if(Document.IsDirty)
                Controller.CheckViewInfo();
            List<DocumentLine> lines = Document.Lines;
            int cnt = lines.Count;
            int count = 0;
            int lineInd = 0;
            for(int i = 0; i < cnt; i++) {
                int lineLength = lines[i].Length;
                count += lineLength + 2;
                if(count > charIndex) {
                    length = lineLength;
                    return lineInd;
                }
                lineInd++;
            }
            length = -1;
            return -1;
        }
        /// <summary>
        /// Picks the first line whose start offset plus length reaches charIndex, so an index at a
        /// line's end maps to that line's end. Negative or too-large indices return Point.Empty.
        /// </summary>
        internal Point GetPositionFromCharIndex(int charIndex) {
            if(charIndex < 0)
                return Point.Empty;
            List<DocumentLine> lines = Document.Lines;
            int cnt = lines.Count;
            int count = 0;
            int lineIndex = -1;
            DocumentLine srcLine = null;
            bool lineFinded = false;
            for(int i = 0; i < cnt; i++) {
                srcLine = lines[i];
                lineIndex = i;
                int lineLength = srcLine.Length;
                if((count + lineLength) >= charIndex) {
                    lineFinded = true;
                    break;
                }
                count += lineLength + 2;
            }
            if(srcLine == null || !lineFinded)
                return Point.Empty;
            if(Document.IsDirty)
                Controller.CheckViewInfo();
            return GetCPByChar(srcLine, lineIndex, charIndex - count, false);
        }
        /// <summary>
        /// Returns the flat offset of a line's first character using the same
        /// two-characters-per-break counting. Returns -1 when lineIndex is out of range.
        /// </summary>
        internal int GetFirstCharIndexFromLine(int lineIndex) {
            if(Document.IsDirty)
                Controller.CheckViewInfo();
            List<DocumentLine> lines = Document.Lines;
            int cnt = lines.Count;
            int curCharIndex = 0;
            DocumentLine srcLine = null;
            for(int i = 0; i < cnt; i++) {
                srcLine = lines[i];
                if(i == lineIndex) {
                    return curCharIndex;
                }
                curCharIndex += srcLine.Length + 2;
            }
            return -1;
        }
        /// <summary>
        /// Makes sure the line's layout state is current before asking the text provider for the
        /// pixel point of the char.
        /// </summary>
        internal Point GetCPByChar(DocumentLine line, int lineIndex, int charIndex, bool trailing) {
            ViewInfo.CheckLineState(line, lineIndex);
            using(StringFormat format = new StringFormat()) {
                ViewInfo.ConfigureStringFormat(format);
                return Controller.TextProvider.GetCPByChar(line, format, charIndex, trailing);
            }
        }
        /// <summary>
        /// An empty line always maps to char 0 with no trailing flag. Otherwise the point is
        /// shifted by the vertical scroll offset before the provider hit-tests it.
        /// </summary>
        int GetCharIndexByPosition(DocumentLine line, int lineIndex, Point point, bool isMousePosition, out bool trailing) {
            if(string.IsNullOrEmpty(line.Text)) {
                trailing = false;
                return 0;
            }
            int charIndex;
            using(StringFormat format = new StringFormat()) {
                ViewInfo.ConfigureStringFormat(format);
                point.Y = point.Y - ViewInfo.ScrollPosition.Y;
                ViewInfo.CheckLineState(line, lineIndex);
                charIndex = Controller.TextProvider.GetCharIndexByPosition(line, format, point, isMousePosition, out trailing);
            }
            return charIndex;
        }
        /// <summary>
        /// The out values stay -1, -1 and false and the result is null when no line lies under the
        /// point.
        /// </summary>
        public virtual Block CalcBlockHitTest(Document document, Point pos, out int lineIndex, out int index, out bool trailing) {
            lineIndex = -1;
            index = -1;
            trailing = false;
            DocumentLine line = document.GetLineByTop(pos.Y - ViewInfo.ScrollPosition.Y, out lineIndex);
            if(line == null)
                return null;
            using(StringFormat format = new StringFormat()) {
                ViewInfo.ConfigureStringFormat(format);
                ViewInfo.CheckLineState(line, lineIndex);
                return Controller.TextProvider.CalcBlockHitTestCore(line, pos, format, true, false, out index, out trailing);
            }
        }
        /// <summary>
        /// Positions the caret at the start position when the text is empty and the caret is at the
        /// origin. Otherwise the caret is placed at its character and the view scrolls to show it.
        /// </summary>
        public void SetCPbyChar() {
            DocumentLine docLine = Document.Lines[CaretState.LineIndex];
            if(CaretState.GetLeadingCharIndex() == 0 && CaretState.LineIndex == 0 && string.IsNullOrEmpty(Controller.Text)) {
                Controller.Caret.SetToStart();
                return;
            }
            SetCaretPositionCore(docLine);
        }
        protected void SetCaretPositionCore(DocumentLine source) {
            Point point = GetCPByChar(source, CaretState.LineIndex, CaretState.CharIndex, CaretState.Trailing);
            int y = ScrollVertical(point.Y);
            int x = ScrollHorizontal(point.X);
            Controller.Caret.SetPosition(x, y);
        }
        /// <summary>
        /// If the caret's y is above the text area, the view scrolls and y becomes the area top. If
        /// the line's bottom falls below the area, the view scrolls by the overshoot and y becomes
        /// Bottom - FontHeight. With alignTop, the whole y is used instead of the overshoot. Bounds
        /// are updated in every case.
        /// </summary>
        protected virtual int ScrollVertical(int y, bool alignTop = false) {
            DocumentLine source = Document.Lines[CaretState.LineIndex];
            int top = ViewInfo.TextAreaBounds.Top;
            if(y < top) {
                int init = ViewInfo.TextYPos;
                int delta = y - top;
                int res = init - delta - top;
                y = top;
                ViewInfo.ScrollVertical(res);
            }
            else if((y + source.FontHeight) > ViewInfo.TextAreaBounds.Bottom) {
                int init = ViewInfo.TextYPos;
                int pos = y;
                if(!alignTop) {
                    pos -= ViewInfo.TextAreaBounds.Bottom;
                    pos += source.FontHeight;
                }
                int res = init - pos - top;
                y = ViewInfo.TextAreaBounds.Bottom - source.FontHeight;
                ViewInfo.ScrollVertical(res);
            }
            ViewInfo.UpdateBounds();
            return y;
        }
        /// <summary>
        /// Scrolls horizontally when x falls outside the text area, using separate offset rules for
        /// far alignment and for near alignment. The returned x is clamped to the area edge, or one
        /// pixel past it for near alignment. TextXPos is then synced to the scroll position.
        /// </summary>
        int ScrollHorizontal(int x) {
            if(Controller.ActualTextPosition == StringAlignment.Far) {
                if(x > ViewInfo.TextAreaBounds.Right) {
                    int res = -ViewInfo.TextXPos + x + 1;
                    x = ViewInfo.TextAreaBounds.Right;
                    ViewInfo.Scroll(res);
                }
                if(x < ViewInfo.TextAreaBounds.Left) {
                    int res = -ViewInfo.TextXPos + x + ViewInfo.TextAreaBounds.Width;
                    x = ViewInfo.TextAreaBounds.Left;
                    ViewInfo.Scroll(res);
                }
            }
            else {
                if(x > ViewInfo.TextAreaBounds.Right) {
                    int res = ViewInfo.TextXPos - x + ViewInfo.TextAreaBounds.Width - ViewInfo.TextAreaBounds.Left;
                    x = ViewInfo.TextAreaBounds.Right + 1;
                    ViewInfo.Scroll(res);
                }
                if(x < ViewInfo.TextAreaBounds.Left) {
                    int init = ViewInfo.TextXPos - ViewInfo.TextAreaBounds.Left;
                    int pos = x - ViewInfo.TextAreaBounds.Left;
                    int res = init - pos;
                    x = ViewInfo.TextAreaBounds.Left - 1;
                    ViewInfo.Scroll(res);
                }
            }
            ViewInfo.TextXPos = ViewInfo.ScrollPosition.X;
            ViewInfo.UpdateBounds();
            return x;
        }
        public bool RecalcLines(GraphicsCache cache) {
            return RecalcLines(cache, Controller.Document, Controller.TextProvider);
        }
        /// <summary>
        /// The DirectX mode flag is copied on every call, even when nothing is recalculated. A
        /// clean document returns false. Otherwise the dirty flag is cleared, every line is
        /// measured, selection state is reset, the widest line width is stored, and the method
        /// returns true.
        /// </summary>
        protected internal bool RecalcLines(GraphicsCache cache, Document document, UniscribeTextProvider provider) {
            document.IsDirectXMode = cache.UseDirectXPaint;
            if(!document.IsDirty) return false;
            document.IsDirty = false;
            var maxLineWidth = provider.Calculate(cache, document.Lines);
            document.Owner.ViewInfo.UpdateSelectionState = UpdateSelectionState.Default;
            document.MaxLineWidth = maxLineWidth;
            return true;
        }
        /// <summary>
        /// Marks a single line dirty inside a graphics cache action and recomputes the document's
        /// maximum width from the previous value.
        /// </summary>
        internal void RecalcLine(Document document, DocumentLine line) {
            Controller.ViewInfo.ProcessGraphicsCacheAction(cache => {
                line.IsDirty = true;
                document.Owner.ViewInfo.UpdateSelectionState = UpdateSelectionState.Default;
                document.MaxLineWidth = Controller.GetDocumentMaxWidth(cache, document.MaxLineWidth);
            });
        }
        /// <summary>
        /// Queries once whether any right-to-left input language is installed. Without one,
        /// CheckTextDirection never switches direction.
        /// </summary>
        public bool AllowUpdateRightToLeft {
            get {
                if(!allowUpdateRightToLeft.HasValue) {
                    allowUpdateRightToLeft = InputLanguageExtension.HasRightToLeftInputLanguagesInstalled();
                }
                return allowUpdateRightToLeft.Value;
            }
        }
        /// <summary>
        /// A Ctrl+Shift key-down arms the switch and the following key-up applies it. The
        /// controller is reset and redrawn only when the direction actually changes.
        /// </summary>
        public void CheckTextDirection(Keys key, bool keyUp) {
            if(!AllowUpdateRightToLeft)
                return;
            if(keyUp) {
                if(CanUpdateDirection) {
                    bool newValue = !LastLeftShiftPressed;
                    // reset animation bitmaps and recalc view info
                    if(!IsRightToLeft.HasValue || IsRightToLeft.Value != newValue) {
                        IsRightToLeft = newValue;
                        Controller.Animator.ReleaseAnimationBitmaps();
                        Controller.Reset();
                        Controller.Invalidate();
                    }
                }
                CanUpdateDirection = false;
            }
            else {
                // The key value combines ShiftKey with the Shift and Control modifiers, so this
                // matches Shift pressed while Ctrl is held.
                if(key == (Keys.ShiftKey | Keys.Shift | Keys.Control)) {
                    CanUpdateDirection = true;
                }
                else CanUpdateDirection = false;
            }
        }
        #region Key Processing
        /// <summary>
        /// Any selection is removed first, so a typed character replaces it. CR and LF both go to
        /// the line break handler, and other characters are inserted at the caret.
        /// </summary>
        internal virtual void ProcessChar(char ch) {
            RemoveSelectedChars();
            switch(ch) {
                case '\n':
                case '\r':
                    ProcessCaretReturn();
                    break;
                case '\t':
                    ProcessTab();
                    break;
                default:
                    Document.InsertChar(CaretState.LineIndex, CaretState.GetLeadingCharIndex(), ch, true);
                    break;
            }
        }
        /// <summary>
        /// Line breaks are ignored unless the control is multiline and accepts Return.
        /// </summary>
        protected virtual void ProcessCaretReturn() {
            if(!Controller.Multiline || !Controller.AcceptsReturn)
                return;
            Document.InsertLineBreak(CaretState.LineIndex, CaretState.GetLeadingCharIndex());
        }
        /// <summary>
        /// Tabs are inserted as characters only when the control accepts Tab.
        /// </summary>
        protected virtual void ProcessTab() {
            if(!Controller.AcceptsTab) return;
            Document.InsertChar(CaretState.LineIndex, CaretState.GetLeadingCharIndex(), '\t', true);
        }
        /// <summary>
        /// The caret's index is clamped to the line's last character; an empty line gives -1 and
        /// exits. Unless Shift is held, the selection is cleared first. The caret then moves back
        /// to a word start unless it already sits, not trailing, on a word character preceded by a
        /// non-word character. Finally it extends a selection forward to the next word start.
        /// </summary>
        internal void SelectCurrentWord() {
            CaretState state = Controller.Caret.State;
            int lineIndex = state.LineIndex;
            if(lineIndex < 0 || lineIndex >= Document.Lines.Count) return;
            DocumentLine line = Document.Lines[lineIndex];
            int index = Math.Min(state.GetLeadingCharIndex(), line.Text.Length - 1);
            if(index < 0) return;
            char ch = line.Text[index];
            if((Control.ModifierKeys & Keys.Shift) == 0)
                state.ClearSelection();
            if(!IsWordChar(ch) || index <= 0 || IsWordChar(line.Text[index - 1]) || state.Trailing)
                DecrementCharIndex(true);
            state.UnderSelection = true;
            IncrementCharIndex(true);
        }
        #endregion
        /// <summary>
        /// Returns false when there is nothing to remove, including a zero-width range on one line.
        /// The char indices are read from each line's selection before ClearSelection runs. A
        /// single-line range given right to left is swapped so start is before end.
        /// </summary>
        internal bool RemoveSelectedChars() {
            if(!CaretState.ContainsSelection) return false;
            int startLine = Math.Min(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
            int endLine = Math.Max(CaretState.SelectionStartLine, CaretState.SelectionEndLine);
            int startChar = GetSelectionStartCharIndex(startLine);
            int endChar = GetSelectionEndCharIndex(endLine);
            if(startLine == endLine) {
                if(startChar == endChar) {
                    CaretState.ClearSelection();
                    return false;
                }
                if(startChar > endChar) {
                    int temp = startChar;
                    startChar = endChar;
                    endChar = temp;
                }
            }
            CaretState.ClearSelection();
            Document.RemoveString(startLine, startChar, endLine, endChar, true);
            return true;
        }
        /// <summary>
        /// Returns the right edge of a line's selection; with negative length, SelectionStart is
        /// the right edge. Example: start 5, length -3 gives 5, while GetSelectionStartCharIndex
        /// gives 2. A line with no selection gives 0 here and its length for the start, so it
        /// yields an empty range.
        /// </summary>
        internal int GetSelectionEndCharIndex(int lineInd) {
            DocumentLine line = Document.Lines[lineInd];
            if(!line.ContainsSelection) return 0;
            return line.SelectionLength >= 0 ? line.SelectionStart + line.SelectionLength : line.SelectionStart;
        }
        internal int GetSelectionStartCharIndex(int lineInd) {
            DocumentLine line = Document.Lines[lineInd];
            if(!line.ContainsSelection)
                return line.Length;
            return line.SelectionLength >= 0 ? line.SelectionStart : line.SelectionStart + line.SelectionLength;
        }
        internal virtual void Insert(string text) {
            RemoveSelectedChars();
            InsertCore(text);
        }
        /// <summary>
        /// Parses the text into a temporary Document so multi-line input is split into lines, then
        /// commits it as a change over the zero-width range at the caret. Afterwards the caret's
        /// line and char are clamped to the edited document before redrawing.
        /// </summary>
        protected void InsertCore(string text) {
            Document todo = new Document(Controller);
            todo.SetText(text, true, true);
            int curCharInd = CaretState.GetLeadingCharIndex();
            Document.CommitChange(CaretState.LineIndex, curCharInd, CaretState.LineIndex, curCharInd, todo);
            if(CaretState.LineIndex >= Document.LinesCount) {
                CaretState.LineIndex = Document.LinesCount - 1;
            }
            DocumentLine currentLine = Document.Lines[CaretState.LineIndex];
            if(currentLine == null) return;
            int newLineLength = currentLine.Length;
            if(CaretState.GetLeadingCharIndex() > newLineLength) {
                CaretState.CharIndex = newLineLength;
            }
            Controller.Redraw(true);
        }
        /// <summary>
        /// The fourth RemoveString argument is an end char index, not a length. Backspace removes
        /// from one before the caret up to the caret, stepping back over a low surrogate so both
        /// halves of a pair go. Delete removes from the caret to one past it, extended by one for a
        /// high surrogate and by one more when the next character is a combining mark.
        /// </summary>
        void Remove(int lineIndex, bool backspace) {
            int charIndex = CaretState.GetLeadingCharIndex();
            string text = Document.Lines[lineIndex].Text;
            int startIndex, len;
            if(backspace) {
                startIndex = Math.Max(0, charIndex - 1);
                if(!String.IsNullOrEmpty(text) && Char.IsLowSurrogate(text[Math.Min(startIndex, text.Length - 1)])) startIndex--;
                len = charIndex;
            }
            else {
                startIndex = Math.Max(0, charIndex);
                len = charIndex;
                if(!String.IsNullOrEmpty(text)) {
                    if(Char.IsHighSurrogate(text[Math.Min(startIndex, text.Length - 1)])) len++;
                    UnicodeCategory category = Char.GetUnicodeCategory(text[Math.Min(startIndex + 1, text.Length - 1)]);
                    if(category == UnicodeCategory.NonSpacingMark ||
                        category == UnicodeCategory.EnclosingMark ||
                        category == UnicodeCategory.SpacingCombiningMark)
                        len++;
                    len++;
                }
            }
            Document.RemoveString(lineIndex, startIndex, lineIndex, len, backspace);
        }
    }
}
