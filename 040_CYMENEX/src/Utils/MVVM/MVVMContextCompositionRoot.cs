/*
 * Exposes process-wide static events that fire when an MVVMContext creates or releases a view
 * model. Subscribers attach through the static event accessors, which store them in one shared
 * handler list per event. The internal Raise methods notify these static subscribers first and
 * then the per-context handler passed in.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.MVVM {
    public static class MVVMContextCompositionRoot {
        [Description("")]
        [DXCategory("Events")]
        public static event ViewModelCreateEventHandler ViewModelCreate {
            add { ViewModelCreateWeakEventHandler.AddHandler(value); }
            remove { ViewModelCreateWeakEventHandler.RemoveHandler(value); }
        }

        [Description("")]
        [DXCategory("Events")]
        public static event ViewModelReleaseEventHandler ViewModelRelease {
            add { ViewModelReleaseWeakEventHandler.AddHandler(value); }
            remove { ViewModelReleaseWeakEventHandler.RemoveHandler(value); }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static void RaiseViewModelCreate(MVVMContext context, ViewModelCreateEventHandler handler, ViewModelCreateEventArgs args) {
            // Static subscribers run before the per-context handler; a null handler skips only the
            // second call.
            ViewModelCreateWeakEventHandler.RaiseEvent(context, args);
            if(handler != null)
                handler(context, args);
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static void RaiseViewModelRelease(MVVMContext context, ViewModelReleaseEventHandler handler, ViewModelReleaseEventArgs args) {
            // Same order as for creation: static subscribers first, then the per-context handler
            // if it is not null.
            ViewModelReleaseWeakEventHandler.RaiseEvent(context, args);
            if(handler != null)
                handler(context, args);
        }

        sealed class ViewModelCreateWeakEventHandler : WeakEventHandler<ViewModelCreateEventArgs, ViewModelCreateEventHandler> {
            ViewModelCreateWeakEventHandler() { }

            /// <summary>
            /// This single instance holds every static subscription to the create event; the
            /// private constructor keeps it the only one.
            /// </summary>
            static readonly ViewModelCreateWeakEventHandler Instance = new ViewModelCreateWeakEventHandler();
            internal static void AddHandler(ViewModelCreateEventHandler value) {
                // Purge is called on each subscription before the new handler is added; removing
                // and raising do not call it.
                Instance.Purge();
                Instance.Add(value);
            }
            internal static void RemoveHandler(ViewModelCreateEventHandler value) { Instance.Remove(value); }

            internal static void RaiseEvent(MVVMContext context, ViewModelCreateEventArgs args) { Instance.Raise(context, args); }
        }
        sealed class ViewModelReleaseWeakEventHandler : WeakEventHandler<ViewModelReleaseEventArgs, ViewModelReleaseEventHandler> {
            ViewModelReleaseWeakEventHandler() { }

            static readonly ViewModelReleaseWeakEventHandler Instance = new ViewModelReleaseWeakEventHandler();
            internal static void AddHandler(ViewModelReleaseEventHandler value) {
                // As with the create event, Purge runs on each add, before the handler is stored.
                Instance.Purge();
                Instance.Add(value);
            }
            internal static void RemoveHandler(ViewModelReleaseEventHandler value) { Instance.Remove(value); }

            internal static void RaiseEvent(MVVMContext context, ViewModelReleaseEventArgs args) { Instance.Raise(context, args); }
        }
    }
}
