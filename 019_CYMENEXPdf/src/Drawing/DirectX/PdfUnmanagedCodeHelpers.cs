/*
 * Pins an object, passes its address to the action, and frees the pin in finally even if the
 * action throws; the pointer is valid only inside the action.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Pdf.Drawing.DirectX;

public static class PdfUnmanagedCodeHelpers
{

    [SecuritySafeCritical]
    public static void DoActionWithPinnedObject(object o, Action<IntPtr> pinnedObjectPointerAction)
    {
        var handle = GCHandle.Alloc(o, GCHandleType.Pinned);
        try
        {
            pinnedObjectPointerAction(handle.AddrOfPinnedObject());
        }
        finally
        {
            handle.Free();
        }
    }
}
