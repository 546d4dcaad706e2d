/*
 * Multi-query federation contract: events for adding, configuring and deleting queries, editing
 * relations, item updates and list state, an Items sequence, two runner factories, the focused
 * item and a switch for the relations action.
 */
using CYMENEX.DataAccess.Native.Sql.MasterDetail;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IMultiFederatedQueryConfigurePageView
    {
        event EventHandler AddQuery;
        event EventHandler ConfigureQuery;
        event EventHandler DeleteQuery;
        event EventHandler EditRelations;
        /// <summary>
        /// Uses ItemUpdatedEventHandler rather than EventHandler, so handlers must match that
        /// delegate's signature.
        /// </summary>
        event ItemUpdatedEventHandler ItemUpdated;
        event EventHandler ListStateUpdated;
        /// <summary>
        /// Typed as IEnumerable, unlike the SQL page's BindingList, so this property gives no
        /// change notifications; the setter replaces the whole sequence.
        /// </summary>
        IEnumerable<MultiQueryItem> Items { get; set; }
        /// <summary>
        /// The relations runner factory takes no arguments, while the query builder factory below
        /// needs a data source provider and an exception handler.
        /// </summary>
        MasterDetailRunnerBase CreateManageRelationsRunner();
        FederatedQueryBuilderRunnerBase CreateQueryBuilderRunner(IFederatedDataSourceProvider dataSourcesProvider, IExceptionHandler exceptionHandler);
        MultiQueryItem GetFocusedItem();
        /// <summary>
        /// Takes a bool for whether the relations action is available.
        /// </summary>
        void SetEditRelationEnabled(bool enabled);
    }
}
