/*
 * Platform services a context menu uses: paint provider, window provider, menu position, paste
 * check, key modifiers, mouse position and error reporting.
 */
using System;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.Platform
{
    public interface IContextMenuPlatformProvider
    {
        IContextMenuPaintProvider PaintProvider { get; }

        IWindowPresenterProvider WindowInfoProvider { get; }

        POINT ContextMenuLocation { get; set; }

        bool GetCanPaste();

        KeyboardModifiers GetActiveKeyboardModifiers();

        POINT GetMouseLocation();

        void ProvideError(Exception exception);

        /// <summary>
        /// Takes the same argument type that the ContextMenuShowing event carries, and returns a
        /// bool.
        /// </summary>
        bool OnContextMenuShowing(CYMENEX.Dialogs.ContextMenu.ContextMenuShowingEventArgs args);

        event EventHandler<CYMENEX.Dialogs.ContextMenu.ContextMenuShowingEventArgs> ContextMenuShowing;
    }
}
