/*
 * Two event-argument types: a cancelable one that carries a query name for a renaming event, and
 * one that carries a new enabled state.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.DataAccess.UI.Native.ParametersGrid {
    public class ParameterRenamingEventArgs : CancelEventArgs {
        public ParameterRenamingEventArgs(string queryName) {
            this.QueryName = queryName;
        }
        public string QueryName { get; }
    }
    public class EnabledChangedEventArgs : EventArgs {
        public EnabledChangedEventArgs(bool newValue) {
            this.NewValue = newValue;
        }
        public bool NewValue { get; set; }
    }
}
