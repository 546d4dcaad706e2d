/*
 * Connection picker contract: it reports whether to create a new connection and which existing
 * name was chosen, takes the list of names and a selection, and raises Changed.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseConnectionPageView
    {
        bool ShouldCreateNewConnection { get; }
        string ExistingConnectionName { get; }
        void SetSelectedConnection(string connectionName);
        event EventHandler Changed;
        void SetConnections(IEnumerable<string> connectionNames);
    }
}
