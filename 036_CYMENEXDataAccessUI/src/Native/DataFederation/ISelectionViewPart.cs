/*
 * Selection view part contract. It raises events for adding and removing tables and relations,
 * editing relations, selecting tables, column sets, table sets and all columns, and showing
 * errors. Initialize supplies the selection items, a style controller, and functions that map
 * table names, and table-plus-column name pairs, to display names.
 */
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.XtraEditors;
using System;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public interface ISelectionViewPart {
        event EventHandler<SourceEventArgs> AddTable;
        event EventHandler<SourceEventArgs> RemoveTable;
        event EventHandler<RelationEventArgs> AddRelation;
        event EventHandler<RelationEventArgs> RemoveRelation;
        event EventHandler<RelationEventArgs> EditRelation;
        event EventHandler<ColumnSetSelectedEventArgs> ColumnSetSelected;
        event EventHandler<TableSetSelectedEventArgs> TableSetSelected;
        event EventHandler<AllColumnsSetSelectedEventArgs> AllColumnsSetSelected;
        event EventHandler<SourceEventArgs> SelectTable;
        event EventHandler<ShowMessageEventArgs> ShowError;
        void Initialize(SelectionItemData.List source, IStyleController styleController, Func<string, string> getTableDisplayNameFunc, Func<string, string, string> getColumnDisplayNameFunc);
    }
}
