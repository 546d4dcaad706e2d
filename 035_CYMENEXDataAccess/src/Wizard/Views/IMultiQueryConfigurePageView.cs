/*
 * Multi-query SQL contract: a BindingList of items, query builder and master-detail runner
 * factories, the focused item, seven events, a switch for editing relations and a confirmation
 * step before queries run.
 */
using CYMENEX.DataAccess.Native.Sql.MasterDetail;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IMultiQueryConfigurePageView
    {
        /// <summary>
        /// BindingList raises ListChanged when items are added or removed; the setter swaps in a
        /// whole new list, and handlers attached to the old one stop seeing changes.
        /// </summary>
        BindingList<MultiQueryItem> Items { get; set; }
        /// <summary>
        /// Takes the same four arguments as the single-query page's factory.
        /// </summary>
        QueryBuilderRunnerBase CreateQueryBuilderRunner(IDBSchemaProviderEx schemaProvider, DBSchema dbSchema, SqlDataConnection connection, IParameterService parameterService);
        MasterDetailRunnerBase CreateMasterDetailRunner();

        MultiQueryItem GetFocusedItem();

        /// <summary>
        /// ExpandNode and ItemUpdated share ItemUpdatedEventHandler, while the other five events
        /// use EventHandler.
        /// </summary>
        event ItemUpdatedEventHandler ExpandNode;
        event ItemUpdatedEventHandler ItemUpdated;
        event EventHandler ConfigureQuery;
        event EventHandler DeleteQuery;
        event EventHandler AddQuery;
        event EventHandler ListStateUpdated;
        event EventHandler EditRelations;

        void SetEditRelationEnabled(bool enabled);
        /// <summary>
        /// Takes the queries about to run and returns a bool; the single-query parameters page's
        /// version takes none.
        /// </summary>
        bool ConfirmQueryExecution(IEnumerable<SqlQuery> queries);
    }
}
