/*
 * Answers shell-level questions about one wrapped native item by passing them to helper classes:
 * paths, special-folder tests, subfolder creation, views, context menus, enumeration and search
 * scopes. It also registers the item's absolute PIDL for shell change notifications on the owner
 * window of a WindowsShellUpdater, and deregisters it later. A TrackedItemInfo carries the
 * registration id between the two calls, with 0 meaning nothing was registered.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers;
using CYMENEX.Dialogs.Core.View;
using System;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal class ShellObjectSystemProvider : IShellObjectSystemProvider
    {
        private readonly WindowsNativeObjectWrapper nativeItemWrapper;

        public ShellObjectSystemProvider(WindowsNativeObjectWrapper nativeItemWrapper)
        {
            this.nativeItemWrapper = nativeItemWrapper;
        }

        public string GetFullPath(FullPathType type)
        {
            switch (type)
            {
                case FullPathType.Self:
                    return DialogsShellHelper.GetSelfPathFromItem(nativeItemWrapper);
                case FullPathType.Link:
                    return ShellLinkHelper.GetFullPathByLink(nativeItemWrapper);
                default:
                    // Only Self and Link are handled; any other FullPathType throws.
                    throw new ArgumentException(null, nameof(type));
            }
        }

        public bool HasFullPath(FullPathType type)
        {
            switch (type)
            {
                case FullPathType.Self:
                    return DialogsShellHelper.HasFullPath(nativeItemWrapper);
                case FullPathType.Link:
                    // A link target path counts as available whenever the item is a link.
                    return this.IsItem(SpecialItem.Link);
                default:
                    throw new ArgumentException(null, nameof(type));
            }
        }

        public bool AllowCreateSubItem => DialogsShellHelper.AllowCreateSubItem(nativeItemWrapper); 

        public NewItemInfo TryCreateSubFolder() => DialogsShellHelper.TryCreateSubFolder(nativeItemWrapper);

        public bool IsItem(SpecialItem testedItem)
        {
            switch (testedItem)
            {
                case SpecialItem.RootDesktop:
                    return DialogsShellHelper.IsDesktopFolder(nativeItemWrapper);
                case SpecialItem.RecycleBin:
                    return DialogsShellHelper.IsRecycleBinFolder(nativeItemWrapper);
                case SpecialItem.ControlPanel:
                    return DialogsShellHelper.IsControlPanelFolder(nativeItemWrapper);
                case SpecialItem.Folder:
                    // The recent items folder counts as a Folder too, so such an item answers true
                    // for both Folder and RecentItems.
                    return DialogsShellHelper.IsDirectory(nativeItemWrapper) || DialogsShellHelper.IsRecentItemsFolder(nativeItemWrapper);
                case SpecialItem.Link:
                    return DialogsShellHelper.IsLink(nativeItemWrapper);
                case SpecialItem.RecentItems:
                    return DialogsShellHelper.IsRecentItemsFolder(nativeItemWrapper);
                default:
                    throw new ArgumentException(null, nameof(testedItem));
            }
        }

        public IView QueryShellViewInfo() => ShellViewInfoCreator.Create(nativeItemWrapper);
        public CYMENEX.Dialogs.Core.ContextMenu.IContextMenu CreateItemContextMenu() => ContextMenuCreator.Create(nativeItemWrapper);

        public ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater)
        {
            // Without a WindowsShellUpdater or an owner window there is nowhere to deliver
            // notifications, so an info with id 0 is returned instead of null.
            if (!(systemUpdater is WindowsShellUpdater winShellUpdater))
            {
                return new TrackedItemInfo(nativeItemWrapper, 0);
            }
            IntPtr hWnd = winShellUpdater.windowPresenterProvider.GetOwnerHwnd(false);
            if (hWnd == IntPtr.Zero)
            {
                return new TrackedItemInfo(nativeItemWrapper, 0);
            }

            // fRecursive asks for changes anywhere in the item's subtree, not only on the item
            // itself.
            SHChangeNotifyEntry shChangeNotifyEntry = new SHChangeNotifyEntry() { absolutePidl = nativeItemWrapper.AbsolutePidl, fRecursive = true };
            // A single entry is registered; SHChangeNotifyRegister returns 0 when it fails, and
            // UnregisterItemFromNotificationSystem then treats the item as untracked.
            uint notifyId = NativeMethods.Shell.SHChangeNotifyRegister(hWnd, SHCNEF.InterruptLevel | SHCNEF.ShellLevel | SHCNEF.NewDelivery,
                ConvertFromSystemEventsTypeToSHCNE(events), 0x000004C8, 1, ref shChangeNotifyEntry);
            return new TrackedItemInfo(nativeItemWrapper, notifyId);
        }

        public void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater)
        {
            // Keys for a different item are ignored, so each provider only deregisters ids issued
            // for its own wrapper.
            if (key == null || key.Item != nativeItemWrapper)
            {
                return;
            }
            TrackedItemInfo item = key as TrackedItemInfo;
            if (item == null || item.NotifyId == 0)
            {
                return;
            }
            NativeMethods.Shell.SHChangeNotifyDeregister(item.NotifyId);
        }

        private static SHCNE ConvertFromSystemEventsTypeToSHCNE(SystemEventsType events)
        {
            // A plain cast, so SystemEventsType values must hold the same bits as the matching
            // SHCNE flags.
            return (SHCNE)events;
        }

        public NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider)
        {
            return NativeCollectionEnumeratorInfoCreator.Create(nativeItemWrapper, enumeratedObjects, serviceProvider);
        }

        public IContextItemsProcessor GetContextItemsProcessor()
        {
            return WindowsContextItemsProcessorCreator.Create(nativeItemWrapper);
        }

        public TScope QuerySearchScope<TScope>() where TScope : class
        {
            // IShellItemArray is the only supported scope type, built from this single item; any
            // other requested type gets null.
            if (typeof(TScope) == typeof(IShellItemArray))
            {
                return (TScope)(object)NativeMethods.Shell.CreateShellItemArrayFromShellObjects(new[] { nativeItemWrapper });
            }
            return null;
        }
        /// <summary>
        /// Reads link information from the given file path and does not use this provider's item.
        /// </summary>
        public ILnkInfo GetLnkInfo(string lnkFile) => ShellLinkHelper.GetLnkInfo(lnkFile);
    }
}
