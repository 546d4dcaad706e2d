/*
 * Lets a component be set up from expression editor settings and a context.
 */
using CYMENEX.Data.Controls.ExpressionEditor;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface ISupportExpressionEditorInitialize
    {
        void Initialize(ExpressionEditorSettingsBase settings, ExpressionEditorContext context);
    }
}
