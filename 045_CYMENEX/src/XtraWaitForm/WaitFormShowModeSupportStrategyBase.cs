/*
 * Chooses and supports a strategy for keeping a wait form on top of other windows, with subclasses
 * doing the actual work in Run. Create first adjusts the form's ShowOnTopMode and then maps the
 * result to one of three concrete strategies. The base class holds the form reference until
 * Dispose clears it, and exposes the parent form and handle through Form.Properties. The nested
 * Utils class wraps Win32 calls for z-order, window rectangles and TopMost state, and walks
 * sibling windows relative to a handle.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraWaitForm {
    public abstract class WaitFormShowModeSupportStrategyBase : IDisposable {
        public abstract void Run();

        protected WaitFormShowModeSupportStrategyBase(WaitForm form) {
            this.Form = form;
        }

        ~WaitFormShowModeSupportStrategyBase() {
            Dispose(false);
        }

        /// <summary>
        /// Default and AboveParent both give the default strategy. Any mode not matched gives null,
        /// so callers must handle a null result.
        /// </summary>
        public static WaitFormShowModeSupportStrategyBase Create(WaitForm form) {
            var mode = CoerceShowFormOnTopMode(form);
            if(IsDefaultMode(mode))
                return new WaitFormDefaultShowModeSupportStrategy(form);
            if(mode == ShowFormOnTopMode.AboveAll)
                return new WaitFormAboveAllShowModeSupportStrategy(form);
            if(mode == ShowFormOnTopMode.ObsoleteAboveParent)
                return new WaitFormAboveAllClassicShowModeSupportStrategy(form);
            return null;
        }

        static ShowFormOnTopMode CoerceShowFormOnTopMode(WaitForm form) {
            var mode = form.ShowOnTopMode;
            var parentForm = form.Properties.ParentForm;
            // Only the Default mode is changed: an MDI container parent with Default becomes
            // ObsoleteAboveParent and so gets the classic above-all strategy. A mode that was set
            // explicitly is kept as it is.
            if(parentForm != null && parentForm.IsMdiContainer && form.ShowOnTopMode == ShowFormOnTopMode.Default)
                mode = ShowFormOnTopMode.ObsoleteAboveParent;
            return mode;
        }

        static bool IsDefaultMode(ShowFormOnTopMode mode) {
            return mode == ShowFormOnTopMode.Default || mode == ShowFormOnTopMode.AboveParent;
        }

        protected WaitForm Form { get; private set; }
        protected Form ParentForm { get { return Form.Properties.ParentForm; } }
        /// <summary>
        /// Returns false when the form has no site, instead of dereferencing a null Site.
        /// </summary>
        protected bool DesignMode { get { return Form.Site == null ? false : Form.Site.DesignMode; } }
        protected bool IsParentReady {
            get {
                // Form is null after Dispose, so this check keeps a disposed strategy from
                // throwing here.
                if(Form == null)
                    return false;
                var formIncludingOwner = Form.Properties.ParentForm;
                return formIncludingOwner != null && formIncludingOwner.IsHandleCreated;
            }
        }
        protected IntPtr ParentHandle { get { return Form.Properties.ParentHandle; } }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose and the finalizer both call this, so an override must not touch managed objects
        /// when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            Form = null;
        }

        protected static class Utils {
            /// <summary>
            /// Called off the UI thread, this queues the action with BeginInvoke and returns before
            /// it runs. On the owning thread the action runs at once.
            /// </summary>
            internal static void SafeInvoke(Control control, Action action) {
                if(control.InvokeRequired) {
                    control.BeginInvoke(action);
                    return;
                }
                action();
            }
            internal static void SetZOrder(IntPtr hWnd, IntPtr hWndInsertAfter) {
                NativeMethods.SetWindowPos(hWnd, hWndInsertAfter, 0, 0, 0, 0, 19);
            }
            internal static void SetZOrder(IntPtr hWnd, IntPtr hWndInsertAfter, int flags) {
                NativeMethods.SetWindowPos(hWnd, hWndInsertAfter, 0, 0, 0, 0, flags);
            }
            internal static bool HasHiddenOwnedForm(IntPtr handle) {
                var handleForm = Control.FromHandle(handle) as Form;
                return handleForm != null && HasHiddenOwnedForm(handleForm);
            }
            internal static bool HasHiddenOwnedForm(Form form) {
                var forms = form.OwnedForms;
                var result = false;
                try {
                    // An owned form counts as hidden when it is visible but its Opacity is within
                    // 0.0001 of zero. Any exception from the check is swallowed, and the method
                    // returns false.
                    result = Array.Exists(forms, x => x.Visible && AreEqual(x.Opacity, 0));
                }
                catch { }
                return result;
            }
            static bool AreEqual(double x, double y) {
                return Math.Abs(x - y) <= 0.0001;
            }
            internal static Rectangle GetWindowRect(IntPtr hwnd) {
                var result = new NativeMethods.RECT();
                NativeMethods.GetWindowRect(hwnd, ref result);
                return result.ToRectangle();
            }
            internal static void DoSetTopMost(Form form, bool value) {
                // Assigns only when the value differs, which avoids setting TopMost again when it
                // is already correct.
                if(form != null && form.TopMost != value)
                    form.TopMost = value;
            }
            internal static bool IsRegularWindow(IntPtr handle) {
                return (NativeMethods.GetWindowLong(handle, -16) & 0x400000L) != 0;
            }
            [SecuritySafeCritical]
            internal static IntPtr GetOverlappedWindow(IntPtr handle, Func<IntPtr, bool> searchCondition) {
                // Returns zero at once when no window is in the foreground.
                if(NativeMethods.GetForegroundWindow() == IntPtr.Zero)
                    return IntPtr.Zero;
                var hWnd = NativeMethods.GetWindow(handle, 3);
                // Each step moves from the current window with the same GetWindow relation. The
                // search stops with zero if the walk comes back to the starting handle or runs out
                // of windows.
                while(hWnd != IntPtr.Zero) {
                    if(handle == hWnd)
                        return IntPtr.Zero;
                    if(searchCondition(hWnd))
                        return hWnd;
                    hWnd = NativeMethods.GetWindow(hWnd, 3);
                }
                return IntPtr.Zero;
            }
        }
    }
}
