/*
 * EF connection-string chooser holding the mode, the selected and new names, a new connection
 * string and a save switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseEFConnectionStringPageView
    {
        ConfigureConnectionMode Mode { get; set; }
        string SelectedConnectionName { get; set; }
        string NewConnectionName { get; set; }
        string NewConnectionString { get; set; }
        bool ShouldSaveConnectionString { get; set; }
        /// <summary>
        /// A method, not a property, for whether saving is possible; it is separate from the
        /// read-write ShouldSaveConnectionString.
        /// </summary>
        void SetCanSaveToStorage(bool value);
        event EventHandler Changed;
        /// <summary>
        /// Sets the starting ConfigureConnectionMode, the available connection names and whether
        /// the list is shown, all in one call.
        /// </summary>
        void Initialize(ConfigureConnectionMode mode, IEnumerable<string> availableConnections, bool showConnectionsList);
    }
}
