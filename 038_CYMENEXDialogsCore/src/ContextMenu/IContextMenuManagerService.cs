/*
 * A service that shows a context menu for shell items, or runs one command on them directly.
 */
using System.Collections.Generic;

using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Platform;

namespace CYMENEX.Dialogs.Core.ContextMenu
{
    internal interface IContextMenuManagerService
    {
        /// <summary>
        /// Runs the named command for the focused item and the selection, using workingDirectory as
        /// the folder context, and returns a bool result.
        /// </summary>
        bool DoItemAction(string commandName, ShellItemLink item, IEnumerable<ShellItemLink> selectedItems, string workingDirectory, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider);

        /// <summary>
        /// Builds and shows a menu for the focused item and the selection.
        /// </summary>
        void ShowItemsContextMenu(ShellItemLink focusedItem, IEnumerable<ShellItemLink> selectedItems, string workingDirectory, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider);
        /// <summary>
        /// Shows a menu that the caller has already built, through the given providers.
        /// </summary>
        void ShowContextMenu(IContextMenu contextMenu, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider);
    }
}
