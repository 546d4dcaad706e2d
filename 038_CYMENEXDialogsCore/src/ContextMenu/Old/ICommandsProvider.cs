/*
 * Older command hook for a context menu, with an untyped caller context.
 */
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.ContextMenu.Old
{
    internal interface ICommandsProvider
    {
        bool ProcessCommand(ContextMenuCommandEventArgs args);

        IEnumerable<QueryMenuItemInfo> QueryCustomItems(object context);
        /// <summary>
        /// Receives the menu's items and returns the subset that should be removed.
        /// </summary>
        IEnumerable<RemovedMenuItemInfo> QueryRemovedIndexes(IEnumerable<RemovedMenuItemInfo> menuItems, object context);
    }
}
