/*
 * SQL connection editor with a connection name, connection parameters, a ShowDataProviders switch,
 * a list of connection names, provider selection by string, InitControls and a Changed event.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConnectionPropertiesPageView
    {
        string ConnectionName { get; set; }
        /// <summary>
        /// Typed as the base parameters class, so callers must downcast to reach provider-specific
        /// settings.
        /// </summary>
        DataConnectionParametersBase DataConnectionParameters { get; set; }
        bool ShowDataProviders { get; set; }
        void SetConnections(IEnumerable<string> connectionNames);
        void SelectProvider(string provider);
        void InitControls();
        event EventHandler Changed;
    }
}
