using System;
using System.ComponentModel;

namespace CYMENEX.XtraDiagram.Options {
    /// <summary>
    /// This enum is to be removed in future.
    /// </summary>
    [Obsolete("This enum is to be removed in future.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum DocumentCapability {
        /// <summary>
        /// Obsolete and hidden; the explicit numbers keep stored values stable for as long as it
        /// remains.
        /// </summary>
        Default = 0,
        Disabled = 1,
        Enabled = 2,
        Hidden = 3,
    }
}
