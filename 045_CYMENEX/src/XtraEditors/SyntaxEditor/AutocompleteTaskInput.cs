/*
 * Carries one autocomplete request: the input line, its line and character position, the query
 * mode, a highlight result and a cancellation token.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor {
    using System.Threading;

    class AutocompleteTaskInput {
        public string InputLine { get; set; }
        public CancellationToken Token { get; set; }
        public int LineIndex { get; set; }
        public int CharIndex { get; set; }
        public AutocompleteQueryMode Mode { get; set; }
        public HighlightResult Highlight { get; set; }
    }
}
