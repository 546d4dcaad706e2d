/*
 * Older platform bridge for a context menu, supplying input state, owner-draw measuring and
 * painting, error reporting and a command provider.
 */
using System;
using System.Drawing;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Notifications.Old;

namespace CYMENEX.Dialogs.Core.ContextMenu.Old
{
    internal interface IContextMenuProvider: IPlatformNotifier, IDisposable
    {
        void ProvideError(Exception exception);

        KeyboardModifiers GetActiveKeyboardModifiers();
        POINT GetMouseLocation();

        /// <summary>
        /// The returned size is used to lay out the item, and DrawItem then paints it.
        /// </summary>
        SIZE MeasureItem(Graphics g, MenuItemInfoBase menuItemInfo);
        void DrawItem(Graphics g, MenuItemInfoBase menuItemInfo, DrawItemInfo drawInfo);

        Color GetBackgroundColor();

        ICommandsProvider CommandsProvider { get; }

        /// <summary>
        /// Tells the menu whether to use MeasureItem and DrawItem at all.
        /// </summary>
        bool AllowCustomDraw { get; }
    }
}
