/*
 * Adapts the editor's input handling to syntax editing. Vertical navigation goes through the
 * folding manager's visible lines, and a click on a collapsed line puts the caret at its context
 * end. Tab with a multi-line selection indents the selected lines. Typed characters are also
 * passed to the autocomplete handler, and pasted text gets CRLF line breaks. Home toggles between
 * the indentation and column 0. Word movement uses three character classes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.TextEditController.Caret;
using CYMENEX.XtraEditors.TextEditController.InputHandler;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    class SyntaxEditInputHandler : InputHandler {
        public SyntaxEditInputHandler(ITextEditControllerOwner owner)
            : base(owner) {
            SyntaxEdit = (SyntaxEdit)owner.Instance;
        }
        protected SyntaxEdit SyntaxEdit { get; }
        protected new SyntaxDocument Document { get { return (SyntaxDocument)base.Document; } }
        internal new SyntaxEditController Controller { get { return base.Controller as SyntaxEditController; } }
        internal override void ProcessChar(char ch) {
            // When a selection exists, Tab indents its lines instead of replacing the selection.
            if(ch == '\t' && HandleMultilineTab())
                return;

            base.ProcessChar(ch);
            // Runs after the base has inserted the character, so autocomplete sees the updated
            // document and caret.
            SyntaxEdit.AutocompleteHandler?.ProcessChar(SyntaxEdit.EditController.Document, CaretState, ch);
        }
        protected override int GetNextVisibleLineIndex(int lineIndex) {
            return SyntaxEdit.FoldingManager.GetNextVisibleIndex(lineIndex);
        }
        protected override int GetPreviousVisibleLineIndex(int lineIndex) {
            return SyntaxEdit.FoldingManager.GetPreviousVisibleIndex(lineIndex);
        }
        internal override void Insert(string text) {
            if(RemoveSelectedChars())
                ReplaceCore(text);
            else
                InsertCore(text);
            Controller.UpdatePanelBounds();
        }
        void ReplaceCore(string text) {
            Document doc = new Document(Controller);
            doc.SetText(text, true, true);

            int cp = CaretState.GetLeadingCharIndex();
            int row = CaretState.LineIndex;
            // An empty range at the caret turns the insert into Document.Replace, which records
            // one undo state and moves the caret to the end of the text.
            Document.Replace(row, cp, row, cp, doc);
            if(row >= Document.LinesCount)
                CaretState.LineIndex = Document.LinesCount - 1;

            DocumentLine line = Document.Lines[row];
            if(line == null)
                return;
            int length = line.Length;
            // Keeps the caret from pointing past the end of the line after the replace.
            if(CaretState.GetLeadingCharIndex() > length)
                CaretState.CharIndex = length;

            Controller.Redraw(true);
        }
        bool HandleMultilineTab() {
            int start = Controller.Caret.State.SelectionStartLine;
            int end = Controller.Caret.State.SelectionEndLine;
            // A negative line means there is no selection. When both ends are on one line, that
            // line is still indented rather than receiving a typed tab.
            if(start < 0 || end < 0) return false;
            if(start > end) {
                int t = start;
                start = end;
                end = t;
            }
            for(int i = start; i <= end; i++) {
                // Inserts the tab at column 0 of each line. Undo is updated per line, and the
                // text-changed notification fires once after the loop.
                Document.InsertChar(i, 0, '\t', false);
                Controller.UndoManager.Update('\t', i, 0, 1, false, false);
                Controller.UndoManager.Reset();
            }
            Controller.OnDocumentTextChanged();
            return true;
        }
        protected override string GetClipboardTextData() {
            string text = base.GetClipboardTextData();
            if(text != null && LineBreakConverter.Default.ShouldConvertToCRLF(text))
                text = LineBreakConverter.Default.ConvertToCRLF(text);
            // Never returns null, so callers can use the result directly.
            return text ?? string.Empty;
        }
        public override void SetCharIndexByPosition(Point position, bool isMousePosition) {
            if(position == InvalidPoint)
                return;

            int lineIndex, charIndex;
            DocumentLine line;
            bool allowVirtualSpaces;

            GetCharByPosition(position, isMousePosition, out line, out lineIndex, out charIndex, out allowVirtualSpaces);

            // Clicking a collapsed line puts the caret at its context end, with no virtual spaces.
            if(SyntaxEdit.FoldingManager.IsCollapsed(lineIndex)) {
                charIndex = SyntaxEdit.FoldingManager.GetLineContextEnd(lineIndex);
                allowVirtualSpaces = false;
            }

            CaretState.LineIndex = lineIndex;
            CaretState.SetCharIndex(charIndex, allowVirtualSpaces);
            CaretState.SaveCharIndex();
            SetCaretPositionCore(line);

            SyntaxEdit.UpdateNavigationHighlight();
        }
        protected override int GetHomeIndexSimple() {
            string text = Controller.Document.Lines[CaretState.LineIndex].Text;
            int charIndex = CaretState.GetLeadingCharIndex();

            // Counts leading whitespace. A caret past the indentation goes to it, and anything
            // else goes to column 0. For "    x", caret 6 gives 4, and caret 4 or 2 gives 0.
            int indention = 0;
            for(; indention < text.Length; indention++)
                if(!char.IsWhiteSpace(text[indention]))
                    break;

            if(charIndex > indention)
                return indention;
            return 0;
        }
        /// <summary>
        /// Classes: 0 whitespace, -1 punctuation or symbol, 1 letter or digit.
        /// </summary>
        int GetCharType(char ch) {
            if(char.IsWhiteSpace(ch))
                return 0;
            if(!char.IsLetterOrDigit(ch))
                return -1;
            return 1;
        }
        protected override int GetWordEndIndex(string text, int index, int length) {
            if(index >= length) 
                return length;

            int firstCharType = GetCharType(text[index]);
            if(firstCharType == 0) {
                for(; index < length; index++)
                    if(GetCharType(text[index]) != 0)
                        break;
                return index;
            }
            for(; index < length; index++) {
                int type = GetCharType(text[index]);
                // After whitespace, only more whitespace continues, so the end lands on the start
                // of the next run. For "foo  bar" from 0 it returns 5, and for "foo.bar" it stops
                // at the dot, index 3.
                if(type == 0)
                    firstCharType = 0;
                else if(type != firstCharType)
                    break;
            }

            return index;
        }
        protected override int GetWordStartIndex(string text, int index, int length) {
            if(index >= length)
                return length;
            index = Math.Max(0, index);

            int firstCharType = GetCharType(text[index]);
            // Starting on whitespace, first step back to the previous non-whitespace character.
            if(firstCharType == 0) {
                for(; index >= 0; index--)
                    if(GetCharType(text[index]) != 0)
                        break;
            }

            if(index <= 0)
                return 0;

            firstCharType = GetCharType(text[index]);
            for(; index >= 0; index--) {
                int type = GetCharType(text[index]);
                // Stops one past the first character of a different class. For "foo bar" at index
                // 5 it returns 4.
                if(type == 0 || type != firstCharType) {
                    index++;
                    break;
                }
            }

            return index;
        }
        internal enum ScrollToCaretAlign {
            None,
            Top,
            Bottom
        }
        internal ScrollToCaretAlign ScrollToCaretForcedAlign { get; set; }
        /// <summary>
        /// A forced Top alignment overrides the caller; Bottom and None leave alignTop as passed.
        /// </summary>
        protected override int ScrollVertical(int y, bool alignTop = false) {
            if(ScrollToCaretForcedAlign == ScrollToCaretAlign.Top)
                alignTop = true;
            return base.ScrollVertical(y, alignTop);
        }
    }
}
