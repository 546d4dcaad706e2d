/*
 * Keeps the open rows of the shell view in step with shell change notifications. Each public
 * handler receives the one or two absolute PIDLs of an event and picks affected rows from the rows
 * manager by how their PIDLs relate to the event's: the row showing the object itself, rows that
 * are its ancestors, or rows below it. Within those rows it adds, removes, renames or refreshes
 * entries in the folders or items controller, each of which holds a main and an extra collection.
 * It also removes and disposes rows whose object is gone. Create, remove and drive events end by
 * asking the nearest ancestor folder entry to update its sub-item info.
 */
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using CYMENEX.Dialogs.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    /// <summary>
    /// Holds no state beyond the two references; every handler re-reads rowsManager.Rows, so it
    /// acts on whatever rows the manager holds at call time.
    /// </summary>
    internal class ShellNotificationsRowsUpdateController
    {
        #region private fields

        /// <summary>
        /// Source of all rows searched by the PIDL lookups at the bottom; rows found stale are
        /// removed from it and then disposed.
        /// </summary>
        private readonly KernelRowsManager rowsManager;
        /// <summary>
        /// Used only to raise the folder-deleted notification before rows are dropped.
        /// </summary>
        private readonly KernelViewModel kernelViewModel;

        #endregion

        #region constructors

        public ShellNotificationsRowsUpdateController(KernelRowsManager rowsManager, KernelViewModel kernelViewModel)
        {
            this.kernelViewModel = kernelViewModel;
            this.rowsManager = rowsManager;
        }

        #endregion

        #region public methods

        /// <summary>
        /// The new drive is added to the folders controller of every ancestor row at any depth
        /// (immediate: false), not only the direct parent.
        /// </summary>
        public void OnDriveAdded(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            OnObjectCreatedCoreInternal(absolutePidl1, GetRootRowsByChildPidl(absolutePidl1, immediate: false), controllerInfo => controllerInfo.FoldersController);
            RefreshGrandParent(absolutePidl1);
        }

        /// <summary>
        /// Removal also walks ancestor rows at any depth. The comparer first tries the usual PIDL
        /// match; if that fails it wraps a copy of the PIDL and compares identifiers, so a drive
        /// entry can still match when the PIDLs differ.
        /// </summary>
        public void OnDriveRemoved(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            OnObjectRemovedCoreInternal(absolutePidl1, GetRootRowsByChildPidl(absolutePidl1, immediate: false), (ControllersInfo controllerInfo) => controllerInfo.FoldersController, (Func<ShellItem, IntPtr, bool> baseCompare, ShellItem item, IntPtr pidl) =>
            {
                var result = baseCompare(item, pidl);
                if (!result)
                {
                    using (var shellItem = new WindowsNativeObjectWrapper(NativeMethods.Shell.ILClone(pidl)))
                    {
                        return shellItem.Identifier.Equals(item.Identifier);
                    }
                }
                return result;
            });
            RefreshGrandParent(absolutePidl1);
        }

        /// <summary>
        /// Only refreshes the sub-item info of the nearest ancestor folder entries; no rows or
        /// collections change.
        /// </summary>
        public void ProcessExtendedEvent(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            RefreshGrandParent(absolutePidl1);
        }
        public void ProcessFolderCreated(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            OnObjectCreatedCore(absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.FoldersController);
        }

        public void ProcessFolderRemoved(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {

            // The wrapper is built from a copy of the PIDL and disposed once the event has been
            // raised.
            using (var shellItem = new WindowsNativeObjectWrapper(NativeMethods.Shell.ILClone(absolutePidl1)))
            {
                // Views showing the deleted folder or any path inside it are told before the rows
                // are dropped.
                kernelViewModel.RaiseShellFolderDeleted(shellItem, EqualsOrParent);

            }
            OnObjectRemovedCore(absolutePidl1, absolutePidl2, controllerInfo => controllerInfo.FoldersController);
        }

        /// <summary>
        /// True when childItem is parentItem's path or lies inside it. Trimming a trailing
        /// backslash before adding one makes roots work: parent "C:\" gives prefix "C:\", so "C:\A"
        /// matches; parent "C:\A" gives "C:\A\", so "C:\A\B" matches but "C:\AB" does not. An empty
        /// or null parent path never matches.
        /// </summary>
        private bool EqualsOrParent(ShellItem childItem, ShellItem parentItem)
        {
            return !(string.IsNullOrEmpty(parentItem.FullPath)) && (childItem.FullPath == parentItem.FullPath || childItem.FullPath.StartsWith(parentItem.FullPath.TrimEnd('\\') + "\\"));
        }

        public void ProcessFolderRenamed(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            RenameObjectCore(absolutePidl1, absolutePidl2, isFolder: true, (ControllersInfo info) => info.FoldersController);
        }

        /// <summary>
        /// Files whose lower-cased extension ends with "zip", for example ".ZIP", go to the folders
        /// controller; everything else goes to the items controller.
        /// </summary>
        public void ProcessItemCreated(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            bool isArchive = false;
            // The extension is read from a wrapper over a copy of the PIDL; a missing or
            // non-string value leaves isArchive false.
            using (var item = new WindowsNativeObjectWrapper(NativeMethods.Shell.ILClone(absolutePidl1)))
            {
                if (item.GetPropertyValue(PredefinedProperties.Extension) is string extensionVal)
                {
                    isArchive = extensionVal.ToLowerInvariant().EndsWith("zip");
                }

            }
            if (isArchive)
            {
                OnObjectCreatedCore(absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.FoldersController);
            }
            else
            {
                OnObjectCreatedCore(absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.ItemsController);
            }
        }


        /// <summary>
        /// Builds an entry from the given PIDL and reloads it before returning, so callers get a
        /// filled item. Callers pass a cloned PIDL.
        /// </summary>
        private static ShellItem CreateItem(IntPtr pidl)
        {
            ShellItem shellItemVal = ItemFactoryService.Default.CreateItem(pidl);


            shellItemVal.Reload();


            return shellItemVal;
        }

        /// <summary>
        /// The removed object may sit in either controller, so both are cleared; each call also
        /// removes matching rows and refreshes the ancestor entry.
        /// </summary>
        public void ProcessItemRemoved(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            OnObjectRemovedCore(absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.ItemsController);
            OnObjectRemovedCore(absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.FoldersController);
        }

        public void ProcessItemRenamed(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            RenameObjectCore(absolutePidl1, absolutePidl2, isFolder: false, (ControllersInfo info) => info.ItemsController);
        }

        /// <summary>
        /// For each row showing the updated folder, both controllers drop the rows of their current
        /// children, then ProcessItemUpdate looks for an entry equal to the folder in that row's
        /// own controllers.
        /// </summary>
        public void ProcessFolderUpdated(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            foreach (IKernelItemRow rootRow in GetRootRowsByPidl(absolutePidl1))
            {
                IShellItemsCollectionControllerWithExtraItems<ShellItem> foldersController = rootRow.GetController((ControllersInfo info) => info.FoldersController);
                ProcessFolderUpdatedCore(foldersController);
                IShellItemsCollectionControllerWithExtraItems<ShellItem> itemsController = rootRow.GetController((ControllersInfo info) => info.ItemsController);
                ProcessFolderUpdatedCore(itemsController);
                ProcessItemUpdate(rootRow, absolutePidl1, absolutePidl2);
            }
        }

        /// <summary>
        /// First refreshes rows that show the item itself, then, in each immediate parent row,
        /// refreshes the item's entry or, failing that, the parent's items controller.
        /// </summary>
        public void ProcessItemUpdated(IntPtr absolutePidl1, IntPtr absolutePidl2)
        {
            foreach (IKernelItemRow rootRow in GetRootRowsByPidl(absolutePidl1))
            {
                rootRow.Item.Refresh();
            }
            foreach (IKernelItemRow rootRow2 in GetRootRowsByChildPidl(absolutePidl1))
            {
                ProcessItemUpdate(rootRow2, absolutePidl1, absolutePidl2);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Tries the folders controller first; the items controller is tried only when nothing
        /// matched there. The second call passes propertyChanged as the folder flag, and every
        /// caller here leaves it false, so a miss in the items controller refreshes that whole
        /// controller.
        /// </summary>
        private void ProcessItemUpdate(IKernelItemRow row, IntPtr absolutePidl1, IntPtr absolutePidl2, bool propertyChanged = false)
        {
            if (!ProcessItemUpdatedCore(row, absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.FoldersController, folder: true))
            {
                ProcessItemUpdatedCore(row, absolutePidl1, absolutePidl2, (ControllersInfo controllerInfo) => controllerInfo.ItemsController, propertyChanged);
            }
        }

        private void ProcessFolderUpdatedCore(IShellItemsCollectionControllerWithExtraItems<ShellItem> controller)
        {
            // Waits for any pending calculation so the collection read next is complete; a null
            // calculation info means there is nothing to wait for.
            controller.GetCalculationInfo()?.Wait();
            // The set starts as all row items and, after IntersectWith, keeps only those also in
            // the controller's main collection; matching relies on ShellItem equality.
            HashSet<ShellItem> deletedItems = new HashSet<ShellItem>(rowsManager.Rows.Select(x => x.Item).ToArray());
            deletedItems.IntersectWith(controller.DoItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems()));
            IKernelItemRow[] deletedRows = rowsManager.Rows.Where((IKernelItemRow r) => deletedItems.Contains(r.Item)).ToArray();
            // Rows lying below each matched row at any depth are collected too, so a whole subtree
            // of rows goes away.
            IKernelItemRow[] childRows = (from r in deletedRows
                                          let pidl = NativeItemAndShellObjectHelper.GetPidlWrapper(r.Item)
                                          select GetRootRowsByParentPidl(pidl, immediate: false)).SelectMany(x => x).ToArray();
            // Each row is removed from the manager before it is disposed.
            foreach (IKernelItemRow item in deletedRows.Concat(childRows))
            {
                rowsManager.Remove(item);
                item.Dispose();
            }
        }

        /// <summary>
        /// Searches the main and then the extra collection for the first entry equal to the PIDL. A
        /// hit is refreshed and, for folders, asked to update its sub-item info; returning true
        /// stops the caller. On a miss, a non-folder pass refreshes the whole controller instead.
        /// </summary>
        private static bool ProcessItemUpdatedCore(IKernelItemRow row, IntPtr absolutePidl1, IntPtr absolutePidl2, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController, bool folder)
        {
            IShellItemsCollectionControllerWithExtraItems<ShellItem> controller = row.GetController(getController);
            ShellItem shellItem = controller.DoItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems()).Concat(controller.DoExtraItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems())).FirstOrDefault((ShellItem x) => NativeItemAndShellObjectHelper.Equals(x, absolutePidl1));
            if (shellItem != null)
            {
                shellItem.Refresh();
                if (folder)
                {
                    shellItem.RaiseNeedUpdateSubItemsInfo();
                }
                return true;
            }
            if (!folder)
            {
                controller.Refresh();
            }
            return false;
        }

        /// <summary>
        /// Uses the plain PIDL comparison and only immediate parent rows.
        /// </summary>
        private void OnObjectRemovedCore(IntPtr absolutePidl1, IntPtr absolutePidl2, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController)
        {
            OnObjectRemovedCoreInternal(absolutePidl1, GetRootRowsByChildPidl(absolutePidl1), getController, (Func<ShellItem, IntPtr, bool> baseCompare, ShellItem item, IntPtr pidl) => baseCompare(item, pidl));
            RefreshGrandParent(absolutePidl1);
        }

        /// <summary>
        /// compare receives the base PIDL comparison as its first argument so callers can wrap it.
        /// In each parent row the first match is removed from the extra collection and then from
        /// the main collection, and each removed entry is disposed. Afterwards rows showing the
        /// object and rows directly below it are removed and disposed.
        /// </summary>
        private void OnObjectRemovedCoreInternal(IntPtr absolutePidl1, IKernelItemRow[] affectedParentRootRows, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController, Func<Func<ShellItem, IntPtr, bool>, ShellItem, IntPtr, bool> compare)
        {
            foreach (IKernelItemRow row in affectedParentRootRows)
            {
                IShellItemsCollectionControllerWithExtraItems<ShellItem> controller = row.GetController(getController);
                ShellItem shellItem = controller.DoExtraItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems()).FirstOrDefault((ShellItem x) => compare(NativeItemAndShellObjectHelper.Equals, x, absolutePidl1));
                if (shellItem != null)
                {
                    controller.DoExtraItemsCollectionAction(delegate (IItemsCollection<ShellItem> c, ShellItem removedItem)
                    {
                        c.Remove(removedItem);
                    }, shellItem);
                    shellItem.Dispose();
                }
                shellItem = controller.DoItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems()).FirstOrDefault((ShellItem x) => compare(NativeItemAndShellObjectHelper.Equals, x, absolutePidl1));
                if (shellItem != null)
                {
                    controller.DoItemsCollectionAction(delegate (IItemsCollection<ShellItem> c, ShellItem removedItem)
                    {
                        c.Remove(removedItem);
                    }, shellItem);
                    shellItem.Dispose();
                }
            }
            foreach (IKernelItemRow rootRow in GetRootRowsByPidl(absolutePidl1))
            {
                rowsManager.Remove(rootRow);
                rootRow.Dispose();
            }
            foreach (IKernelItemRow rootRow2 in GetRootRowsByParentPidl(absolutePidl1, immediate: true))
            {
                rowsManager.Remove(rootRow2);
                rootRow2.Dispose();
            }
        }

        /// <summary>
        /// Only immediate parent rows receive the new entry.
        /// </summary>
        private void OnObjectCreatedCore(IntPtr absolutePidl1, IntPtr absolutePidl2, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController)
        {
            OnObjectCreatedCoreInternal(absolutePidl1, GetRootRowsByChildPidl(absolutePidl1), getController);
            RefreshGrandParent(absolutePidl1);
        }

        /// <summary>
        /// Each affected row gets its own entry built from a fresh copy of the PIDL; it is added to
        /// the extra collection only, never to the main one.
        /// </summary>
        private void OnObjectCreatedCoreInternal(IntPtr absolutePidl1, IKernelItemRow[] affectedRows, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController)
        {
            foreach (IKernelItemRow row in affectedRows)
            {
                IShellItemsCollectionControllerWithExtraItems<ShellItem> controller = row.GetController(getController);
                ShellItem shellItem = CreateItem(NativeMethods.Shell.ILClone(absolutePidl1));
                // The lambda returns true when an equal entry is already present; that duplicate
                // new entry is then disposed, while an added one stays in the collection.
                if (controller.DoExtraItemsCollectionFunc((IItemsCollection<ShellItem> c, ShellItem newItem) =>
                {
                    if (c.Contains(newItem))
                    {
                        return true;
                    }
                    c.Add(newItem);
                    return false;
                }, shellItem))
                {
                    shellItem.Dispose();
                }
            }
        }

        /// <summary>
        /// Finds the deepest ancestor rows of the changed object and tells the folder entry in each
        /// that is the object's immediate parent to update its sub-item info.
        /// </summary>
        private void RefreshGrandParent(IntPtr absolutePidl1)
        {
            IKernelItemRow[] parents = GetRootRowsByChildPidl(absolutePidl1, immediate: false);
            // This is evaluated once, so Contains and the dispose loop see the same parent
            // items.
            IEnumerable<ShellItem> grandParents = (from x in parents
                                                   select x.Item.GetParentFolder(true)).ToArray();
            // Keeps ancestor rows whose item is not the parent folder of another ancestor row,
            // plus the desktop root row. Example: rows C:\ and C:\A with the object at C:\A\B\f;
            // the parent folder of C:\A is C:\, so row C:\ drops out and row C:\A stays.
            IKernelItemRow[] grandParentRows = (from r in parents
                                                where !grandParents.Contains(r.Item) || r.Item.SystemProvider.IsItem(SpecialItem.RootDesktop)
                                                select r).ToArray();
            // The parent items are only needed for the Contains test, which grandParentRows has
            // already materialized, so they can be disposed here.
            foreach (ShellItem item in grandParents)
            {
                item.Dispose();
            }
            foreach (IKernelItemRow row in grandParentRows)
            {
                // Among the row's folder entries, the one that is the immediate parent of the
                // object (ILIsParent with fImmediate true) is asked to update; in the example,
                // entry C:\A\B in row C:\A. If no entry matches, nothing happens.
                row.GetController((ControllersInfo x) => x.FoldersController).DoItemsCollectionFunc((IItemsCollection<ShellItem> c, IntPtr p) => c.GetItems().FirstOrDefault((ShellItem x) => NativeMethods.Shell.ILIsParent(NativeItemAndShellObjectHelper.GetPidlWrapper(x), p, true)), absolutePidl1)?.RaiseNeedUpdateSubItemsInfo();
            }
        }

        /// <summary>
        /// Renames in three passes: rows below the old PIDL, rows equal to it, and the entry for it
        /// inside immediate parent rows.
        /// </summary>
        private void RenameObjectCore(IntPtr absolutePidl1, IntPtr absolutePidl2, bool isFolder, Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController)
        {
            foreach (IKernelItemRow row in GetRootRowsByParentPidl(absolutePidl1, immediate: false))
            {
                // ILFindChild yields the part of the row's PIDL after the old prefix, which is
                // appended to the new PIDL. Example: renaming C:\A to C:\Z turns row C:\A\B\C into
                // C:\Z\B\C.
                IntPtr pidlLastId = NativeMethods.Shell.ILFindChild(absolutePidl1, NativeItemAndShellObjectHelper.GetPidlWrapper(row.Item));
                IntPtr newChildPidl = NativeMethods.Shell.ILCombine(absolutePidl2, pidlLastId);
                row.Item.Assign(newChildPidl);
                // Must follow Assign, since RenameSubItems rebuilds child PIDLs from the row's new
                // PIDL.
                RenameSubItems(row);
            }
            foreach (IKernelItemRow row in GetRootRowsByPidl(absolutePidl1))
            {
                row.Item.Assign(NativeMethods.Shell.ILClone(absolutePidl2));
                RenameSubItems(row);
            }
            foreach (IKernelItemRow row3 in GetRootRowsByChildPidl(absolutePidl1))
            {
                IShellItemsCollectionControllerWithExtraItems<ShellItem> controller = row3.GetController(getController);
                ShellItem[] items = controller.DoItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems());
                ShellItem[] extraItems = controller.DoExtraItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems());
                ShellItem shellItem = items.FirstOrDefault((ShellItem x) => NativeItemAndShellObjectHelper.Equals(x, absolutePidl1));
                ShellItem oldExtraItem = extraItems.FirstOrDefault((ShellItem x) => NativeItemAndShellObjectHelper.Equals(x, absolutePidl1));
                // Set when a non-folder entry for the object also sits in the extra collection.
                bool instanceIsArchiveFile = !isFolder && oldExtraItem != null;
                if (shellItem != null)
                {
                    // The main-collection entry is taken out of the extra collection before its
                    // PIDL changes and added back after Reload, so the extra collection holds it
                    // under its new identity.
                    if (instanceIsArchiveFile)
                    {
                        controller.DoExtraItemsCollectionAction(delegate (IItemsCollection<ShellItem> c, ShellItem item)
                        {
                            c.Remove(item);
                        }, shellItem);
                    }
                    shellItem.Assign(NativeMethods.Shell.ILClone(absolutePidl2));
                    shellItem.Reload();
                    if (instanceIsArchiveFile)
                    {
                        controller.DoExtraItemsCollectionAction(delegate (IItemsCollection<ShellItem> c, ShellItem item)
                        {
                            c.Add(item);
                        }, shellItem);
                    }
                }
                // The old extra entry is re-pointed too; it is not reloaded here.
                if (oldExtraItem != null)
                {
                    oldExtraItem.Assign(NativeMethods.Shell.ILClone(absolutePidl2));
                }
            }
        }

        /// <summary>
        /// Rebases the children of both controllers onto the row's current PIDL.
        /// </summary>
        private static void RenameSubItems(IKernelItemRow row)
        {
            IShellItemsCollectionControllerWithExtraItems<ShellItem> foldersController = row.GetController((ControllersInfo info) => info.FoldersController);
            RenameSubItemsCore(row, foldersController);
            IShellItemsCollectionControllerWithExtraItems<ShellItem> itemsController = row.GetController((ControllersInfo info) => info.ItemsController);
            RenameSubItemsCore(row, itemsController);
        }

        private static void RenameSubItemsCore(IKernelItemRow row, IShellItemsCollectionControllerWithExtraItems<ShellItem> childItemsController)
        {
            foreach (ShellItem shellItem in childItemsController.DoItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems()).Concat(childItemsController.DoExtraItemsCollectionFunc((IItemsCollection<ShellItem> c) => c.GetItems())))
            {
                // Keeps only the child's last ID and joins it to the row PIDL. Example: with the
                // row now at C:\Z\B, child C:\A\B\x becomes C:\Z\B\x.
                IntPtr pidlLastId = NativeMethods.Shell.ILFindLast(NativeItemAndShellObjectHelper.GetPidlWrapper(shellItem));
                IntPtr newItemLongPidl = NativeMethods.Shell.ILCombine(NativeItemAndShellObjectHelper.GetPidlWrapper(row.Item), pidlLastId);
                shellItem.Assign(newItemLongPidl);
            }
        }

        /// <summary>
        /// Rows whose item is an ancestor of the PIDL; with immediate true, the default, only its
        /// direct parent. A zero PIDL yields the shared empty array.
        /// </summary>
        private IKernelItemRow[] GetRootRowsByChildPidl(IntPtr absolutePidl, bool immediate = true)
        {
            if (absolutePidl == IntPtr.Zero)
            {
                return EmptyArray<IKernelItemRow>.Instance;
            }
            return rowsManager.Rows.Where((IKernelItemRow row) => NativeMethods.Shell.ILIsParent(NativeItemAndShellObjectHelper.GetPidlWrapper(row.Item), absolutePidl, immediate)).ToArray();
        }

        /// <summary>
        /// Rows whose item lies below the PIDL, directly or at any depth depending on immediate. A
        /// zero PIDL yields no rows.
        /// </summary>
        private IKernelItemRow[] GetRootRowsByParentPidl(IntPtr absolutePidl, bool immediate)
        {
            if (absolutePidl == IntPtr.Zero)
            {
                return EmptyArray<IKernelItemRow>.Instance;
            }
            return rowsManager.Rows.Where((IKernelItemRow row) => NativeMethods.Shell.ILIsParent(absolutePidl, NativeItemAndShellObjectHelper.GetPidlWrapper(row.Item), immediate)).ToArray();
        }

        /// <summary>
        /// Every row whose item equals the PIDL is returned. A zero PIDL yields no rows.
        /// </summary>
        private IKernelItemRow[] GetRootRowsByPidl(IntPtr absolutePidl)
        {
            if (absolutePidl == IntPtr.Zero)
            {
                return EmptyArray<IKernelItemRow>.Instance;
            }
            return rowsManager.Rows.Where((IKernelItemRow row) => NativeItemAndShellObjectHelper.Equals(row.Item, absolutePidl)).ToArray();
        }

        #endregion

    }
}
