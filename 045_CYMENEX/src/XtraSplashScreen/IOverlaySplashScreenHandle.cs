/*
 * Handle to a shown overlay that can queue focus and close-up actions, close the overlay and be
 * disposed.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    public interface IOverlaySplashScreenHandle : IDisposable
    {
        void QueueCloseUpAction(Action closeUpAction);

        bool QueueFocus(IntPtr controlHandle);
        bool QueueFocus(Control control);

        void Close();
    }

}
