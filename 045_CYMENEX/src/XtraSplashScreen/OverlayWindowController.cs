/*
 * Shows a layered overlay window over an owner control and keeps its bounds, clip region and
 * visibility in step with that control. Show creates and initializes the window, and, unless
 * DisableInput is false, moves keyboard focus into a hidden 1x1 form. It then subscribes to owner
 * size, location and visibility events and to layered-window notifications, and starts a
 * background thread that waits any startup delay and runs the window. Close sets the shared
 * cancellation flag and closes the window. On every path out of DoShow, events are unsubscribed,
 * focus is restored, and the queued close-up action plus disposal of the focus form are posted to
 * the captured UI context.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraSplashScreen.Native.OverlayForm;

namespace CYMENEX.XtraSplashScreen {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class OverlayWindowController : IObserver<ILayeredWindowNotification> {
        readonly IOverlayWindowOwner owner;
        readonly Form ownerFrm;
        readonly Form mdiParent;
        readonly Control ownerControl;
        OverlayLayeredWindow overlayWindow;
        IDisposable notificationsObserver;
        readonly DefaultOverlayExecutionContext executionContext;
        Action closeUpAction;
        IntPtr hWndSavedFocus;
        FakeFocusContainer focusContainer;

        /// <summary>
        /// ownerFrm is the top-level form of owner.Owner and is null when that control is null; the
        /// subscribe and unsubscribe methods then do nothing.
        /// </summary>
        public OverlayWindowController(IOverlayWindowOwner owner) {
            Guard.ArgumentNotNull(owner, "owner");
            this.owner = owner;
            this.ownerControl = owner.Owner;
            notificationsObserver = null;
            ownerFrm = GetOwnerForm(owner);
            mdiParent = this.ownerFrm.GetMdiParentOrNull();
            executionContext = new DefaultOverlayExecutionContext();
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                DisposeHelper.Dispose(ref notificationsObserver);
                DisposeHelper.Dispose(ref overlayWindow);
            }
        }
        /// <summary>
        /// The window must exist before CaptureFocus, which sets its ShowFocused. Events are
        /// subscribed before the thread starts, so owner moves during the startup delay are
        /// tracked.
        /// </summary>
        public void Show() {
            overlayWindow = CreateOverlayWindow();
            InitializeOverlayWindow(OverlayWindow);
            if(ShouldCaptureFocus()) 
                CaptureFocus();
            SubscribeOwnerEvents();
            ScheduleShow();
        }
        internal OverlayLayeredWindow OverlayWindow { get { return overlayWindow; } }
        protected DefaultOverlayExecutionContext ExecutionContext { get { return executionContext; } }
        public IOverlayWindowOwner Owner { get { return owner; } }

        /// <summary>
        /// Bounds located exactly at this point are treated as hidden by IsHiddenWindowBounds, just
        /// like empty bounds.
        /// </summary>
        static readonly Point HiddenWindowLocation = new Point(-32000, -32000);
        /// <summary>
        /// When true, an exception from showing the overlay is swallowed on the background thread
        /// instead of being rethrown there.
        /// </summary>
        public static bool SuppressOverlayFormException = true;

        /// <summary>
        /// The flag is set first so that a DoShow still in its startup delay takes the cancellation
        /// path and never shows the window. OverlayWindow is null until Show has run.
        /// </summary>
        public void Close(bool hideFirst = false) {
            ExecutionContext.IsCancellationRequested = true;
            OverlayWindow?.Close(hideFirst);

        }

        /// <summary>
        /// Runs _DoShow, and so the startup delay and OverlayWindow.Show, on a separate background
        /// thread, leaving the caller free.
        /// </summary>
        protected virtual void ScheduleShow() {
            ThreadFactory.StartBackgroundThread(new ThreadStart(this._DoShow));
        }

        /// <summary>
        /// Capture runs on the thread calling Show, so later posts go back to that thread's
        /// context. ShowFocused is true only when the owner form has a handle, contains focus, and
        /// the focused control was one SaveFocusedEditor accepted.
        /// </summary>
        protected virtual void CaptureFocus() {
            SynchronizationContext context = ExecutionContext.Capture();
            OverlayWindow.ShowFocused = this.ownerFrm != null && this.ownerFrm.IsHandleCreated && this.ownerFrm.ContainsFocus && SaveFocusedEditor(context);
        }

        /// <summary>
        /// Unset options count as true, so focus capture and bounds tracking are on unless
        /// explicitly switched off.
        /// </summary>
        bool ShouldCaptureFocus() { return Owner.Options.DisableInput ?? true; }
        bool ShouldTrackOwnerBounds() { return Owner.Options.TrackOwnerBounds ?? true; }

        protected virtual void DoThreadSleep(int timeout) {
            Thread.Sleep(timeout);
        }
        /// <summary>
        /// Leave sits in finally so it balances Enter even when DoShow throws.
        /// </summary>
        void _DoShow() {
            Data.Helpers.SyncHelper.ZombieContextsDetector.EnterRestrictedContext( () =>
                this.GetType().FullName
                );
            try
            {
                DoShow();
            }
            finally
            {
                Data.Helpers.SyncHelper.ZombieContextsDetector.LeaveRestrictedContext();
            }
        }
        /// <summary>
        /// A later call replaces an earlier action. The stored action runs once, through the
        /// captured context, after the overlay ends or is cancelled.
        /// </summary>
        internal protected void QueueCloseUpAction(Action closeUpAction) {
            this.closeUpAction = closeUpAction;
        }
        /// <summary>
        /// If cancellation arrived during the delay, cleanup runs without showing anything.
        /// Otherwise the window is shown and then disposed, and the finally block repeats the same
        /// cleanup whether Show succeeded, threw, or was suppressed.
        /// </summary>
        protected virtual void DoShow() {
            ApplyStartupDelayIfSpecified();
            if(ExecutionContext.IsCancellationRequested) {
                UnsubscribeOwnerEvents();
                if(ShouldCaptureFocus())
                    RestoreFocus();
                ExecutionContext.Release(GetReleaseAction(closeUpAction));
                closeUpAction = null;
                return;
            }
            try {
                OverlayWindow.Show();
                OverlayWindow.Dispose();
            }
            catch {
                // Returning from catch still runs the finally block below, so cleanup happens even
                // for a suppressed exception.
                if(SuppressOverlayFormException) return;
                throw;
            }
            finally {
                UnsubscribeOwnerEvents();
                if(ShouldCaptureFocus()) 
                    RestoreFocus();
                var closeUp = GetReleaseAction(closeUpAction);
                ExecutionContext.Release(closeUp);
                closeUpAction = null;
            }
        }
        /// <summary>
        /// The closure holds the action's value at call time, so clearing closeUpAction right after
        /// does not affect the posted call. Exceptions from disposing the focus form are swallowed;
        /// those from closeUp are not.
        /// </summary>
        private Action GetReleaseAction(Action closeUp) {
            return () => {
                if(closeUp != null)
                    closeUp();
                try {
                    DisposeHelper.Dispose(ref focusContainer);
                }
                catch {
                }
            };
        }

        /// <summary>
        /// Redirects the later focus restore to hWnd, but only while a focus container exists;
        /// otherwise the handle is ignored and false is returned.
        /// </summary>
        internal protected bool QueueFocus(IntPtr hWnd) {
            if(focusContainer != null)
                hWndSavedFocus = hWnd;
            return focusContainer != null;
        }

        internal protected bool CanQueueFocus() {
            return focusContainer != null;
        }

        /// <summary>
        /// Only text editors, button controls and editor containers are kept. For any other focused
        /// window the handle is reset to zero, no container is made, and false is returned. An
        /// existing container is reused.
        /// </summary>
        protected virtual bool SaveFocusedEditor(SynchronizationContext context) {
            this.hWndSavedFocus = NativeMethods.GetFocus();
            if(this.hWndSavedFocus != IntPtr.Zero) {
                if(SupportsRestoreFocus(Control.FromHandle(hWndSavedFocus))) {
                    if(focusContainer == null)
                        focusContainer = new FakeFocusContainer();
                    focusContainer.CatchUp(ownerFrm, context);
                }
                else
                    hWndSavedFocus = IntPtr.Zero;
            }
            return hWndSavedFocus != IntPtr.Zero;
        }

        static bool SupportsRestoreFocus(Control control) {
            return BaseEdit.IsTextEditor(control) || control is IButtonControl || control is EditorContainer;
        }

        /// <summary>
        /// A nonzero handle comes only from SaveFocusedEditor or QueueFocus, and both require
        /// focusContainer to exist. Zeroing the handle makes a second call a no-op.
        /// </summary>
        protected virtual void RestoreFocus() {
            if(hWndSavedFocus != IntPtr.Zero) {
                focusContainer.Restore(hWndSavedFocus);
                hWndSavedFocus = IntPtr.Zero;
            }
        }

        /// <summary>
        /// StartupDelay is passed to Thread.Sleep as milliseconds. Without a delay, Sleep(0) only
        /// yields the rest of the time slice.
        /// </summary>
        void ApplyStartupDelayIfSpecified() {
            if(Owner.Options.StartupDelay > 0)
                DoThreadSleep(Owner.Options.StartupDelay);
            else
                Thread.Sleep(0);
        }
        protected virtual OverlayLayeredWindow CreateOverlayWindow() {
            return new OverlayLayeredWindow(Owner.Options, ExecutionContext);
        }
        /// <summary>
        /// Alpha starts at 0 so the window begins fully transparent. Initialize is called last so
        /// that it sees every copied property. startupRegionRect is set only when the owner control
        /// already has a handle.
        /// </summary>
        protected virtual void InitializeOverlayWindow(OverlayLayeredWindow overlayWindow) {
            overlayWindow.Bounds = owner.Bounds;
            overlayWindow.Alpha = 0;
            overlayWindow.SkinName = owner.SkinName;
            overlayWindow.PaletteName = owner.PaletteName;
            overlayWindow.ControlHwnd = owner.ControlHwnd;
            overlayWindow.OwnerHwnd = owner.OwnerHwnd;
            overlayWindow.ControlHwndWindowCornerMode = GetControlHwndWindowCornerMode(overlayWindow.ControlHwnd);
            overlayWindow.Cursor = owner.Cursor;
            overlayWindow.TopWindowHwnd = owner.TopWindowHwnd;
            overlayWindow.DPI = owner.DPI;
            Control ownerControl = owner.Owner;
            if (ownerControl != null && ownerControl.IsHandleCreated) {
                Rectangle ownerBounds = DefaultOverlayWindowOwner.GetOverlayBounds(ownerControl);
                overlayWindow.startupRegionRect = CalculateStartUpClipRect(ownerBounds);
            }
            overlayWindow.Initialize();
        }

        /// <summary>
        /// Returns Default when the window is not a WinForms control or does not implement
        /// ISupportsRoundBorders.
        /// </summary>
        CYMENEX.XtraEditors.WindowCornerMode GetControlHwndWindowCornerMode(IntPtr controlHwnd) {
            if (Control.FromHandle(controlHwnd) is CYMENEX.Utils.FormShadow.ISupportsRoundBorders borders)
                return borders.GetWindowCornerMode();
            return CYMENEX.XtraEditors.WindowCornerMode.Default;
        }

        /// <summary>
        /// Covers the top-level form, the owner control, the owner's parent (visibility only), the
        /// MDI parent, and the notification source for ControlHwnd. When no source exists for that
        /// handle, no observer is kept.
        /// </summary>
        protected virtual void SubscribeOwnerEvents() {
            Form owner = this.ownerFrm;
            if(owner == null) return;
            SubscribeEventsCore(owner);
            SubscribeEventsCore(this.ownerControl);
            SubscribeOnVisibilityChangedOnly(this.ownerControl.Parent);
            if(this.mdiParent != null)
                SubscribeEventsCore(this.mdiParent);
            this.notificationsObserver = LayeredWindowNotificationSource.FromHandle(Owner.ControlHwnd)?.Subscribe(this);
        }

        /// <summary>
        /// Mirrors SubscribeOwnerEvents. Removing size and location handlers that were never added
        /// to the parent has no effect.
        /// </summary>
        protected virtual void UnsubscribeOwnerEvents() {
            Form owner = this.ownerFrm;
            if(owner == null) return;
            UnsubscribeEventsCore(owner);
            UnsubscribeEventsCore(this.ownerControl);
            UnsubscribeEventsCore(this.ownerControl.Parent);
            if(this.mdiParent != null)
                UnsubscribeEventsCore(this.mdiParent);
            DisposeHelper.Dispose(ref notificationsObserver);
        }

        /// <summary>
        /// Unsubscribe checks the same option, so TrackOwnerBounds must not change while
        /// subscribed, or bound handlers could be left attached.
        /// </summary>
        private void SubscribeEventsCore(Control control) {
            if(control == null) return;
            if(ShouldTrackOwnerBounds()) {
                control.SizeChanged += OwnerSizeChanged;
                control.LocationChanged += OwnerLocationChanged;
            }
            control.VisibleChanged += OwnerVisibleChanged;
        }

        private void UnsubscribeEventsCore(Control control) {
            if(control == null) return;
            if(ShouldTrackOwnerBounds()) {
                control.SizeChanged -= OwnerSizeChanged;
                control.LocationChanged -= OwnerLocationChanged;
            }
            control.VisibleChanged -= OwnerVisibleChanged;
        }

        private void SubscribeOnVisibilityChangedOnly(Control control) {
            if(control == null) return;
            control.VisibleChanged += OwnerVisibleChanged;
        }

        /// <summary>
        /// Ignores windows that are not controls, have no handle, or fail IsParentOf for the owner
        /// control. A Paint notification moves the overlay (when visible) and updates its
        /// visibility; any other type closes the overlay, hiding it first.
        /// </summary>
        void IObserver<ILayeredWindowNotification>.OnNext(ILayeredWindowNotification value) {
            Control control = Control.FromHandle(value.Handle);
            if(control == null || !control.IsHandleCreated || !control.IsParentOf(this.ownerControl, true)) return;
            bool visible = control.IsVisible();
            if(value.Type == LayeredWindowNotificationType.Paint) {
                if(visible)
                    UpdateOverlayBounds();
                UpdateOverlayVisibility(visible);
            }
            else
                Close(true);
        }
        /// <summary>
        /// An error from the notification source ends the overlay the same way a non-paint
        /// notification does.
        /// </summary>
        void IObserver<ILayeredWindowNotification>.OnError(Exception e) {
            Close(true);
        }
        void IObserver<ILayeredWindowNotification>.OnCompleted() {
            Close(true);
        }

        static Form GetOwnerForm(IOverlayWindowOwner owner) {
            Form result = null;
            if(owner.Owner != null) {
                result = owner.Owner.FindTopLevelForm();
            }
            return result;
        }

        /// <summary>
        /// While the owner form is minimized the clip region is left as is.
        /// </summary>
        static bool ShouldUpdateClipRegion(Form form) {
            if(form != null && form.IsHandleCreated && NativeMethods.IsIconic(form.Handle))
                return false;
            return true;
        }

        void OwnerSizeChanged(object sender, EventArgs e) {
            UpdateOverlayBoundsAndRegion();
        }

        void OwnerLocationChanged(object sender, EventArgs e) {
            UpdateOverlayBoundsAndRegion();
        }

        /// <summary>
        /// Uses the sender's own Visible. Hiding the form, the owner, its parent or the MDI parent
        /// hides the overlay, and showing any one of them shows it again, even if another is still
        /// hidden.
        /// </summary>
        void OwnerVisibleChanged(object sender, EventArgs e) {
            Control control = (Control)sender;
            UpdateOverlayVisibility(control.Visible);
        }

        void UpdateOverlayBoundsAndRegion() {
            UpdateOverlayBounds();
            if(ShouldUpdateClipRegion(ownerFrm))
                UpdateOverlayClipRegion();
        }

        protected virtual void UpdateOverlayVisibility(bool visible) {
            if(OverlayWindow != null)
                OverlayWindow.Visible = visible;
        }

        protected virtual void UpdateOverlayBounds() {
            UpdateOverlayWindowCore(UpdateOverlayBoundsCore);
        }

        protected virtual void UpdateOverlayClipRegion() {
            UpdateOverlayWindowCore(UpdateOverlayClipRegionCore);
        }

        /// <summary>
        /// Does nothing without an overlay window or while the owner control has no handle.
        /// </summary>
        void UpdateOverlayWindowCore(Action<Rectangle> updateAction) {
            Control ownerControl = owner.Owner;
            if(OverlayWindow != null && ownerControl.IsHandleCreated) {
                Rectangle ownerBounds = DefaultOverlayWindowOwner.GetOverlayBounds(ownerControl);
                updateAction(ownerBounds);
            }
        }

        /// <summary>
        /// Example: minimizing the owner form makes the bounds hidden, so the window is hidden and
        /// WasHiddenByIconic becomes true. After a restore, the next size or location event sets
        /// real bounds, and the flag makes EnsureVisible run and then resets it. LockZOrder is
        /// reset in finally, even if setting Bounds throws.
        /// </summary>
        void UpdateOverlayBoundsCore(Rectangle overlayOwnerBounds) {
            if(IsHiddenWindowBounds(overlayOwnerBounds)) {
                OverlayWindow.EnsureHidden();
                OverlayWindow.WasHiddenByIconic = IsOwnerFormIconic();
                return;
            }
            Rectangle oldBounds = OverlayWindow.Bounds;
            OverlayWindow.LockZOrder = true;
            try {
                OverlayWindow.Bounds = overlayOwnerBounds;
            }
            finally {
                OverlayWindow.LockZOrder = false;
            }
            if(IsHiddenWindowBounds(oldBounds) || OverlayWindow.WasHiddenByIconic) {
                OverlayWindow.EnsureVisible();
                OverlayWindow.WasHiddenByIconic = false;
            }
        }

        /// <summary>
        /// Hidden means an empty size, a minimized owner form, or a location equal to
        /// HiddenWindowLocation.
        /// </summary>
        bool IsHiddenWindowBounds(Rectangle bounds) {
            if(bounds.Size.IsEmpty) return true;
            if(IsOwnerFormIconic()) return true;
            return bounds.Location == HiddenWindowLocation;
        }
        bool IsOwnerFormIconic() {
            return ownerFrm != null && ownerFrm.IsHandleCreated && NativeMethods.IsIconic(ownerFrm.Handle);
        }
        /// <summary>
        /// Moves the clip rectangle from screen to overlay-local coordinates. For example, clip
        /// (110,220,50,40) with the overlay at (100,200) gives region (10,20,50,40).
        /// </summary>
        void UpdateOverlayClipRegionCore(Rectangle proposedRect) {
            Rectangle? clipRect = CalculateClipRect(proposedRect);
            if(clipRect.HasValue) {
                Rectangle? regionRect = new Rectangle(
                    clipRect.Value.X - OverlayWindow.Bounds.X,
                    clipRect.Value.Y - OverlayWindow.Bounds.Y,
                    clipRect.Value.Width,
                    clipRect.Value.Height
                    );
                if(regionRect.HasValue)
                    OverlayWindow.RegionRect = regionRect.Value;
            }
        }

        /// <summary>
        /// Clips to the client rectangle of OwnerHwnd in screen coordinates. Returns null when that
        /// rectangle cannot be obtained, and Rectangle.Empty when there is no overlap.
        /// </summary>
        Rectangle? CalculateClipRect(Rectangle proposedRect) {
            Rectangle? ownerClientBounds = OverlayHelper.ClientRectToScreen(owner.OwnerHwnd);
            if(!ownerClientBounds.HasValue)
                return null;
            return Rectangle.Intersect(proposedRect, ownerClientBounds.Value);
        }

        /// <summary>
        /// Returns null when the proposed rectangle lies fully inside the client area. Example:
        /// client (0,0,800,600) and proposed (700,500,200,200) has Right 900 &gt; 800, so the
        /// result is (700,500,100,100).
        /// </summary>
        Rectangle? CalculateStartUpClipRect(Rectangle proposedRect) {
            Rectangle? ownerClientBounds = OverlayHelper.ClientRectToScreen(owner.OwnerHwnd);
            if (!ownerClientBounds.HasValue)
                return null;
            Rectangle ownerBounds = ownerClientBounds.Value;
            if (proposedRect.X >= ownerBounds.X && proposedRect.Right <= ownerBounds.Right &&
                proposedRect.Y >= ownerBounds.Y && proposedRect.Bottom <= ownerBounds.Bottom)
                return null;
            return Rectangle.Intersect(proposedRect, ownerBounds);
        }

        /// <summary>
        /// A transparent, borderless 1x1 form owned by the owner form. It takes focus while the
        /// overlay is up, then on Restore detaches windows it owns, closes itself and refocuses the
        /// saved window.
        /// </summary>
        private sealed class FakeFocusContainer : Form {
            IntPtr ownHandle;
            IntPtr ownerFormHandle;
            SynchronizationContext context;

            internal FakeFocusContainer() {
                base.SuspendLayout();
                base.StartPosition = FormStartPosition.Manual;
                base.FormBorderStyle = FormBorderStyle.None;
                base.ShowIcon = base.ShowInTaskbar = false;
                base.ControlBox = base.MinimizeBox = base.MaximizeBox = false;
                base.Size = base.MaximumSize = base.MinimumSize = new Size(1, 1);
                base.ResumeLayout(true);
            }
            protected override void Dispose(bool disposing) {
                base.Dispose(disposing);
            }
            /// <summary>
            /// The handle is kept so the posted Restore callback can compare windows against it
            /// without touching Handle.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e) {
                base.OnHandleCreated(e);
                ownHandle = Handle;
            }
            /// <summary>
            /// The XtraForm deactivation flags are set only around Show and Focus and reset in
            /// finally, even if Show throws. ownerFormHandle is zero when the owner form has no
            /// handle yet.
            /// </summary>
            public void CatchUp(Form ownerForm, SynchronizationContext context) {
                try {
                    XtraForm.SuppressDeactivation = true;
                    XtraForm.DeactivatedForm = ownerForm;
                    this.context = context;
                    base.Opacity = 0d;
                    base.Bounds = new Rectangle(ownerForm.Location, base.Size);
                    this.ownerFormHandle = ownerForm.IsHandleCreated ? ownerForm.Handle : IntPtr.Zero;
                    base.Show(ownerForm);
                    base.Focus();
                }
                finally {
                    XtraForm.SuppressDeactivation = false;
                    XtraForm.DeactivatedForm = null;
                }
            }
            /// <summary>
            /// With a context, the work is posted there. Windows owned by this container (the
            /// active form and the active window) are re-owned to the owner form, the container's
            /// own owner is cleared, and it is hidden and closed with errors swallowed. Focus is
            /// then set. The context is cleared, so a second call only sets focus directly.
            /// </summary>
            public void Restore(IntPtr hWnd) {
                if(context != null) {
                    context.Post(_ => {
                        if(ownHandle != IntPtr.Zero) {
                            Form form = Form.ActiveForm;
                            if(form != null && form.IsHandleCreated) {
                                IntPtr handleSafe = GetHandleSafe(form);
                                ResetOwnership(handleSafe, ownHandle, ownerFormHandle);
                            }
                            IntPtr activeWnd = NativeMethods.GetActiveWindow();
                            if(activeWnd != ownHandle)
                                ResetOwnership(activeWnd, ownHandle, ownerFormHandle);
                            ResetOwner(ownHandle);
                            ownHandle = IntPtr.Zero;
                        }
                        try {
                            if(IsHandleCreated)
                                base.Hide();
                            base.Close();
                        }
                        catch {
                        }
                        SetFocusIfVisible(hWnd);
                    }, null);
                    context = null;
                }
                else
                    SetFocusIfVisible(hWnd);
            }

            /// <summary>
            /// Turns off the cross-thread check only while reading Handle, so a form from another
            /// thread does not throw, and restores the previous setting in finally.
            /// </summary>
            static IntPtr GetHandleSafe(Control control) {
                bool ccic = Control.CheckForIllegalCrossThreadCalls;
                try {
                    Control.CheckForIllegalCrossThreadCalls = false;
                    return control.Handle;
                }
                finally {
                    Control.CheckForIllegalCrossThreadCalls = ccic;
                }
            }

            /// <summary>
            /// Focus is set only on a visible window; a hidden one is left alone.
            /// </summary>
            static void SetFocusIfVisible(IntPtr hWnd) {
                if(NativeMethods.IsWindowVisible(hWnd))
                    NativeMethods.SetFocus(hWnd);
            }

            static IntPtr GetOwner(IntPtr hWnd) {
                return NativeMethods.GetWindow(hWnd, (uint)NativeMethods.GetWindow_Cmd.GW_OWNER);
            }
            /// <summary>
            /// Only a window whose current owner is the focus container is moved to
            /// ownerFormHandle; any other window is untouched.
            /// </summary>
            static void ResetOwnership(IntPtr hWnd, IntPtr hWndFocusContainer, IntPtr ownerFormHandle) {
                if(GetOwner(hWnd) == hWndFocusContainer)
                    ResetOwner(hWnd, ownerFormHandle);
            }
            static void ResetOwner(IntPtr hWnd, IntPtr ownerWndOrZero) {
                NativeMethods.SetWindowLongPtr(hWnd, NativeMethods.GWL.GWL_HWNDPARENT, ownerWndOrZero);
            }
            static void ResetOwner(IntPtr hWnd) {
                ResetOwner(hWnd, IntPtr.Zero);
            }
        }
    }
}
