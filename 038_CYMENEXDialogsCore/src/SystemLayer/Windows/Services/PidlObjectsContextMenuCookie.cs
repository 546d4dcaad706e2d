/*
 * Context menu cookie for shell items. Besides what the base class holds, it keeps the
 * IContextMenu2 and IContextMenu3 interfaces passed with the menu and releases them when native
 * resources are disposed.
 */
using System;
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Platform;
using IContextMenu = CYMENEX.Dialogs.Core.Base.ComInterfaces.IContextMenu;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows.Services
{
    internal class PidlObjectsContextMenuCookie : ContextMenuCookieEx
    {
        /// <summary>
        /// Either field may be null, and disposal checks each one before releasing it.
        /// </summary>
        internal readonly IContextMenu2 iContextMenu2;
        internal readonly IContextMenu3 iContextMenu3;

        internal PidlObjectsContextMenuCookie(IntPtr nativeMenuHandle,
                                              IContextMenuPlatformProvider platformProvider,
                                              IContextMenuCommandsHelper commandsProvider,
                                              IContextMenu iContextMenu,
                                              IContextMenu2 contextMenu2,
                                              IContextMenu3 contextMenu3)
            : base(nativeMenuHandle, platformProvider, commandsProvider, iContextMenu)
        {
            iContextMenu2 = contextMenu2;
            iContextMenu3 = contextMenu3;
        }

        /// <summary>
        /// The extra interfaces are released first, then the base class releases its own resources,
        /// so the base cleanup runs last.
        /// </summary>
        protected override void DisposeNativeResources()
        {
            if (iContextMenu3 != null)
            {
                MarshalHelper.ReleaseComObject(iContextMenu3);
            }

            if (iContextMenu2 != null)
            {
                MarshalHelper.ReleaseComObject(iContextMenu2);
            }

            base.DisposeNativeResources();
        }
    }
}
