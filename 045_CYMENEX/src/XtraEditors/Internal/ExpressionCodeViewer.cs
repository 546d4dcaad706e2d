/*
 * Code viewer for expressions with expression highlighting and autocomplete. It explicitly returns
 * null for the syntax and comment handlers and keeps the base null folding manager. Expression is
 * an alias for Text.
 */
using System.ComponentModel;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.XtraEditors.SyntaxEditor;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    public sealed class ExpressionCodeViewer : CodeViewerBase {
        internal override SyntaxHighlighterBase CreateHighlighter() {
            return new ExpressionHighlighter(editor);
        }
        internal override AutocompleteHandlerBase CreateAutocompleteHandler() {
            return new ExpressionAutocompleteHandler(editor);
        }
        internal override SyntaxHandler CreateSyntaxHandler() {
            return null;
        }
        internal override CommentHandler CreateCommentHandler() {
            return null;
        }

        [DefaultValue("")]
        public string Expression {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Hands the context to the expression autocomplete handler; does nothing if the handler is
        /// of another type.
        /// </summary>
        public void SetExpressionContext(ExpressionEditorContext ctx) {
            var handler = editor.AutocompleteHandler as ExpressionAutocompleteHandler;
            if(handler != null)
                handler.SetExpressionContext(ctx);
        }
    }
}
