/*
 * Declares the contract for the view model behind one select query in the federation query
 * builder. It exposes the selection list, the query grid and the select node. It adds or removes
 * tables, columns and relations and sets which tables and columns are selected. Its events ask the
 * UI to open a join editor, confirm relation updates or table removal, and warn about circular
 * relations.
 */
using CYMENEX.DataAccess.Sql;
using CYMENEX.Utils;
using CYMENEX.DataAccess.DataFederation;

namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder {
    using System;
    using System.Collections.Generic;
    using Sql;
    using Data;
    using Presenting;

    /// <summary>
    /// The values are powers of two, so they can be combined: Source | Field is 5, and all three
    /// together are 7.
    /// </summary>
    [Flags]
    public enum QueryItemType {
        Source = 1,
        Query = 2,
        Field = 4
    }

    public interface ISelectQueryViewModel {
        event EventHandler<RequestJoinEditorEventArgs> RequestJoinEditor;
        event EventHandler<RelationUpdatingConfirmationEventArgs> RelationUpdatingConfirmation;
        event EventHandler<TablesRemovingConfirmationEventArgs> TablesRemovingConfirmation;
        event EventHandler<CircularRelationWarningEventArgs> CircularRelationWarning;
        SelectionItemData.List Selection { get; }
        QueryGridItemData.List QueryGrid { get; }
        SelectNode Query { get; }
        string CreateColumnAlias(string columnName);
        IAliasedSelectExpression? FindColumn(string actualName);
        void SelectColumn(int index, ColumnDataItem columnData, String alias);
        void RemoveColumn(int index);
        /// <summary>
        /// Returns a nullable bool, so callers must handle a null result as well as true and false.
        /// </summary>
        bool? IsColumnSelected(SelectionItemData table, String column);
        SourceNode? FindSourceNode(string actualName);

        void BeginUpdate();
        void EndUpdate();
        void AddTable(Source source, string tableName);
        void RemoveTable(Source source, string tableName);
        void UpdateRelations(String oldValue, String newValue);
        void AddRelation(String parentTable, String parentColumn, String nestedTable, String nestedColumn);
        void EditRelation(String parentTable, String parentColumn, String nestedTable, String nestedColumn);
        void RemoveRelation(String parentTable, String parentColumn, String nestedTable, String nestedColumn);
        void SetTableSelected(string tableName, bool selected);
        void SetAllColumnsSelected(string tableName, bool selected);
        void SetColumnSelected(string tableName, string columnName, bool selected);
    }
}
