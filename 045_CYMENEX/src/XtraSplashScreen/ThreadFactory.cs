/*
 * Starts the given delegate on a named background STA thread. Background status keeps the thread
 * from holding the process open, and the single-threaded apartment is what Windows Forms UI on
 * that thread requires.
 */
using System.Threading;

namespace CYMENEX.XtraSplashScreen
{
    internal static class ThreadFactory
    {
        public static void StartBackgroundThread(ThreadStart action)
        {
            var thread = new Thread(action)
            {
                IsBackground = true,
                Name = "Overlay UI thread (Background)"
            };
            // The apartment state must be set before Start, because it cannot be changed once the
            // thread is running.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
