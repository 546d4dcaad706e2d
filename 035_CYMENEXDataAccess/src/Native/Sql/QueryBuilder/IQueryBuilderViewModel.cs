/*
 * Declares the view model behind the SQL query builder designer. The view reads the available,
 * selected and query grid lists and the SQL text, and reports user actions through the On methods:
 * tables, columns, relations, sorting, grouping, and the filter, parameter, join and expression
 * editors. Editors are passed in as factory delegates, and confirmations or warnings as optional
 * delegates. The model answers through update, wait form, error and property change events.
 */
#nullable enable

using System;
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Data.Filtering;
using CYMENEX.Xpo.DB;
using CYMENEX.Xpo.DB.Helpers;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Native.Sql.ConnectionProviders;
using System.Threading.Tasks;
using System.Threading;
using Source = CYMENEX.DataAccess.DataFederation.Source;

using System.ComponentModel;

namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder
{
    public interface IQueryBuilderViewModel
    {
        event EventHandler BeforeUpdate;
        event EventHandler AfterUpdate;
        event EventHandler ShowWaitForm;
        event EventHandler HideWaitForm;
        event EventHandler<ErrorEventArgs> Error;
        event PropertyChangedEventHandler SqlTextChanged;
        event PropertyChangedEventHandler AllowEditSqlChanged;
        event PropertyChangedEventHandler IsSqlSupportedChanged;
        event PropertyChangedEventHandler AliasFormatterChanged;

        QueryGridItemData.List QueryGrid { get; }
        SelectionItemData.List Selection { get; }
        AvailableItemData.List Available { get; }

        IAliasFormatter AliasFormatter { get; }
        string SqlText { get; set; }
        bool AllowEditSql { get; set; }
        bool EnableCustomSql { get; set; }
        bool CustomSqlModified { get; }
        bool IsSqlSupported { get; }
        bool IsUpdating { get; }
        SqlProviderLimitations SqlProviderLimitations { get; }
        string GetTableName(string actualName);
        void OnAvailableExpand(string table);
        /// <summary>
        /// The join editor comes in as a factory, so a view object is built only when the model
        /// calls it.
        /// </summary>
        void OnTableAddToSelection(string table, Func<IJoinEditorView> createViewFunc);
        /// <summary>
        /// The optional predicate receives a list of strings and returns true or false to confirm
        /// removing several items at once; null is allowed.
        /// </summary>
        void OnTableRemoveFromSelection(string table, Predicate<IEnumerable<string>>? confirmMultipleRemovePredicate);
        void OnEditFilter(Func<IFiltersView> createViewFunc);
        void OnEditParameters(Func<IQueryParametersView> createViewFunc);
        void OnEditJoin(string table, Func<IJoinEditorView> createViewFunc);
        /// <summary>
        /// Here the predicate's own argument is nullable, so any predicate passed in must accept a
        /// null list.
        /// </summary>
        void OnRemoveRelation(string parentTableName, string parentColumnName, string nestedTableName, string nestedColumnName,
            Predicate<IEnumerable<string>?>? confirmMultipleRemovePredicate);
        void OnAddRelation(string parentTableName, string parentColumnName, string nestedTableName, string nestedColumnName,
            ShowCircularRelationWarningDelegate? showCircularRelationWarningDelegate);
        void OnEditRelation(string parentTableName, string parentColumnName, string nestedTableName, string nestedColumnName, 
            Func<IJoinEditorView> createViewFunc, ShowRelationUpdatingConfirmationDelegate? showRelationUpdatingConfirmationDelegate);
        /// <summary>
        /// Only the nested table and column may be null here, unlike the other relation methods.
        /// </summary>
        void OnReverseRelation(string parentTableName, string parentColumnName, string? nestedTableName, string? nestedColumnName,
            ShowRelationUpdatingConfirmationDelegate? showRelationUpdatingConfirmationDelegate);
        void OnJoinWithForeignKey(string table, string column);
        void OnColumnAddToQueryGrid(int pos, string? table, string column, bool checkForExisting);
        void OnColumnsBatchAddToQueryGrid(int pos, IEnumerable<ColumnDataItem> columns);
        void OnColumnDeselect(string table, string column);
        void OnTableSetSelected(string? table, bool selected);
        void OnAllColumnsAddToQueryGrid(int pos, string table, bool checkForExisting);
        void OnColumnChangeSortedAsc(string table, string column);
        void OnColumnChangeSortedDesc(string table, string column);
        void OnColumnChangeGroupBy(string table, string column);
        /// <summary>
        /// Takes a cancellation token, so the caller can abandon a long preview load.
        /// </summary>
        Task<ColumnarData> GetPreviewDataAsync(CancellationToken cancellationToken);
        bool IsTopThousandApplicable();
        /// <summary>
        /// Returns a bool and hands back the editor model through the out parameter, which may be
        /// null, so check both before using the model.
        /// </summary>
        bool LaunchExpressionEditor(Func<IExpressionEditorView> createViewFunc, string expressionString, out ExpressionEditorModel? xeModel);
    }
}
