/*
 * Wraps the Windows Forms per-thread context object, which it reaches by reflection through the
 * non-public nested type "ThreadContext" on Application. The ThreadContext getter fetches the
 * current thread's context lazily on first access. Dispose then invokes that object's non-public
 * Dispose(bool), at most once per instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Reflection;

namespace CYMENEX.XtraSplashScreen {
    internal sealed class InnerThreadContext : IDisposable
    {
        private bool isDisposing;

        private object threadContext;
        /// <summary>
        /// Static cache shared by all instances, so the nested type is looked up only once per
        /// process.
        /// </summary>
        private static Type ThreadContextType;

        public void Dispose()
        {
            // The guard makes repeated Dispose calls harmless; only the first reaches the wrapped
            // context.
            if (!isDisposing)
            {
                isDisposing = true;

                if (threadContext != null)
                    InvokeDispose(threadContext, false);
            }

            GC.SuppressFinalize(this);
        }

        public object ThreadContext
        {
            get
            {
                if (threadContext == null)
                    threadContext = LoadThreadContext();
                return threadContext;
            }
        }

        private static object LoadThreadContext()
        {
            ThreadContextType = ThreadContextType ?? typeof(Application).GetNestedType("ThreadContext", BindingFlags.NonPublic);
            return ThreadContextType.GetMethod("FromCurrent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private static void InvokeDispose(object context, bool postQuit)
        {
            // Only an instance Dispose overload taking a single bool matches; if none exists,
            // nothing is invoked.
            var method = context.GetType().GetMethod("Dispose", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null);

            if (method != null)
                method.Invoke(context, new object[] { postQuit });
        }
    }
}
