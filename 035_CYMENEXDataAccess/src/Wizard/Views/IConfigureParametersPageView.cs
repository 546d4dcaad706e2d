/*
 * Parameter editor whose Initialize takes parameters, a Func<PreviewData> rather than the data
 * itself (so preview work runs only if invoked), and switches for fixed parameters and the legacy
 * expression editor; GetParameters reads back.
 */
using CYMENEX.Data;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureParametersPageView
    {
        void Initialize(IEnumerable<IParameter> parameters, Func<PreviewData> getPreviewDataFunc, bool fixedParameters, bool legacyExpressionEditor);
        IEnumerable<IParameter> GetParameters();
        /// <summary>
        /// Returns a bool and takes no queries, unlike the multi-query versions.
        /// </summary>
        bool ConfirmQueryExecution();

        void ShowDuplicatingColumnNameError(string columnName);

        /// <summary>
        /// Uses ParameterRenamedEventArgs, so handlers receive the rename details through that
        /// type.
        /// </summary>
        event EventHandler<ParameterRenamedEventArgs> ParameterRenamed;
    }
}
