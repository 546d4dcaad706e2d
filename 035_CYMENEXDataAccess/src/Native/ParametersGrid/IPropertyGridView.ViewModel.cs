/*
 * Declares a parameters grid view that exposes its parameters. It is set up with a view model, a
 * service provider, a parameter service, and a flag that selects the legacy expression editor.
 */
#nullable enable

using System;
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Native.ParametersGrid;

public interface IParametersGridView {
    IEnumerable<IParameter> Parameters { get;}

    void Initialize(ParametersGridViewModel viewModel, IServiceProvider serviceProvider, Wizard.Services.IParameterService parameterService, bool legacyExpressionEditor);
}
