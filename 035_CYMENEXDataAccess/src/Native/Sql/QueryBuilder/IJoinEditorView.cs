/*
 * Declares the join editor view. It controls whether items can be added or removed and holds the
 * join type. It fills lookups from a left table's columns and from right tables with their
 * columns, and gets or sets relation columns keyed by string.
 */
namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder {
    using System.Collections.Generic;
    using DataAccessExceptions;
    using Utils;
    using CYMENEX.DataAccess.Sql;

    public interface IJoinEditorView : CYMENEX.Utils.IView<IJoinEditorPresenter> {
        bool AllowAddItems { get; set; }
        bool AllowRemoveItems { get; set; }
        SqlJoinType JoinType { get; set; }
        void InitLookups(string leftTable, IEnumerable<string> leftColumns, IEnumerable<KeyValuePair<string, IEnumerable<string>>> right );
        IDictionary<string, RelationColumnInfoList> GetColumns();
        void SetColumns(IDictionary<string, RelationColumnInfoList> value);
    }
}
