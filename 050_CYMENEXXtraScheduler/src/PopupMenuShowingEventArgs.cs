/*
 * Declares the popup menu handler delegate and two more handler delegates marked Obsolete and
 * hidden from editor browsing.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler {
    using System;
    using System.ComponentModel;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraScheduler.Menu;


    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>
    /// Uses of this delegate are flagged as obsolete with a message naming
    /// PopupMenuShowingEventHandler as the one to use.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("You should use the \'PopupMenuShowingEventHandler\' instead.")]
    public delegate void PreparePopupMenuEventHandler(object sender, PreparePopupMenuEventArgs e);

    /// <summary>
    /// Carries the same Obsolete message and editor hiding as the delegate above, here for
    /// PrepareContextMenuEventArgs.
    /// </summary>
    [Obsolete("You should use the \'PopupMenuShowingEventHandler\' instead."), EditorBrowsable(EditorBrowsableState.Never)]
    public delegate void PrepareContextMenuEventHandler(object sender, PrepareContextMenuEventArgs e);

}
