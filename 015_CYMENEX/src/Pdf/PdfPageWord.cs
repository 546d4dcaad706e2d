/*
 * A word found on a page, carrying the one-based page number it came from.
 */
using CYMENEX.Pdf.Localization;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf {
    public class PdfPageWord : PdfWord {
        readonly int pageNumber;
        public int PageNumber { get { return pageNumber; } }
        internal PdfPageWord(PdfWord word, int pageNumber) : base(word.Parts) {
            this.pageNumber = pageNumber;
        }
    }
}
