/*
 * View for a table diagram item, built from a SelectionItemData node and a diagram appearance.
 */
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.XtraDiagram;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    sealed class TableDiagramItemView : TableDiagramItemViewBase {
        /// <summary>
        /// Hides the base Node with a cast, which throws if the stored node isn't a
        /// SelectionItemData.
        /// </summary>
        public new SelectionItemData Node { get { return (SelectionItemData)base.Node; } }
        public TableDiagramItemView(TableDiagramItem item, SelectionItemData node, DiagramAppearanceObject appearance)
            : base(item, node, appearance) { }
    }
}
