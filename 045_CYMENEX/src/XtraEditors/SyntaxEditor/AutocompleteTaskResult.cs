/*
 * Carries an autocomplete answer back with its line and character position, the query mode and the
 * found word context.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor {
    class AutocompleteTaskResult {
        public int LineIndex { get; set; }
        public int CharIndex { get; set; }
        public AutocompleteContext Context { get; set; }
        public AutocompleteQueryMode Mode { get; set; }
    }
}
