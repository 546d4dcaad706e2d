/*
 * Diagram entry standing for all columns of a table, built from the same parent table and
 * selection node as other column items.
 */
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    class TableAllColumnsDiagramItem : TableColumnBaseDiagramItem {
        public TableAllColumnsDiagramItem(TableDiagramItem parent, SelectionItemData node)
            : base(parent, node) {
        }
        /// <summary>
        /// Display text comes from the localized asterisk syntax string, not from the node's data.
        /// </summary>
        public override string FullText { get { return DataAccessLocalizer.GetString(DataAccessStringId.SyntaxAsteriskOperator); } }
    }
}
