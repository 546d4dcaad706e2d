/*
 * Tracks the shell item under the drag pointer and forwards enter, over, drop and leave events to
 * a DropTargetInfo that wraps it. Each event is also passed to an IDropTargetHelper when one can
 * be obtained. DragEnter and DragOver both go through UpdateDropTargetInfo, which creates the
 * wrapper, replaces it when the target changes, or forwards DragOver to it. DragDrop and DragLeave
 * dispose the wrapper afterwards. DoDragDrop starts an outgoing drag: it builds a data object from
 * the items, runs it through the caller's converter and hands it to SHDoDragDrop.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Helpers;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers;
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows.Services
{
    internal sealed class DragDropManagerService : IDragDropManagerService
    {
        /// <summary>
        /// The current drop-target wrapper. It is null between drags and after a target has been
        /// refused.
        /// </summary>
        private DropTargetInfo? dropTargetInfoCore = null;
        /// <summary>
        /// Set by BeginDragDrop and cleared by EndDragDrop once SHDoDragDrop returns.
        /// </summary>
        private IDataObject? dragDropSourceDataObject = null;

        #region 构造函数
        public DragDropManagerService() { }
        #endregion

        #region 私有方法
        private ShellDragDropEffects UpdateDropTargetInfo(ShellDragEventArgs e)
        {
            if (dropTargetInfoCore is null)
            {
                return CreateDropTargetInfo(e);
            }
            // When the pointer moves to a different shell object, the old target gets DragLeave
            // and Dispose, and the new one gets DragEnter instead of DragOver.
            if (!Equals(dropTargetInfoCore.ShellObject, e.TargetInfo.ShellObject))
            {
                DisposeDropTargetObject();
                return CreateDropTargetInfo(e);
            }
            return dropTargetInfoCore.DragOver(e);
        }
        private ShellDragDropEffects CreateDropTargetInfo(ShellDragEventArgs e)
        {
            // Returns None for no target, or for a target that is one of the dragged items or the
            // folder holding one, such as a file dropped on its own parent folder. No wrapper is
            // stored, so the next event checks again.
            if (e.TargetInfo.ShellObject is null
                || IsDropTargetInDrag(e.TargetInfo.ShellObject, e.DataObject))
            {
                return ShellDragDropEffects.None;
            }
            // Only native wrappers can back a DropTargetInfo. Other shell objects refuse the drop.
            if (!(e.TargetInfo.ShellObject is WindowsNativeObjectWrapper))
            {
                return ShellDragDropEffects.None;
            }
            dropTargetInfoCore = new DropTargetInfo((WindowsNativeObjectWrapper)e.TargetInfo.ShellObject);
            return dropTargetInfoCore.DragEnter(e);
        }
        private bool IsDropTargetInDrag(ShellItem target, IDataObject dataObject)
        {
            var result = false;
            var shellItemArray = NativeMethods.Shell.GetShellItemArrayFromDataObject(dataObject);
            // A data object with no shell item array counts as not conflicting.
            if (shellItemArray is null)
            {
                return result;
            }
            shellItemArray.GetCount(out uint count);
            for (uint i = 0; i < count; i++)
            {
                // Items that fail to load or have no parent are skipped, and the loop goes on to
                // the next one.
                if (shellItemArray.GetItemAt(i, out IShellItem dragItem) == 0)
                {
                    if (dragItem.GetParent(out IShellItem dragItemParent) == 0)
                    {
                        var targetPidl = NativeItemAndShellObjectHelper.GetPidlWrapper(target);
                        if (IsShellItemPidlEquals(dragItem, targetPidl)
                            || IsShellItemPidlEquals(dragItemParent, targetPidl))
                        {
                            result = true;
                        }
                        // Each COM object is released before the next iteration. The loop stops at
                        // the first match.
                        dragItemParent.ReleaseComObject();
                    }
                    dragItem.ReleaseComObject();
                }
                if (result)
                {
                    break;
                }
            }
            shellItemArray.ReleaseComObject();
            return result;
        }
        /// <summary>
        /// Converts the item to an ID list and compares it with ILIsEqual. The finally blocks free
        /// the temporary list and release the IUnknown even if the comparison throws.
        /// </summary>
        private static bool IsShellItemPidlEquals(IShellItem item, IntPtr pidl)
        {
            var unknown = item.GetIUnknownForObject();
            try
            {
                NativeMethods.Shell.SHGetIDListFromObject(unknown, out IntPtr dataPidl);
                try
                {
                    return NativeMethods.Shell.ILIsEqual(pidl, dataPidl);
                }
                finally
                {
                    NativeMethods.CoTaskMemFree(dataPidl);
                }
            }
            finally
            {
                MarshalHelper.Release(unknown);
            }
        }
        #endregion

        #region IDragDropManagerService
        public ShellDragDropEffects DragEnter(ShellDragEventArgs e)
        {
            var point = e.TargetInfo.Point;
            var effect = UpdateDropTargetInfo(e);
            // With no presenter provider, the helper gets a zero window handle.
            var hwnd = e.TargetInfo.WindowPresenterProvider == null ? IntPtr.Zero : e.TargetInfo.WindowPresenterProvider.GetOwnerHwnd(false);
            if (DragDropHelper.GetObj<IDropTargetHelper>(out var helper))
            {
                // The helper gets the same effect that is returned, so its drag image matches the
                // result.
                helper.DragEnter(hwnd, e.DataObject, ref point, (uint)effect);
            }
            return effect;
        }
        public void DragLeave()
        {
            if (DragDropHelper.GetObj<IDropTargetHelper>(out var helper))
            {
                helper.DragLeave();
            }
            // The helper is notified before the wrapper is disposed.
            DisposeDropTargetObject();
        }
        public ShellDragDropEffects DragOver(ShellDragEventArgs e)
        {
            var point = e.TargetInfo.Point;
            var effect = UpdateDropTargetInfo(e);
            if (DragDropHelper.GetObj<IDropTargetHelper>(out var helper))
            {
                helper.DragOver(ref point, (uint)effect);
            }
            return effect;
        }
        public ShellDragDropEffects DragDrop(ShellDragEventArgs e, Func<string, string, bool>? showDragDropConfirmationDialog = null)
        {
            var point = e.TargetInfo.Point;
            // If the user declines the confirmation, no effect is passed on to the helper.
            var effect = ShellDragDropEffects.None;
            if (showDragDropConfirmationDialog != null)
            {
                var items = DragDropHelper.GetDataObjectItemsDisplayText(e.DataObject);
                // For example, one item named a.txt gives "a.txt", three items give "items", and
                // none gives an empty string.
                var show = items.Count == 0 ? string.Empty : items.Count > 1 ? "items" : items[0];
                // Relies on a wrapper created by a preceding DragEnter or DragOver.
                var dropIn = dropTargetInfoCore!.ShellObject.Name;
                if (showDragDropConfirmationDialog(show, dropIn))
                {
                    effect = dropTargetInfoCore!.DragDrop(e);
                }
            }
            else
            {
                effect = dropTargetInfoCore!.DragDrop(e);
            }
            if (DragDropHelper.GetObj<IDropTargetHelper>(out var helper))
            {
                helper.Drop(e.DataObject, ref point, (uint)effect);
            }
            // The wrapper is disposed after every drop, accepted or declined, so the next drag
            // starts fresh.
            DisposeDropTargetObject();
            return effect;
        }
        public void DoDragDrop(ShellDragDropEffects effects, IWindowPresenterProvider windowProviderService, POINT startLocation, ShellItem[] dragItems, Func<IDataObject, IDataObject> converter)
        {
            var dataObject = BeginDragDrop(dragItems);
            if (dataObject is null)
            {
                return;
            }
            var convertedDataObject = converter(dataObject);
            // A null result from the converter ends the call without starting a drag.
            if (convertedDataObject is null)
            {
                return;
            }
            // SHDoDragDrop runs its own modal loop and returns only when the drag ends, so
            // EndDragDrop runs after completion.
            NativeMethods.SHDoDragDrop(windowProviderService.GetOwnerHwnd(false), convertedDataObject, null, (int)effects);
            EndDragDrop();
            return;
        }
        #endregion

        #region IDisposable
        private bool disposedValue;
        public void Dispose()
        {
            if (disposedValue)
            {
                return;
            }
            // Releases one DragDropHelper reference. The flag keeps repeated Dispose calls from
            // releasing it more than once.
            DragDropHelper.RemoveRef();
            disposedValue = true;
        }
        #endregion

        #region 方法
        private void DisposeDropTargetObject()
        {
            // Gives the wrapper DragLeave before Dispose. The field is cleared afterwards so later
            // events create a new wrapper.
            dropTargetInfoCore.DoWith(x =>
            {
                x.DragLeave();
                x.Dispose();
            });
            ClearDropTargetObject();
        }
        private void ClearDropTargetObject()
        {
            dropTargetInfoCore = null;
        }
        private IDataObject? BeginDragDrop(ShellItem[] items)
        {
            // All or nothing: a null or empty array, or any item that is not a native wrapper,
            // stops the drag.
            if (items == null || items.Length == 0 || !items.All(x => x is WindowsNativeObjectWrapper))
            {
                return null;
            }
            // Drops the reference to any drop target without calling DragLeave or Dispose on it.
            ClearDropTargetObject();
            dragDropSourceDataObject = NativeMethods.Shell.GetDataObjectFromItems(items.Cast<WindowsNativeObjectWrapper>().ToArray());
            return dragDropSourceDataObject;
        }
        private void EndDragDrop()
        {
            if (dragDropSourceDataObject != null)
            {
                dragDropSourceDataObject = null;
            }
        }
        #endregion
    }
}
