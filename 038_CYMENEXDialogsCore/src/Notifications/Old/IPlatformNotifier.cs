/*
 * Native window handle with a settable message handler that returns IntPtr or null.
 */
using System;

namespace CYMENEX.Dialogs.Core.Notifications.Old
{
    internal interface IPlatformNotifier : IDisposable
    {
        IntPtr Handle { get; }

        Func<int, IntPtr, IntPtr, IntPtr, IntPtr?> WndProcHandler { get; set; }
    }
}
