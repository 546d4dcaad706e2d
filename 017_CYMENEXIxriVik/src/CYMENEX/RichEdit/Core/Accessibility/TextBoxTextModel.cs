/*
 * Exposes the text of one text box layout on a given page as an accessibility text model. It
 * builds words, lines and the buffer from the box's rows in order, then trims a trailing lone
 * carriage return. Unlike the header/footer model, it leaves caret and selection handling to the
 * TextModel base.
 */
using System.Linq;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.RichEdit.Core.Accessibility {
    public class TextBoxTextModel : TextModel {
        readonly LayoutTextBox laytoutTextBox;
        /// <summary>
        /// Re-entry guard that makes a nested RecreateInnerData call return without touching data
        /// still being built.
        /// </summary>
        bool dataRecreationProcess;
        readonly int pageIndex;
        /// <summary>
        /// Assigns the fields before building, since RecreateInnerData does nothing while the text
        /// box layout is null.
        /// </summary>
        public TextBoxTextModel(InnerRichEditControl richEditControl, LayoutTextBox laytoutTextBox, int pageIndex) : base(richEditControl, false) {
            this.laytoutTextBox = laytoutTextBox;
            this.pageIndex = pageIndex;
            RecreateInnerData();
        }
        protected override void RecreateInnerData() {
            // Keeps existing data when the layout, control or active view is missing, or a rebuild
            // is already underway.
            if(laytoutTextBox == null || dataRecreationProcess || Control == null || Control.ActiveView == null) return;
            dataRecreationProcess = true;
            try {
                Reset();
                // Each ProcessLayoutRow call returns the position after the text it appended, and
                // that position becomes the next row's start.
                int startPos = 0;
                foreach(LayoutRow layoutRow in laytoutTextBox.Rows) {
                    // Null rows are skipped and add no text.
                    if(layoutRow != null) {
                        startPos = ProcessLayoutRow(startPos, pageIndex, layoutRow);
                    }
                }
                // With no words, the model is reset to an empty span (Start = End = 0) with an
                // empty buffer.
                if(Words.Count == 0) {
                    Start = 0;
                    End = 0;
                    textBuffer = new System.Text.StringBuilder();
                    return;
                }
                Word lastWord = Words.Last();
                // A single-character "\r" last word is removed from the words and the last line.
                // The buffer loses its final character and the line's endId drops by one, so the
                // paragraph mark is not exposed.
                if(lastWord.endId - lastWord.startId == 1 && GetText(lastWord.startId, lastWord.endId) == "\r") {
                    Lines.Last().Words.Remove(lastWord);
                    Words.Remove(lastWord);
                    string text = textBuffer.ToString();
                    text = text.Substring(0, text.Length - 1);
                    textBuffer = new System.Text.StringBuilder(text);
                    Lines.Last().endId -= 1;
                }
                Start = 0;
                End = GetLastPoint();
            } finally {
                dataRecreationProcess = false;
            }
        }
    }
}
