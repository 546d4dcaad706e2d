/*
 * Multi-query parameter editor: Initialize takes IQueryParameter items, a dictionary of query
 * names to bools, a preview factory and two switches; GetParameters and SelectedQueryName read
 * back.
 */
using CYMENEX.DataAccess.Sql;
using CYMENEX.Data;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IMultiQueryConfigureParametersPageView
    {
        /// <summary>
        /// Each IQueryParameter carries a QueryName string, the same key type as queriesToDisplay;
        /// getPreviewDataFunc defers preview loading until it is invoked.
        /// </summary>
        void Initialize(IEnumerable<IQueryParameter> parameters, Dictionary<string, bool> queriesToDisplay, Func<PreviewData> getPreviewDataFunc, bool fixedParameters, bool legacyExpressionEditor);
        IEnumerable<IQueryParameter> GetParameters();
        string SelectedQueryName { get; }
        /// <summary>
        /// Receives the SqlQuery sequence to be executed and returns a bool.
        /// </summary>
        bool ConfirmQueryExecution(IEnumerable<SqlQuery> queries);

        void ShowDuplicatingColumnNameError(string columnName);

        /// <summary>
        /// Uses ParameterRenamedEventArgs, the same argument type as the single-query parameters
        /// contract.
        /// </summary>
        event EventHandler<ParameterRenamedEventArgs> ParameterRenamed;
    }
}
