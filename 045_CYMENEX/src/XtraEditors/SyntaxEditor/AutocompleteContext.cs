/*
 * Holds a word and the index where that word starts.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor {
    class AutocompleteContext {
        public string Word { get; set; }
        public int WordStartIndex { get; set; }
    }
}
