/*
 * A context menu that can be shown, or that can run one named command directly through the same
 * providers.
 */
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Platform;

namespace CYMENEX.Dialogs.Core.ContextMenu
{
    public interface IContextMenu
    {
        void Show(IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider);
        /// <summary>
        /// Runs the named command without showing the menu and returns a bool result.
        /// </summary>
        bool DoAction(string commandName, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider);
    }
}
