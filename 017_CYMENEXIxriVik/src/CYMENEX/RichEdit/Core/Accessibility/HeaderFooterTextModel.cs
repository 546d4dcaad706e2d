/*
 * Exposes the text of one header or footer layout on a given page as a read-only accessibility
 * text model. Construction stores the layout and page index, then builds words, lines and the text
 * buffer by walking every column's rows and tables. Caret and selection always report 0, and
 * Select and SetCaretPos do nothing. A trailing lone carriage-return word is trimmed so the
 * exposed text ends at the last visible character.
 */
using System.Linq;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.RichEdit.Core.Accessibility {
    public class HeaderFooterTextModel : TextModel {
        readonly LayoutHeaderFooterBase laytoutHeaderFooter;
        readonly int pageIndex;

        /// <summary>
        /// Re-entry guard: while a rebuild is running, a nested RecreateInnerData call returns
        /// immediately instead of resetting the data being built.
        /// </summary>
        bool dataRecreationProcess = false;
        /// <summary>
        /// The fields must be assigned before RecreateInnerData runs, because it returns early and
        /// builds nothing while the header/footer layout is null.
        /// </summary>
        public HeaderFooterTextModel (InnerRichEditControl richEditControl, LayoutHeaderFooterBase laytoutHeaderFooter, int pageIndex) : base(richEditControl, false) {
            this.laytoutHeaderFooter = laytoutHeaderFooter;
            this.pageIndex = pageIndex;
            RecreateInnerData();
        }
        /// <summary>
        /// Passes straight through to the base text lookup and adds no header/footer handling.
        /// </summary>
        public override string GetText(int from, int to) {
            string result = base.GetText(from, to);
            return result;
        }

        /// <summary>
        /// Header and footer text cannot be selected here, so selection and caret positions are
        /// always 0.
        /// </summary>
        public override int GetSelectionEndPos() {
            return 0;
        }

        public override int GetSelectionStartPos() {
            return 0;
        }

        public override int GetCaretPos() {
            return 0;
        }

        public override void SetCaretPos(int pos) {
        }

        protected override void RecreateInnerData() {
            // Leaves the current data untouched if there is no layout, no control, no active view,
            // or a rebuild already in progress.
            if(laytoutHeaderFooter == null || dataRecreationProcess || Control == null || Control.ActiveView == null) return;
            dataRecreationProcess = true;
            try {
                Reset();
                // js is the running character position: each Process call appends its content and
                // returns the position after it, so the next row or table continues from there.
                int js = 0;
                foreach(LayoutColumn column in laytoutHeaderFooter.Columns) {
                    // Elements are visited in SortedLayoutElements order within each column. Only
                    // rows and tables contribute text, and other element kinds are skipped.
                    foreach(var el in column.SortedLayoutElements) {
                        RangedLayoutElementBase elem = el.Value;
                        var layoutRow = elem as LayoutRow;
                        if(layoutRow != null) {
                            js = ProcessLayoutRow(js, pageIndex, layoutRow);
                        }
                        var layoutTable = elem as LayoutTable;
                        if(layoutTable != null) {
                            js = ProcessTable(js, pageIndex, layoutTable);
                        }
                    }
                }
                // With no words at all, Start and End are both 0 and the buffer is emptied, so an
                // empty header or footer reports empty text.
                if(Words.Count == 0) {
                    Start = 0;
                    End = 0;
                    textBuffer = new System.Text.StringBuilder();
                    return;
                }
                Word lastWord = Words.Last();
                // A final word of exactly one character equal to "\r" (for example, startId 40 and
                // endId 41) is removed from the word list and the last line. The buffer's last
                // character is dropped and the line end is pulled back by one.
                if(lastWord.endId - lastWord.startId == 1 && GetText(lastWord.startId, lastWord.endId) == "\r") {
                    Lines.Last().Words.Remove(lastWord);
                    Words.Remove(lastWord);
                    string text = textBuffer.ToString();
                    text = text.Substring(0, text.Length - 1);
                    textBuffer = new System.Text.StringBuilder(text);
                    Lines.Last().endId -= 1;
                }
                // End comes from GetLastPoint only after any trim, so it matches the shortened
                // text.
                Start = 0;
                End = GetLastPoint();
            } finally {
                dataRecreationProcess = false;
            }
        }

        /// <summary>
        /// Intentionally empty, so selection requests have no effect on header or footer text.
        /// </summary>
        public override void Select(int startIndex, int endIndex) {
        }
    }
}
