/*
 * Models an in-memory folder in the virtual file system. It owns an observable list of child items
 * and keeps those children in step with itself. Children are added as virtual items, with plain
 * shell items wrapped, and when a child is disposed it is removed from the list. Changes to the
 * folder's file-system id, file system and id list are pushed down to its direct children. The
 * nested system provider listens to the child list and, once the folder is registered for
 * notifications, registers or unregisters each child as it is added, removed or cleared; it also
 * builds filtered enumerators over the children and a context menu whose default action runs
 * "open".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.SystemLayer;

namespace CYMENEX.Dialogs.Core.FileSystems
{
    internal class VirtualFolder : VirtualItemBase
    {
        /// <summary>
        /// Child list whose CollectionChanged event drives notification registration in
        /// VirtualFolderSystemProvider, so changes made to this collection are what the provider
        /// tracks.
        /// </summary>
        private readonly ObservableCollection<VirtualItemBase> subItems = new ObservableCollection<VirtualItemBase>();

        public VirtualFolder(string name)
            : this(name, string.Empty)
        {
        }

        public VirtualFolder(string name, string typeName)
            : this(name, typeName, null)
        {
        }

        public VirtualFolder(string name, string typeName, long? size)
            : this(name, typeName, size, null)
        {
        }

        public VirtualFolder(string name, string typeName, long? size, DateTime? dateModified)
            : this(name, typeName, size, dateModified, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Full constructor behind the shorter overloads, which supply an empty type name, a null
        /// size and date, and a fresh Guid; CreateClone passes the existing Id so that a clone
        /// keeps the same identity.
        /// </summary>
        protected internal VirtualFolder(string name, string typeName, long? size, DateTime? dateModified, Guid id)
            : base(id)
        {
            InternalName = name;
            InternalTypeName = typeName;
            InternalSize = size;
            InternalDateModified = dateModified;
        }

        /// <summary>
        /// Exposes the live child list rather than a snapshot, so later adds and removes show
        /// through it.
        /// </summary>
        public IReadOnlyList<VirtualItemBase> Items => subItems;

        protected override VirtualItemBaseSystemProvider CreateSystemProvider()
        {
            return new VirtualFolderSystemProvider(this);
        }

        #region Modification Methods

        /// <summary>
        /// Null is ignored. A VirtualItemBase is added as that same instance, and anything else is
        /// wrapped in a NonVirtualItemVirtualWrapper. The child is subscribed to Disposed and has
        /// UpdateInfoFromParent run before it enters the list, so that is done by the time the
        /// provider handles the Add notification. Duplicates are not checked.
        /// </summary>
        public void AddSubItem(ShellItem item)
        {
            if (item == null)
            {
                return;
            }

            // when the added sub-item is not virtual, create special VirtualItem to wrap it
            VirtualItemBase clonedAsVirtualItem = (item as VirtualItemBase) ?? new NonVirtualItemVirtualWrapper(item);
            SubscribeSubItemEvents(clonedAsVirtualItem);
            clonedAsVirtualItem.UpdateInfoFromParent(this);

            subItems.Add(clonedAsVirtualItem);
        }

        /// <summary>
        /// Null is ignored. A plain shell item is matched to its wrapper by FindItem; if no wrapper
        /// holds it, nothing happens.
        /// </summary>
        public void RemoveSubItem(ShellItem item)
        {
            if (item == null)
            {
                return;
            }

            VirtualItemBase virtualItem = (item as VirtualItemBase) ?? FindItem(item);
            if (virtualItem == null)
            {
                return;
            }

            RemoveSubItemCore(virtualItem);
        }

        /// <summary>
        /// Unsubscribing first stops a later Disposed event on the item from calling back into this
        /// folder; the item's file-system id is set to -1 before the Remove notification fires.
        /// </summary>
        private void RemoveSubItemCore(VirtualItemBase removedItem)
        {
            UnsubscribeSubItemEvents(removedItem);
            removedItem.FileSystemIdInternal = -1;
            subItems.Remove(removedItem);
        }

        /// <summary>
        /// Only wrappers are searched, and only by reference identity with RealItem, so an equal
        /// but distinct ShellItem instance is not found.
        /// </summary>
        private VirtualItemBase FindItem(ShellItem item)
        {
            return subItems.OfType<NonVirtualItemVirtualWrapper>().FirstOrDefault(x => ReferenceEquals(x.RealItem, item));
        }

        /// <summary>
        /// Clear raises a single Reset notification rather than one removal per child, and the
        /// provider handles it by unregistering every tracked child; unlike RemoveSubItemCore, this
        /// path leaves each child's file-system id unchanged.
        /// </summary>
        public void ClearSubItems()
        {
            foreach (VirtualItemBase item in subItems)
            {
                UnsubscribeSubItemEvents(item);
            }

            subItems.Clear();
        }

        private void SubscribeSubItemEvents(VirtualItemBase item)
        {
            item.Disposed += SubItem_Disposed;
        }

        private void UnsubscribeSubItemEvents(VirtualItemBase item)
        {
            item.Disposed -= SubItem_Disposed;
        }

        /// <summary>
        /// Runs when a child is disposed; the cast holds because only VirtualItemBase instances are
        /// ever subscribed.
        /// </summary>
        private void SubItem_Disposed(object sender, EventArgs e)
        {
            RemoveSubItem((VirtualItemBase)sender);
        }
        #endregion

        #region FileSystem - Id Related Methods

        /// <summary>
        /// Reaches direct children only; each child is given the folder's FileSystemId after the
        /// base handler has run.
        /// </summary>
        protected override void OnFileSystemIdChanged()
        {
            base.OnFileSystemIdChanged();

            // update ID of all sub items
            foreach (VirtualItemBase item in subItems)
            {
                item.FileSystemIdInternal = FileSystemId;
            }
        }

        /// <summary>
        /// Copies the folder's FileSystem to each direct child after the base handler has run.
        /// </summary>
        protected override void OnFileSystemChanged()
        {
            base.OnFileSystemChanged();

            // update FilSystem of all sub items
            foreach (VirtualItemBase item in subItems)
            {
                item.FileSystem = FileSystem;
            }
        }
        #endregion

        /// <summary>
        /// The clone keeps this folder's Id, name and metadata. Children are cloned into an array
        /// first and then attached through AddSubItem, so each cloned child is subscribed to the
        /// new folder and takes its info from the new parent.
        /// </summary>
        protected override VirtualItemBase CreateClone()
        {
            VirtualFolder result = new VirtualFolder(Name, TypeName, Size, DateModified, Id);

            ICollection<VirtualItemBase> clonedSubItems = subItems.Select(x => x.Clone()).ToArray();
            foreach (VirtualItemBase item in clonedSubItems)
            {
                result.AddSubItem(item);
            }

            return result;
        }

        #region FileSystem Internal Methods

        /// <summary>
        /// Each child's list is this folder's IdList, read after the base call, with the child's
        /// own Id appended; for example, a folder list of [A, B] gives child C the list [A, B, C].
        /// </summary>
        protected internal override void UpdateIdList(IReadOnlyList<Guid> newIdList)
        {
            base.UpdateIdList(newIdList);

            foreach (VirtualItemBase item in subItems)
            {
                item.UpdateIdList(IdList.Concat(new[] { item.Id }).ToArray());
            }
        }
        #endregion

        #region SystemLayer Internal Methods

        /// <summary>
        /// Only FOLDER and HASSUBFOLDER can be returned, and only when the mask requests them.
        /// HASSUBFOLDER needs at least one child that is a VirtualFolder, so a wrapped shell folder
        /// does not count. For example, a mask of FOLDER|HASSUBFOLDER with only VirtualItem
        /// children yields just FOLDER.
        /// </summary>
        internal override SFGAO QueryAttribute(SFGAO mask)
        {
            SFGAO result = SFGAO.NONE;

            if (((mask & SFGAO.HASSUBFOLDER) == SFGAO.HASSUBFOLDER) && subItems.OfType<VirtualFolder>().Any())
            {
                result |= SFGAO.HASSUBFOLDER;
            }

            if ((mask & SFGAO.FOLDER) == SFGAO.FOLDER)
            {
                result |= SFGAO.FOLDER;
            }

            return result;
        }

        /// <summary>
        /// A folder counts as empty only when it has no children at all, whatever their type or
        /// Hidden flag.
        /// </summary>
        internal override bool GetPathIsEmptyDirectory()
        {
            return !subItems.Any();
        }
        #endregion

        /// <summary>
        /// Children are unsubscribed and cleared before the base disposal runs.
        /// </summary>
        protected override void DisposeManagedResourcesCore()
        {
            ClearSubItems();
            base.DisposeManagedResourcesCore();
        }

        #region Nested Classes

        /// <summary>
        /// Bridges the folder to the system layer. The events and systemUpdater fields are set by
        /// RegisterItemInNotificationSystem, and while systemUpdater is null no child is
        /// registered. notificationItems maps each registered child to the tracking info returned
        /// by that child's own provider, which is needed again to unregister it.
        /// </summary>
        protected class VirtualFolderSystemProvider : VirtualItemBaseSystemProvider
        {
            VirtualFolder owner;
            SystemEventsType events;
            ISystemUpdater systemUpdater;
            readonly Dictionary<ShellItem, ITrackedItemInfo> notificationItems;

            public VirtualFolderSystemProvider(VirtualFolder owner)
                : base(owner)
            {
                this.owner = owner;
                notificationItems = new Dictionary<ShellItem, ITrackedItemInfo>();
                SubscribeOwnerEvents();
            }

            public override bool AllowCreateSubItem => false;

            #region SubItems Monitoring

            private void SubscribeOwnerEvents()
            {
                owner.subItems.CollectionChanged += SubItems_CollectionChanged;
            }

            private void UnsubscribeOwnerEvents()
            {
                owner.subItems.CollectionChanged -= SubItems_CollectionChanged;
            }

            /// <summary>
            /// Replace and Move actions are ignored.
            /// </summary>
            void SubItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add: // if sub item was added, register it in notification system (if it exists)
                        foreach (ShellItem item in e.NewItems)
                        {
                            RegisterSubItemInNotificationSystem(item);
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove: // if sub item was removed, unregister it from notification system (if registered)
                        foreach (ShellItem item in e.OldItems)
                        {
                            UnregisterItemFromNotificationSystem(item);
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset: // if the list of sub items is cleared, unregister everything
                        UnregisterAllSubItemsFromNotificationSystem();
                        break;
                    default:
                        break;
                }
            }
            #endregion
            #region SystemLayer

            public override bool IsItem(SpecialItem testedItem)
            {
                switch (testedItem)
                {
                    case SpecialItem.Folder:
                        return true;
                    default:
                        return false;
                }
            }

            public override NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider)
            {
                // The flags combine as follows: Folders alone yields child folders, Folders with
                // Items yields all children, Items alone yields non-folders, and neither yields
                // nothing. Hidden children are skipped unless Hidden is set. For example, with
                // Folders only, a visible subfolder and a hidden item, only the subfolder is
                // enumerated and the directory is reported as not empty.
                bool includeHidden = (enumeratedObjects & EnumeratedObjects.Hidden) == EnumeratedObjects.Hidden;
                bool includeItems = (enumeratedObjects & EnumeratedObjects.Items) == EnumeratedObjects.Items;
                bool includeFolders =(enumeratedObjects & EnumeratedObjects.Folders) == EnumeratedObjects.Folders;

                bool isEmptyDirectory = true;

                // Stays the empty enumerator when no child matches, so the returned info always
                // carries an enumerator.
                ISupportCancellationEnumerator<ShellItem> result = default(EmptyNativeCollectionEnumerator);

                if (includeFolders)
                {
                    VirtualItemBase[] enumeratedItems = owner.subItems.Where(x => (x.SystemProvider.IsItem(SpecialItem.Folder) || includeItems) && (includeHidden || (!x.Hidden))).ToArray();
                    isEmptyDirectory = enumeratedItems.Length == 0;
                    if (!isEmptyDirectory)
                    {
                        result = new ItemsArrayEnumerator(enumeratedItems);
                    }
                }
                else
                {
                    if (includeItems)
                    {
                        VirtualItemBase[] enumeratedItems = owner.subItems.Where(x => !x.SystemProvider.IsItem(SpecialItem.Folder) && (includeHidden || (!x.Hidden))).ToArray();
                        isEmptyDirectory = enumeratedItems.Length == 0;
                        if (!isEmptyDirectory)
                        {
                            result = new ItemsArrayEnumerator(enumeratedItems);
                        }
                    }
                }

                // isEmptyDirectory reflects the filtered result, so a folder whose only children
                // are hidden is reported empty when Hidden is not requested.
                return new NativeCollectionEnumeratorInfo(result, isEmptyDirectory, false, false);
            }


            /// <summary>
            /// Stores events and the updater so that children added later are registered with the
            /// same settings, then registers the existing children. Registering the same child
            /// twice throws, because notificationItems.Add rejects duplicate keys.
            /// </summary>
            public override ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater)
            {
                this.events = events;
                this.systemUpdater = systemUpdater;

                // register all sub items
                foreach (VirtualItemBase item in owner.subItems)
                {
                    RegisterSubItemInNotificationSystem(item);
                }

                return new TrackedItemInfo(owner);
            }

            /// <summary>
            /// The key is not used. All tracked children are unregistered, and the updater is
            /// cleared so that children added afterwards are not registered.
            /// </summary>
            public override void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater)
            {
                UnregisterAllSubItemsFromNotificationSystem();
                this.systemUpdater = null; // deleting reference variable
            }

            private void UnregisterAllSubItemsFromNotificationSystem()
            {
                // Keys are copied to an array because each unregister removes its entry, which
                // would otherwise break the enumeration of the dictionary.
                foreach (ShellItem item in notificationItems.Keys.ToArray())
                {
                    UnregisterItemFromNotificationSystem(item);
                }
            }

            private void RegisterSubItemInNotificationSystem(ShellItem item)
            {
                if (systemUpdater == null)
                {
                    return;
                }

                ITrackedItemInfo itemInfo = item.SystemProvider.RegisterItemInNotificationSystem(events, systemUpdater);
                notificationItems.Add(item, itemInfo);
            }

            private void UnregisterItemFromNotificationSystem(ShellItem item)
            {
                ITrackedItemInfo itemInfo;
                // Untracked items, such as children added while no updater was set, are skipped.
                if (notificationItems.TryGetValue(item, out itemInfo))
                {
                    item.SystemProvider.UnregisterItemFromNotificationSystem(itemInfo, systemUpdater);
                    notificationItems.Remove(item);
                }
            }
            #endregion

            public override IContextMenu CreateItemContextMenu()
            {
                return new VirtualFolderContextMenu(owner);
            }

            /// <summary>
            /// Stops listening to the child list first so that no new registrations happen, then
            /// releases all existing child registrations.
            /// </summary>
            public override void Destroy()
            {
                UnsubscribeOwnerEvents();
                UnregisterAllSubItemsFromNotificationSystem();
            }
        }

        private struct VirtualFolderContextMenu : IContextMenu
        {
            readonly VirtualFolder owner;

            public VirtualFolderContextMenu(VirtualFolder owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// When commandsProvider is null, nothing runs and true is still returned. Otherwise
            /// the folder is wrapped in a ShellItemLink that serves as both the target and the only
            /// selected item, default actions are mapped to "open", and the link is disposed once
            /// the command returns.
            /// </summary>
            public bool DoAction(string commandName, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider)
            {
                bool commandPerformed = true;
                if (commandsProvider != null)
                {
                    using (ShellItemLink dataProvider = new ShellItemLink(owner, null))
                    {
                        if (ContextMenuCommandNames.IsDefaultAction(commandName))
                        {
                            commandName = "open";
                        }

                        commandPerformed = commandsProvider.ProcessCommand(new ContextMenuCommandEventArgs(-1, commandName, dataProvider, new[] { dataProvider }, () => true));
                    }
                }

                return commandPerformed;
            }

            /// <summary>
            /// Showing the menu does nothing here; only DoAction has any effect.
            /// </summary>
            public void Show(IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider) { }
        }

        private struct TrackedItemInfo : ITrackedItemInfo
        {
            public TrackedItemInfo(ShellItem item)
                : this()
            {
                Item = item;
            }

            public ShellItem Item { get; private set; }
        }

        /// <summary>
        /// Enumerates a fixed array of children. The inner enumerator is created once in the
        /// constructor, and the cancellation token passed to Initialize is ignored.
        /// </summary>
        private struct ItemsArrayEnumerator : ISupportCancellationEnumerator<ShellItem>
        {
            readonly IEnumerable<ShellItem> array;
            readonly IEnumerator<ShellItem> internalEnumerator;

            public ItemsArrayEnumerator(IEnumerable<ShellItem> array)
            {
                this.array = array;
                internalEnumerator = array.GetEnumerator();
            }

            #region IEnumerator<ShellItem> & ISupportCancellationEnumerator implementation

            public void Initialize(System.Threading.CancellationToken cancellationToken) { }

            public ShellItem Current => internalEnumerator.Current;

            object System.Collections.IEnumerator.Current => internalEnumerator.Current;

            public void Dispose()
            {
                internalEnumerator.Dispose();
            }

            public bool MoveNext()
            {
                return internalEnumerator.MoveNext();
            }

            public void Reset()
            {
                internalEnumerator.Reset();
            }
            #endregion
        }
        #endregion
    }
}
