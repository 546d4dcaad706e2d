/*
 * Abstract base for filter expression editor event data. Its constructor fills the inherited view,
 * context and expression text, and it turns ShowExpressionEditor on. The caption switch is
 * redeclared only to hide it from designers and code completion; it still passes straight through
 * to the base behaviour.
 */
using System.ComponentModel;
using CYMENEX.Data.Controls.ExpressionEditor;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ExpressionEditor
{
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class FilterExpressionEditorEventArgsBase : AutoCompleteExpressionEditorEventArgs
    {
        /// <summary>
        /// Only plain properties are assigned here, so the base column rebuild does not run during
        /// construction.
        /// </summary>
        protected FilterExpressionEditorEventArgsBase(string expressionString, IExpressionEditorView expressionEditorView, ExpressionEditorContext expressionEditorContext)
        {
            ExpressionEditorView = expressionEditorView;
            ExpressionEditorContext = expressionEditorContext;
            ExpressionString = expressionString;
            // Starts true; it only changes if later code sets it to false.
            ShowExpressionEditor = true;

        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ConvertExpressionStringToCaption
        {
            get
            {
                return base.ConvertExpressionStringToCaption;
            }
            set
            {
                // Delegating keeps the base setter's early return and column rebuild.
                base.ConvertExpressionStringToCaption = value;
            }
        }
        public bool ShowExpressionEditor { get; set; }
    }
}
