/*
 * Keeps one shell drag-drop helper COM object, owned by the thread that first asks for it, and
 * reads the display text of shell items in a data object. GetObj creates the helper lazily and
 * claims it by atomically swapping the owner thread id from zero. Only the owning thread gets the
 * helper back, cast to the requested interface. RemoveRef releases it on that thread and clears
 * the owner id so a later call can create a new one.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Security.Permissions;
using System.Threading;

using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Helpers;

using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers
{
    #region DragDropHelper

    static class DragDropHelper
    {
        private static DragDropHelperInternal dragDropHelper;
        private static int threadId;

        public static void RemoveRef()
        {
            // Atomically clears the owner id only when the calling thread owns the helper; calls
            // from other threads change nothing.
            if (Interlocked.CompareExchange(
                    ref DragDropHelper.threadId, 0,
                Thread.CurrentThread.ManagedThreadId) == Thread.CurrentThread.ManagedThreadId)
            {
                // Same Thread
                MarshalHelper.ReleaseComObject(dragDropHelper);
                dragDropHelper = null;
            }
        }

        private static void InitializeDragDropHelper()
        {
            // Zero means no owner, and the atomic swap lets just one thread create the helper even
            // if several call at once.
            if (Interlocked.CompareExchange(ref threadId,
                Thread.CurrentThread.ManagedThreadId, 0) == 0)
            {
                dragDropHelper = new DragDropHelperInternal();
                ((IDragSourceHelper2)(object)dragDropHelper).SetFlags(1u);
            }
        }

        public static bool GetObj<TType>(out TType value) where TType : class
        {
            value = null;

            if (threadId == 0)
                InitializeDragDropHelper();

            // Other threads get null and false, as does a helper that does not implement TType.
            if (threadId == Thread.CurrentThread.ManagedThreadId)
                value = (object)dragDropHelper as TType;

            return value != null;
        }

        public static IList<string> GetDataObjectItemsDisplayText(IDataObject dataObject)
        {
            List<string> result = new List<string>();
            // A null data object, or one yielding no shell item array, gives an empty list.
            if (dataObject != null)
            {
                IShellItemArray shellItemArray = NativeMethods.Shell.GetShellItemArrayFromDataObject(dataObject);
                if (shellItemArray != null)
                {
                    uint count;
                    shellItemArray.GetCount(out count);
                    for (uint i = 0; i < count; i++)
                    {
                        IShellItem shellItem;
                        // Items whose lookup returns a nonzero result are skipped, so the list can
                        // be shorter than count.
                        if (shellItemArray.GetItemAt(i, out shellItem) == 0)
                        {
                            result.Add(shellItem.GetDisplayText());
                            MarshalHelper.ReleaseComObject(shellItem);
                        }
                    }

                    MarshalHelper.ReleaseComObject(shellItemArray);
                }
            }
            return result;
        }

    }
    #endregion
}
