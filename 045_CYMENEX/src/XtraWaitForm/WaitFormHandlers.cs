/*
 * Three strategies, each built around a WaitForm, control how the wait form's window is stacked
 * against its parent, and each Run returns at once in design mode. The first makes the form
 * topmost once. The default one re-stacks the form above its parent when it loses activation and
 * on a 200 ms timer, posting at most one pending request to the parent's thread. The classic one
 * turns topmost on or off as the application gains or loses activation, and otherwise places the
 * form relative to a visible window overlapping it.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraWaitForm {
    class WaitFormAboveAllShowModeSupportStrategy : WaitFormShowModeSupportStrategyBase {
        public WaitFormAboveAllShowModeSupportStrategy(WaitForm form) : base(form) { }
        public override void Run() {
            if(DesignMode)
                return;
            Utils.DoSetTopMost(Form, true);
        }
    }
    class WaitFormDefaultShowModeSupportStrategy : WaitFormShowModeSupportStrategyBase {
        const int SWP_NOSIZE = 0x0001;
        const int SWP_NOMOVE = 0x0002;
        const int SWP_NOACTIVATE = 0x0010;
        const int SWP_NOOWNERZORDER = 0x0200;
        protected System.Windows.Forms.Timer Timer { get; private set; }
        /// <summary>
        /// setZOrderQueued is 1 while a SetZOrder call is posted and not yet finished.
        /// shouldUpdateZOrder is 0 after a tick that found no active form.
        /// </summary>
        int setZOrderQueued = 0, shouldUpdateZOrder = 1;
        public WaitFormDefaultShowModeSupportStrategy(WaitForm form) : base(form) {
            Form.Deactivate += OnDeactivate;
        }
        public override void Run() {
            if(DesignMode)
                return;
            // Without a parent handle there is nothing to stack against, so no timer is created
            // and no ticks follow.
            if(!IsParentReady || Form.Properties.ParentHandle == IntPtr.Zero)
                return;
            Timer = CreateParentWatchTimer();
            Timer.Start();
        }
        void OnDeactivate(object sender, EventArgs e) {
            if(!IsParentReady || ParentHandle == IntPtr.Zero)
                return;
            QueueSetZOrder(ParentForm);
        }
        protected virtual System.Windows.Forms.Timer CreateParentWatchTimer() {
            var timer = new System.Windows.Forms.Timer() { Interval = 200 };
            timer.Tick += OnParentWatchTimerTick;
            return timer;
        }
        protected virtual void OnParentWatchTimerTick(object sender, EventArgs e) {
            if(!IsParentReady || Timer == null)
                return;
            // When no form of this application is active, stacking is skipped and the flag is
            // cleared, so the next tick that finds an active form activates the wait form before
            // re-stacking.
            if(System.Windows.Forms.Form.ActiveForm == null) {
                shouldUpdateZOrder = 0;
                return;
            }
            if(shouldUpdateZOrder == 0)
                Form.Activate();
            shouldUpdateZOrder = 1;
            if(shouldUpdateZOrder != 0)
                QueueSetZOrder(ParentForm);
        }
        void QueueSetZOrder(Form parentForm) {
            if(parentForm == null || Form == null)
                return;
            if(parentForm.IsHandleCreated)
                if(Interlocked.CompareExchange(ref setZOrderQueued, 1, 0) == 0)
                    parentForm.BeginInvoke(new Action<IntPtr, IntPtr>(SetZOrder), ParentHandle, Form.Handle);
        }
        void SetZOrder(IntPtr bottom, IntPtr top) {
            SetZOrderCore(bottom, top);
            var fs = Form?.FormShadow;
            if(fs != null)
                try {
                    fs.UpdateZOrder(bottom);
                }
                catch { }
            setZOrderQueued = 0;
        }
        static void SetZOrderCore(IntPtr bottom, IntPtr top) {
            Utils.SetZOrder(bottom, top, CalculateFlags(bottom));
        }
        static int CalculateFlags(IntPtr hwnd) {
            // Size, position and activation stay unchanged and only the order moves: flags are
            // 0x0013, or 0x0213 when the window has a hidden owned form.
            int flags = SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE;
            if(Utils.HasHiddenOwnedForm(hwnd))
                flags |= SWP_NOOWNERZORDER;
            return flags;
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                // Timer is set to null so a tick already queued returns at the Timer == null
                // check.
                if(Form != null) Form.Deactivate -= OnDeactivate;
                if(Timer != null) {
                    Timer.Dispose();
                    Timer = null;
                }
            }
            base.Dispose(disposing);
        }
    }
    class WaitFormAboveAllClassicShowModeSupportStrategy : WaitFormShowModeSupportStrategyBase {
        /// <summary>
        /// Topmost is wanted only while a form of this application is active, so the wait form
        /// leaves topmost once another application is activated.
        /// </summary>
        bool IsTopMostNeeded { get { return System.Windows.Forms.Form.ActiveForm != null; }  }
        public WaitFormAboveAllClassicShowModeSupportStrategy(WaitForm form)
            : base(form) {
        }
        public override void Run() {
            if(DesignMode || !IsParentReady)
                return;
            SubscribeEvents();
            EnsureFormZOrder();
        }
        void EnsureFormZOrder() {
            if(IsTopMostNeeded || !IsParentReady)
                return;
            var form = GetOverlappedForm();
            if(form != IntPtr.Zero)
                Utils.SetZOrder(Form.Handle, form);
            else
                CheckZOrder();
        }
        void OnFormStateChanged(object sender, EventArgs e) {
            if(!IsParentReady)
                return;
            // The delegate re-tests IsParentReady, so the work is skipped if the parent stopped
            // being ready before the delegate ran.
            Utils.SafeInvoke(Form, () => {
                if(!IsParentReady)
                    return;
                Utils.DoSetTopMost(Form, IsTopMostNeeded);
                if(!IsTopMostNeeded)
                    CheckZOrder();
            });
        }
        void CheckZOrder() {
            var form = GetOverlappedForm();
            if(form != IntPtr.Zero) {
                // The parent is placed first and the wait form second, both relative to the same
                // overlapping window.
                Utils.SetZOrder(ParentHandle, form);
                Utils.SetZOrder(Form.Handle, form);
            }
        }
        IntPtr GetOverlappedForm() {
            // A candidate must be visible, a regular window, not the wait form itself, and overlap
            // the wait form's bounds; Rectangle.Intersect gives Rectangle.Empty when there is no
            // overlap.
            return Utils.GetOverlappedWindow(ParentHandle, x => x != Form.Handle && NativeMethods.IsWindowVisible(x) && Utils.IsRegularWindow(x) && System.Drawing.Rectangle.Intersect(Utils.GetWindowRect(x), Form.Bounds) != Rectangle.Empty);
        }
        protected void SubscribeEvents() {
            Form.Activated += OnFormStateChanged;
            Form.Deactivate += OnFormStateChanged;
            // The parent's events are hooked too, so activating either window triggers a recheck.
            var form = ParentForm;
            if(form != null) {
                form.Activated += OnFormStateChanged;
                form.Deactivate += OnFormStateChanged;
            }
        }
        protected void UnsubscribeEvents() {
            // The guard lets Dispose run without error after Form is gone.
            if(Form == null) return;
            Form.Activated -= OnFormStateChanged;
            Form.Deactivate -= OnFormStateChanged;
            var form = ParentForm;
            if(form != null) {
                form.Activated -= OnFormStateChanged;
                form.Deactivate -= OnFormStateChanged;
            }
        }
        protected override void Dispose(bool disposing) {
            if(disposing)
                UnsubscribeEvents();
            base.Dispose(disposing);
        }
    }
}
