/*
 * Federated query contract: Initialize receives whether the query builder can run, SetText shows
 * query text, MoveNext and MovePrevious take no arguments, and RunQueryBuilder is an event.
 */
using CYMENEX.DataAccess.Wizard.Services;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureFederatedQueryPageView
    {
        event EventHandler RunQueryBuilder;
        void Initialize(bool canRunQueryBuilder);
        void SetText(string queryText);
        void MoveNext();
        void MovePrevious();
        /// <summary>
        /// Builds a federated query builder runner from a data source provider and an exception
        /// handler.
        /// </summary>
        UI.Wizard.FederatedQueryBuilderRunnerBase CreateQueryBuilderRunner(IFederatedDataSourceProvider dataSourcesProvider, IExceptionHandler exceptionHandler);
    }
}
