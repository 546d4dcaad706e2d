/*
 * Gives the owner window handle, or the real one when asked, and that window's notifier.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    public interface IWindowPresenterProvider
    {
        IntPtr GetOwnerHwnd(bool realOwnerHandle = false);

        IWindowNotifier GetWindowNotifier();
    }
}
