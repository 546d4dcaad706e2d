/*
 * Holds the cancellation flag and the captured synchronization context that the overlay window and
 * its controller share. Capture stores the context of the calling thread, and Release posts a
 * close-up action back to that context.
 */
using System;
using System.ComponentModel;
using System.Threading;
using CYMENEX.Utils;

namespace CYMENEX.XtraSplashScreen {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DefaultOverlayExecutionContext : IOverlayWindowExecutionContext {
        bool isCancellationRequested;
        SynchronizationContext context;

        public DefaultOverlayExecutionContext() {
            isCancellationRequested = false;
        }
        protected internal bool IsCancellationRequested { get { return isCancellationRequested;  } set { isCancellationRequested = value; } }
        protected internal SynchronizationContext Capture() {
            return context = Data.Helpers.SyncHelper.TryCaptureSynchronizationContext();
        }
        /// <summary>
        /// With no captured context the action is dropped rather than run inline; the field is
        /// cleared either way, so a second Release posts nothing.
        /// </summary>
        protected internal void Release(Action closeUpAction) {
            if ( context != null) {
                context.Post(_ => {
                    closeUpAction();
                }, null);
            }
            context = null;
        }
        bool IOverlayWindowExecutionContext.IsCancellationRequested {
            get {
                return isCancellationRequested;
            }
        }
    }
}
