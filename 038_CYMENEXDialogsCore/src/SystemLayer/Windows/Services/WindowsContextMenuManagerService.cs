/*
 * Windows implementation of the context menu service. DoItemAction and ShowItemsContextMenu each
 * build a fresh menu object through ContextMenuCreator from the focused item, the selection and a
 * working directory. One runs a single command by name and the other shows the menu. Nothing is
 * cached between calls, so each request reflects only the items passed in.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Platform;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows.Services
{
    internal class WindowsContextMenuManagerService : IContextMenuManagerService
    {
        public WindowsContextMenuManagerService()
        {
        }

        /// <summary>
        /// This is the single place where menus are created, shared by both item-level operations.
        /// </summary>
        private IContextMenu CreateContextMenu(ShellItemLink focusedItem, IEnumerable<ShellItemLink> selectedItems, string workingDirectory)
        {
            return ContextMenuCreator.Create(focusedItem, selectedItems, workingDirectory);
        }

        public bool DoItemAction(
            string commandName,
            ShellItemLink item,
            IEnumerable<ShellItemLink> selectedItems,
            string workingDirectory,
            IContextMenuPlatformProvider platformProvider,
            IContextMenuCommandsHelper commandsProvider)
        {
            // The result is whatever DoAction reports for commandName.
            var contextMenu = CreateContextMenu(item, selectedItems, workingDirectory);
            return contextMenu.DoAction(commandName, platformProvider, commandsProvider);
        }

        public void ShowItemsContextMenu(
            ShellItemLink focusedItem,
            IEnumerable<ShellItemLink> selectedItems,
            string workingDirectory,
            IContextMenuPlatformProvider platformProvider,
            IContextMenuCommandsHelper commandsProvider)
        {
            // Returns silently when either provider is missing or nothing is selected, so an empty
            // selection shows no menu even when focusedItem is set.
            if (platformProvider == null || commandsProvider == null || selectedItems == null || !selectedItems.Any())
            {
                return;
            }

            var contextMenu = CreateContextMenu(focusedItem, selectedItems, workingDirectory);
            ShowContextMenu(contextMenu, platformProvider, commandsProvider);
        }

        /// <summary>
        /// Callers that already hold a built menu can show it here with the same providers.
        /// </summary>
        public void ShowContextMenu(IContextMenu contextMenu, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider)
        {
            contextMenu.Show(platformProvider, commandsProvider);
        }
    }
}
