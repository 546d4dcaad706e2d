/*
 * An extension point: a virtual method receiving an expression editor context and popup-menu event
 * arguments, with an empty base body that subclasses can override.
 */
namespace CYMENEX.DataAccess.UI.Native.FilterEditor {
    using CYMENEX.XtraEditors.Filtering;
    using CYMENEX.Xpo.DB;
    using CYMENEX.Xpo.Metadata;
    using CYMENEX.Data.Helpers;
    using CYMENEX.XtraEditors;
    using CYMENEX.Data.Filtering;
    using CYMENEX.Data.Filtering.Helpers;
    using CYMENEX.Data.Controls.ExpressionEditor;
    using CYMENEX.Data.ExpressionEditor;

    class FilterEditorCustomizationService {
        public virtual void OnFilterControlPopupMenuShowing(ExpressionEditorContext context, PopupMenuShowingEventArgs e) { }
    }
}
