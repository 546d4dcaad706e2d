/*
 * Holds a keyword string, fixed at construction, with two settable flags, StrictLetterCase and
 * QuoteWhitespace, beside it.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor {
    class AutocompleteKeyword {
        public AutocompleteKeyword(string keyword) {
            Keyword = keyword;
        }
        public string Keyword { get; }
        public bool StrictLetterCase { get; set; }
        public bool QuoteWhitespace { get; set; }
    }
}
