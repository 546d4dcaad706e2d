/*
 * Immutable search options: the constructor fixes the text and the case-sensitive and whole-word
 * flags. A default instance has null text and both flags false.
 */
using CYMENEX.Pdf;

namespace CYMENEX.XtraPdfViewer {
    public struct PdfFindDialogOptions {
        readonly string text;
        readonly bool caseSensitive;
        readonly bool wholeWords;

        public string Text { get { return text; } }
        public bool CaseSensitive { get { return caseSensitive; } }
        public bool WholeWords { get { return wholeWords; } }

        public PdfFindDialogOptions(string text, bool caseSensitive, bool wholeWords) {
            this.text = text;
            this.caseSensitive = caseSensitive;
            this.wholeWords = wholeWords;
        }
    }
}
