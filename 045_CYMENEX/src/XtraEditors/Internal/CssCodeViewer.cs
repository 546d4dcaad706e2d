/*
 * Code viewer for CSS. It plugs a CSS highlighter, autocomplete handler, comment handler and
 * folding manager into the base editor, exposes the text as Styles, and reports the classes the
 * highlighter finds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraEditors.SyntaxEditor;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    public sealed class CssCodeViewer : CodeViewerBase {
        internal override SyntaxHighlighterBase CreateHighlighter() {
            return new CssMarkupHighlighter(editor);
        }
        internal override AutocompleteHandlerBase CreateAutocompleteHandler() {
            return new CssAutocompleteHandler(editor);
        }
        internal override CommentHandler CreateCommentHandler() {
            return new CssCommentHandler(editor);
        }
        internal override SyntaxFoldingManagerBase CreateFoldingManager() {
            return new CssFoldingManager(editor);
        }

        [DefaultValue("")]
        public string Styles {
            get { return Text; }
            set { Text = value; }
        }
        /// <summary>
        /// Asks the CSS highlighter to extract classes from the current text; if the highlighter is
        /// not a CssMarkupHighlighter, an empty dictionary is returned rather than null.
        /// </summary>
        public Dictionary<string, List<int>> GetClasses() {
            var result = new Dictionary<string, List<int>>();
            var highlighter = editor.Highlighter as CssMarkupHighlighter;
            if(highlighter != null)
                return highlighter.GetClasses(editor.Text);
            return result;
        }
    }
}
