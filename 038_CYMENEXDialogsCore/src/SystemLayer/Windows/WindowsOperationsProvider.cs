/*
 * Runs copy, move, delete, rename and new-folder requests on shell items through the Windows
 * shell's IFileOperation COM interface, and runs default actions through the item's context menu.
 * Each public operation picks a single-item or collection helper and passes it a lambda that
 * queues one native call. A helper turns the wrappers into native shell items, queues the call on
 * the shared fileOperation, runs PerformOperation when queuing returned 0, and releases every
 * native object it created. A result of true means the queued work ran and the user did not abort
 * any part of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CYMENEX.Dialogs.Core.Operations;
using CYMENEX.Dialogs.Core.Localization;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Base.Constants;
using CYMENEX.Dialogs.Core.ContextMenu;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    /// <summary>
    /// Operation provider built on a single IFileOperation instance that is created in the
    /// constructor and released in DisposeUnmanagedResources.
    /// </summary>
    internal sealed class WindowsOperationsProvider : OperationProviderBase
    {
        /// <summary>
        /// Shared by every call on this provider, so operations are queued and performed on this
        /// one COM object.
        /// </summary>
        private IFileOperation fileOperation;

        public WindowsOperationsProvider(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // The intermediate cast to Object lets the COM class instance be cast to the
            // interface, which makes the runtime query the object for IFileOperation.
            this.fileOperation = (IFileOperation)(Object)new FileOperation();
        }

        #region Base methods
        /// <summary>
        /// Only called after an operation was queued with a zero HRESULT, so PerformOperations
        /// always has work to run.
        /// </summary>
        private Boolean PerformOperation(OperationProgressDialogBase dialog = null)
        {
            this.fileOperation.PerformOperations();
            // Check if any of the operations has been aborted
            var result = false;
            // Gives true when the user cancelled any queued part of the operation. So a
            // successful run with nothing aborted makes this method return true.
            this.fileOperation.GetAnyOperationsAborted(out result);
            return !result;
        }

        /// <summary>
        /// Queues a multi-item operation with a destination. For example, given three items of
        /// which two have FileSystemId 2, those two become one IShellItemArray, the destination
        /// becomes an IShellItem, and operation queues the call; a 0 result runs PerformOperation.
        /// </summary>
        private Boolean DoOperationBase<TDestination>(IEnumerable<ShellItem> items, TDestination destination,
            Func<TDestination, IShellItem> convertDestination,
            Func<IFileOperation, IShellItemArray, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            // Only items whose FileSystemId is 2 are kept; the Cast then requires each kept item
            // to be a WindowsNativeObjectWrapper.
            var array = items?.Where(x => x.FileSystemId == 2)
                ?.Cast<WindowsNativeObjectWrapper>()?.ToArray();
            // A null collection, or one with no kept items, returns false before any native object
            // is created.
            if (array == null || array.Length == 0) return false;
            var shellItemArray = NativeMethods.Shell.CreateShellItemArrayFromShellObjects(array);
            if (shellItemArray != null)
            {
                // The destination is converted inside the outer try, so the item array is still
                // released if the conversion returns null.
                var item2 = convertDestination(destination);
                try
                { 
                    if (item2 != null)
                    {
                        var result = operation(this.fileOperation, shellItemArray, item2);
                        try
                        {
                            if (result == 0)
                            {
                                return PerformOperation(dialog);
                            }
                            else
                            {
                                // Reached only for a nonzero HRESULT, so this always yields false
                                // and nothing is performed.
                                return result == 0;
                            }
                        }
                        finally
                        {
                            // Both finally blocks release in reverse order of creation: the
                            // destination item first, then the item array.
                            MarshalHelper.ReleaseComObject(item2);
                        }
                    }
                }
                finally
                {
                    MarshalHelper.ReleaseComObject(shellItemArray);
                }
            }

            return false;
        }

        /// <summary>
        /// Single-item form of the helper above; a native item is built from the wrapper's absolute
        /// PIDL instead of an item array.
        /// </summary>
        private Boolean DoOperationBase<TDestination>(ShellItem item, TDestination destination,
            Func<TDestination, IShellItem> convertDestination,
            Func<IFileOperation, IShellItem, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            // Items that are not WindowsNativeObjectWrapper instances have no PIDL to convert, so
            // the method returns false.
            if (!(item is WindowsNativeObjectWrapper itemWrapper)) return false;
            var shellItem = NativeMethods.Shell.GetShellItemFromPidl(itemWrapper.AbsolutePidl);
            if (shellItem != null)
            {
                try
                {
                    var item2 = convertDestination(destination);
                    if (item2 != null)
                    {
                        var result = operation(this.fileOperation, shellItem, item2);
                        try
                        {
                            if (result == 0)
                            {
                                return PerformOperation(dialog);
                            }

                            return result == 0;
                        }
                        finally
                        {
                            MarshalHelper.ReleaseComObject(item2);
                        }
                    }
                }
                finally
                {
                    MarshalHelper.ReleaseComObject(shellItem);
                }
            }

            return false;
        }

        /// <summary>
        /// Queues a multi-item operation that needs no destination; args is passed through
        /// unchanged, such as a new name or null.
        /// </summary>
        private Boolean DoOperation<TOperationArgs>(IEnumerable<ShellItem> items, Func<IFileOperation, IShellItemArray, TOperationArgs, Int32> operation, TOperationArgs args = default(TOperationArgs), OperationProgressDialogBase dialog = null) where TOperationArgs : class
        {
            var array = items?.Where(x => x.FileSystemId == 2)
                ?.Cast<WindowsNativeObjectWrapper>()?.ToArray();
            if (array == null || array.Length == 0) return false;

            // The same FileSystemId filter as in DoOperationBase has already reduced the items to
            // native wrappers.
            var item = NativeMethods.Shell.CreateShellItemArrayFromShellObjects(array);
            if (item != null)
            {
				try
				{
					var result = operation(this.fileOperation, item, args);
					if (result == 0)
					{
						return PerformOperation(dialog);
					}
					else
					{
						// A nonzero HRESULT from queuing gives false without calling
						// PerformOperations.
						return result == 0;
					}
				}
				finally
				{
                    MarshalHelper.ReleaseComObject(item);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Single-item form without a destination; the native item comes from the wrapper's
        /// absolute PIDL.
        /// </summary>
        private Boolean DoOperation<TOperationArgs>(ShellItem item, Func<IFileOperation, IShellItem, TOperationArgs, Int32> operation, TOperationArgs args = default(TOperationArgs), OperationProgressDialogBase dialog = null) where TOperationArgs : class
        {
            if (!(item is WindowsNativeObjectWrapper itemWrapper)) return false;
            var array = NativeMethods.Shell.GetShellItemFromPidl(itemWrapper.AbsolutePidl);
            if (array != null)
            {
                try
                {
                    var result = operation(this.fileOperation, array, args);
                    if (result == 0)
                    {
                        return PerformOperation(dialog);
                    }
                    else
                    {
                        return result == 0;
                    }
                }
                finally
                {
                    MarshalHelper.ReleaseComObject(array);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Destination given as a file-system path, resolved to an IShellItem through the
        /// IShellItem interface GUID; if this yields null, the helper returns false.
        /// </summary>
        private Boolean DoOperationByPath(IEnumerable<ShellItem> items, String path, Func<IFileOperation, IShellItemArray, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            return DoOperationBase(items, path,
                (p) => NativeMethods.Shell.CreateItemFromPath<IShellItem>(p, Interfaces.IShellItemGuid),
                operation, dialog);
        }

        /// <summary>
        /// Destination given as a shell item; only a WindowsNativeObjectWrapper can be converted,
        /// and any other item makes the operation return false.
        /// </summary>
        private Boolean DoOperationByItem(IEnumerable<ShellItem> items, ShellItem destinationItem, Func<IFileOperation, IShellItemArray, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            return DoOperationBase(items, destinationItem,
                (p) =>
                {
                    if (p is WindowsNativeObjectWrapper)
                    {
                        return NativeMethods.Shell.GetShellItemFromPidl((p as WindowsNativeObjectWrapper).AbsolutePidl);
                    }
                    return null;
                },
                operation, dialog);
        }

        private Boolean DoOperationByPath(ShellItem item, String path, Func<IFileOperation, IShellItem, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            return DoOperationBase(item, path,
                (p) => NativeMethods.Shell.CreateItemFromPath<IShellItem>(p, Interfaces.IShellItemGuid),
                operation, dialog);
        }

        private Boolean DoOperationByItem(ShellItem item, ShellItem destinationItem, Func<IFileOperation, IShellItem, IShellItem, Int32> operation, OperationProgressDialogBase dialog = null)
        {
            return DoOperationBase(item, destinationItem,
                (p) =>
                {
                    if (p is WindowsNativeObjectWrapper)
                    {
                        return NativeMethods.Shell.GetShellItemFromPidl((p as WindowsNativeObjectWrapper).AbsolutePidl);
                    }
                    return null;
                },
                operation, dialog);
        }
        #endregion

        #region Implemented operations
        public override Boolean CopyItems(IEnumerable<ShellItem> items, String destination, OperationProgressDialogBase dialog = null)
            => DoOperationByPath(items, destination, (ifo, array, destItem) => ifo.CopyItems(array, destItem), null);

        public override Boolean CopyItems(IEnumerable<ShellItem> items, ShellItem destination, OperationProgressDialogBase dialog = null)
            => DoOperationByItem(items, destination, (ifo, array, destItem) => ifo.CopyItems(array, destItem), null);

        /// <summary>
        /// A collection of exactly one item goes to MoveItem, so it is queued through the
        /// single-item path rather than as an item array.
        /// </summary>
        public override Boolean MoveItems(IEnumerable<ShellItem> items, String destination, OperationProgressDialogBase dialog = null)
        {
            if (items.Count() == 1)
            {
                return MoveItem(items.ElementAt(0), destination, dialog);
            }
            return DoOperationByPath(items, destination, (ifo, array, destItem) => ifo.MoveItems(array, destItem), null);
        }

        public override Boolean MoveItems(IEnumerable<ShellItem> items, ShellItem destination, OperationProgressDialogBase dialog = null)
        {
            if (items.Count() == 1)
            {
                return MoveItem(items.ElementAt(0), destination, dialog);
            }
            return DoOperationByItem(items, destination, (ifo, array, destItem) => ifo.MoveItems(array, destItem), null);
        }

        /// <summary>
        /// Object is used as a placeholder type argument because delete needs no extra argument.
        /// </summary>
        public override Boolean DeleteItems(IEnumerable<ShellItem> items, OperationProgressDialogBase dialog = null)
        {
            return DoOperation<Object>(items, (ifo, array, args) => ifo.DeleteItems(array), null, null);
        }

        /// <summary>
        /// With one name, every kept item gets that same name through a single RenameItems call.
        /// With several names, the items are paired with names by index, so the two counts must be
        /// equal.
        /// </summary>
        public override Boolean RenameItems(IEnumerable<ShellItem> items, IReadOnlyList<String> names, OperationProgressDialogBase dialog = null)
        {
            if (names == null || names.Count == 0) return false;
            if (names.Count == 1)
            {
                return DoOperation(items, (ifo, array, arg) => ifo.RenameItems(array, arg), names[0], null);
            }
            else
            {
                if (items == null || items.Count() != names.Count) return false;
                return DoOperation(items, (ifo, array, _names) =>
                {
                    // The counts are compared again on the native array, because the FileSystemId
                    // filter can drop items after the earlier check.
                    var result = array.GetCount(out var count);
                    if (result != 0 || count != _names.Count) return result;
                    for (UInt32 i = 0; i < count; i++)
                    {
                        // Each item taken from the array is released after its rename is queued;
                        // the first nonzero HRESULT stops the loop and is returned.
                        result = array.GetItemAt(i, out var item);
                        if (result != 0) return result;
                        try
                        {
                            result = ifo.RenameItem(item, _names[(int)i], null);
                            if (result != 0) return result;
                        }
                        finally
                        {
                            MarshalHelper.ReleaseComObject(item);
                        }
                    }
                    return 0;
                }, names, null);
            }
        }

        /// <summary>
        /// Runs the default action on each item in turn through the single-item overload below; a
        /// null or empty collection returns false.
        /// </summary>
        public override Boolean DoDefaultAction(IEnumerable<ShellItem> items, OperationProgressDialogBase dialog = null)
        {
            if (items == null || !items.Any()) return false;
            var result = true;
            foreach (var item in items)
            {
                result |= DoDefaultAction(item, dialog);
            }
            return result;
        }

        public override Boolean CopyItem(ShellItem item, String destination, OperationProgressDialogBase dialog = null)
            => DoOperationByPath(item, destination, (ifo, nativeItem, destItem) => ifo.CopyItem(nativeItem, destItem, null, null), null);

        public override Boolean CopyItem(ShellItem item, ShellItem destination, OperationProgressDialogBase dialog = null)
            => DoOperationByItem(item, destination, (ifo, nativeItem, destItem) => ifo.CopyItem(nativeItem, destItem, null, null), null);

        public override Boolean MoveItem(ShellItem item, String destination, OperationProgressDialogBase dialog = null)
            => DoOperationByPath(item, destination, (ifo, nativeItem, destItem) => ifo.MoveItem(nativeItem, destItem, null, null), null);

        public override Boolean MoveItem(ShellItem item, ShellItem destination, OperationProgressDialogBase dialog = null)
            => DoOperationByItem(item, destination, (ifo, nativeItem, destItem) => ifo.MoveItem(nativeItem, destItem, null, null), null);

        public override Boolean DeleteItem(ShellItem item, OperationProgressDialogBase dialog = null)
            => DoOperation<Object>(item, (ifo, nativeItem, args) => ifo.DeleteItem(nativeItem, null), null, null);

        public override Boolean RenameItem(ShellItem item, String name, OperationProgressDialogBase dialog = null)
            => DoOperation(item, (ifo, nativeItem, args) => ifo.RenameItem(nativeItem, args, null), name, null);

        /// <summary>
        /// Builds the item's context menu through its own system provider and invokes the
        /// default-action command with services resolved from the service provider; a null item or
        /// menu returns false.
        /// </summary>
        public override Boolean DoDefaultAction(ShellItem item, OperationProgressDialogBase dialog = null)
        {
            if (item == null) return false;
            var contextMenu = item.SystemProvider.CreateItemContextMenu();
            if (contextMenu == null) return false;
            var platformProvider = GetService<IContextMenuPlatformProvider>();
            var commandsHelper = GetService<IContextMenuCommandsHelper>();
            return contextMenu.DoAction(ContextMenuCommandNames.DefaultAction, platformProvider, commandsHelper);
        }

        /// <summary>
        /// Queues a new directory under destination, named by the localized new-folder text, and
        /// performs it like any other single-item operation.
        /// </summary>
        public override Boolean CreateSubFolder(ShellItem destination, OperationProgressDialogBase dialog = null)
            => DoOperation(destination, (ifo, item, newName) => ifo.NewItem(item, FileAttributes.Directory, newName, null, null),
                DialogsLocalizer.GetString(DialogsStringId.NewFolderText), dialog);
        #endregion

        /// <summary>
        /// Releases the shared IFileOperation after the base cleanup, so the provider must not
        /// queue operations after disposal.
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
            base.DisposeUnmanagedResources();
            MarshalHelper.ReleaseComObject(this.fileOperation);
        }
    }
}
