/*
 * Lets host code handle commands and adjust a context menu's items for the current selection.
 */
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.ContextMenu
{
    public interface IContextMenuCommandsHelper
    {
        bool ProcessCommand(ContextMenuCommandEventArgs args);

        /// <summary>
        /// Supplies extra menu entries based on the focused item and all selected items.
        /// </summary>
        IEnumerable<CYMENEX.Dialogs.ContextMenu.ContextMenuItem> QueryCustomItems(ShellItemLink focusedItem, IEnumerable<ShellItemLink> selectedItems);

        /// <summary>
        /// Receives the menu's items and returns those that should be removed.
        /// </summary>
        IEnumerable<CYMENEX.Dialogs.ContextMenu.ContextMenuItem> QueryItemsToRemove(IEnumerable<CYMENEX.Dialogs.ContextMenu.ContextMenuItem> menuItems);
    }
}
