/*
 * Per-item bridge to the system: tests for special items, gives full paths, reads shortcuts and
 * creates sub-folders. It also supplies view, context menu, items processor and search scope,
 * enumerates sub-items, and handles notification registration.
 */
using System;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer
{
    /// <summary>
    /// Kinds tested by IsItem.
    /// </summary>
    internal enum SpecialItem
    {
        RootDesktop,

        RecycleBin,

        ControlPanel,

        Folder,

        Link,

        RecentItems,
    }

    internal interface IShellObjectSystemProvider
    {
        bool IsItem(SpecialItem testedItem);

        string GetFullPath(FullPathType type);

        /// <summary>
        /// Pairs with GetFullPath and takes the same path type.
        /// </summary>
        bool HasFullPath(FullPathType type);

        ILnkInfo GetLnkInfo(string lnkFile);

        bool AllowCreateSubItem { get; }

        /// <summary>
        /// AllowCreateSubItem sits next to this call.
        /// </summary>
        NewItemInfo TryCreateSubFolder();

        IView QueryShellViewInfo();

        /// <summary>
        /// Returns a key that UnregisterItemFromNotificationSystem takes back together with an
        /// updater.
        /// </summary>
        ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater);

        void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater);

        IContextMenu CreateItemContextMenu();

        NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider);

        IContextItemsProcessor GetContextItemsProcessor();

        /// <summary>
        /// The scope type must be a reference type.
        /// </summary>
        TScope QuerySearchScope<TScope>() where TScope : class;
    }
}
