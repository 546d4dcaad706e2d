/*
 * Adds a touch mode to the scroll bar. In touch mode the control itself is hidden and a separate
 * FloatingScrollbar overlay window is drawn over the parent instead. Visibility is tracked twice:
 * Visible is the real control's state, while actualVisible records what the owner asked for
 * through SetVisibility, and ActualVisible combines that request with the parent's visibility when
 * the overlay is in use. Scroll, value and mouse-move notifications go through OnScrollChanged,
 * which lazily creates the overlay, positions it in screen coordinates and shows it; parent
 * handle, resize and DPI events keep the overlay in step. Separately, an optional expand animation
 * driven by ScrollBarExpandProvider through the listener interface keeps the bar at a thin
 * collapsed thickness.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CYMENEX.Printing.Core;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing.Design;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors.Internal;

namespace CYMENEX.XtraEditors
{
    public abstract class ScrollTouchBase : ScrollBarBase, IScrollBarExpandProviderListener
    {
        /// <summary>
        /// The overlay is created on demand by EnsureCreated and set back to null when the parent's
        /// handle is destroyed, so it may be null at any time.
        /// </summary>
        private FloatingScrollbar floatingScrollbar;

        private bool touchMode;

        /// <summary>
        /// Holds the visibility requested through SetVisibility, kept apart from Visible because in
        /// touch mode Visible is forced to false.
        /// </summary>
        private bool actualVisible;

        /// <summary>
        /// Created lazily by the AnimationProvider getter and disposed in Dispose.
        /// </summary>
        private ScrollBarExpandProvider animationProvider;

        /// <summary>
        /// Remembers the parent whose events are subscribed, so the handlers can be removed from it
        /// when the parent changes.
        /// </summary>
        private Control localParent;

        /// <summary>
        /// The same delegate instance is kept so it can later be removed from the old parent.
        /// </summary>
        private EventHandler dpiChangedBeforeParentEventHandler;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TouchMode
        {
            get
            {
                return touchMode;
            }
            set
            {
                // Only a real change runs the switch logic, so assigning the same value again
                // causes no relayout.
                if (touchMode != value)
                {
                    touchMode = value;
                    OnTouchModeChanged();
                }
            }
        }

        protected override void InvalidateCore(Rectangle bounds)
        {
            base.InvalidateCore(bounds);
            // Repaints of the control are mirrored to the overlay while it is shown, because in
            // touch mode the overlay is what appears on screen.
            if (FloatingScrollbar != null && FloatingScrollbar.Visible)
            {
                FloatingScrollbar.Invalidate();
            }
        }

        protected virtual bool IsAllowFloatingScrollbar
        {
            get
            {
                return TouchMode;
            }
        }

        /// <summary>
        /// Counts as created if either the control or its overlay window exists, since in touch
        /// mode only the overlay may have been created.
        /// </summary>
        protected internal override bool IsCreated
        {
            get
            {
                if (base.IsCreated)
                {
                    return true;
                }

                if (FloatingScrollbar != null && FloatingScrollbar.IsCreated)
                {
                    return true;
                }

                return false;
            }
        }

        public override ScrollBarDrawMode DrawMode
        {
            get
            {
                if (!TouchMode)
                {
                    return ScrollBarDrawMode.Desktop;
                }

                return ScrollBarDrawMode.TouchMode;
            }
        }

        /// <summary>
        /// Entering touch mode hides the real control and, if the bar should be shown, routes
        /// display to the overlay. Leaving touch mode hides the overlay and restores the real
        /// control only if it had been requested visible.
        /// </summary>
        protected virtual void OnTouchModeChanged()
        {
            if (TouchMode)
            {
                Visible = false;
                LayoutChanged();
                if (ActualVisible)
                {
                    OnScrollChanged();
                }
            }
            else
            {
                HideFloatingScrollbar();
                if (actualVisible)
                {
                    Visible = true;
                    LayoutChanged();
                    OnScrollChanged();
                }
            }
        }

        protected virtual void DestroyFloatingScrollbar()
        {
            if (floatingScrollbar != null)
            {
                floatingScrollbar.CleanUp();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (animationProvider != null)
                {
                    animationProvider.Dispose();
                    animationProvider = null;
                }

                DestroyFloatingScrollbar();
            }
        }

        public override bool IsOverlapScrollBar
        {
            get
            {
                return TouchMode;
            }
        }

        protected FloatingScrollbar FloatingScrollbar
        {
            get
            {
                return floatingScrollbar;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ActualVisible
        {
            get
            {
                // With the overlay, the requested visibility counts only while the parent exists
                // and is visible. Without the overlay, the real control's Visible is the answer.
                if (IsAllowFloatingScrollbar)
                {
                    return Parent != null && Parent.Visible && actualVisible;
                }

                return Visible;
            }

            protected set
            {
                actualVisible = value;
            }
        }

        /// <summary>
        /// With the expand animation on, the bar starts at the collapsed thickness, applied to
        /// Height for a horizontal bar and to Width for a vertical one.
        /// </summary>
        protected override void SetDefaultScrollBarHeight()
        {
            if (AllowExpandAnimation)
            {
                if (ScrollBarType == ScrollBarType.Horizontal)
                {
                    Height = GetCollapedWidth();
                }
                else
                {
                    Width = GetCollapedWidth();
                }
            }
            else
            {
                base.SetDefaultScrollBarHeight();
            }
        }

        internal bool AllowExpandAnimation { get; set; }

        internal void EnableExpandAnimation()
        {
            // The designer keeps the normal thickness, because the animation is never enabled at
            // design time.
            if (IsDesignMode)
            {
                return;
            }

            AllowExpandAnimation = true;
            SetDefaultScrollBarHeight();
        }

        private int GetCollapedWidth()
        {
            // The collapsed thickness is 6 logical pixels, scaled for the current DPI.
            return ScaleDPI.ScaleHorizontal(6);
        }

        /// <summary>
        /// Mouse enter, leave, down and up events are all forwarded to the expand provider.
        /// </summary>
        protected override void OnContainsMouseChanged()
        {
            if (ContainsMouse)
            {
                AnimationProvider.ProcessMouseEnter();
            }
            else
            {
                AnimationProvider.ProcessMouseLeave();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            AnimationProvider.ProcessMouseDown();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            AnimationProvider.ProcessMouseUp();
        }

        /// <summary>
        /// The provider is created on first access, so mouse events alone create it even when
        /// AllowExpandAnimation is off.
        /// </summary>
        internal ScrollBarExpandProvider AnimationProvider
        {
            get
            {
                if (animationProvider == null)
                {
                    animationProvider = new ScrollBarExpandProvider(this);
                }

                return animationProvider;
            }
        }

        /// <summary>
        /// Records the request, and shows the real control only when no overlay is used.
        /// OnActualVisibleChanged runs only if the combined ActualVisible value really changed, so
        /// hiding an already hidden bar does nothing further.
        /// </summary>
        public override void SetVisibility(bool visible)
        {
            var oldActualVisible = ActualVisible;
            ActualVisible = visible;
            Visible = visible && !IsAllowFloatingScrollbar;
            if (oldActualVisible != ActualVisible)
            {
                OnActualVisibleChanged();
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // During the expand animation, the provider may adjust the requested bounds before
            // they are applied.
            if (AllowExpandAnimation)
            {
                var bounds = new Rectangle(x, y, width, height);
                bounds = AnimationProvider.CheckBounds(bounds);
                base.SetBoundsCore(bounds.X, bounds.Y, bounds.Width, bounds.Height, specified);
            }
            else
            {
                base.SetBoundsCore(x, y, width, height, specified);
            }

            // The overlay follows the control after every move or resize.
            UpdateSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateSize();
        }

        /// <summary>
        /// Does nothing until there is a parent, the overlay is allowed, and both the parent and
        /// its form have handles, because an owner window and screen coordinates are needed. It
        /// then ensures the overlay exists if the bar should be shown and moves the overlay onto
        /// the control's screen rectangle.
        /// </summary>
        protected virtual void UpdateSize()
        {
            if (Parent == null)
            {
                return;
            }

            if (!IsAllowFloatingScrollbar)
            {
                return;
            }

            if (!Parent.FormIsHandleCreated() || !Parent.IsHandleCreated)
            {
                return;
            }

            if (ActualVisible)
            {
                EnsureCreated();
            }

            if (FloatingScrollbar != null)
            {
                FloatingScrollbar.Bounds = CalcBounds();
            }
        }

        /// <summary>
        /// Converts the control's location from parent client coordinates to screen coordinates,
        /// because the overlay is a separate window. For example, a bar at (0, 200) in a parent
        /// whose client origin is at screen (100, 50) puts the overlay at (100, 250), with the same
        /// size.
        /// </summary>
        private Rectangle CalcBounds()
        {
            return new Rectangle(Parent.PointToScreen(Bounds.Location), Size);
        }

        /// <summary>
        /// When the bar becomes visible outside the designer, the overlay is created and placed. It
        /// is shown at once only when auto-hide is off, and in both cases it is notified of the
        /// scroll change. Becoming hidden, or any change at design time, hides the overlay.
        /// </summary>
        protected virtual void OnActualVisibleChanged()
        {
            if (ActualVisible && !IsDesignMode)
            {
                if (IsAllowFloatingScrollbar)
                {
                    EnsureCreated();
                    UpdateSize();
                    if (SuppressShowFluentScroll)
                    {
                        return;
                    }

                    if (!FloatingScrollbar.AllowAutoHide)
                    {
                        FloatingScrollbar.Show();
                    }

                    FloatingScrollbar.OnScrollChanged();
                }
            }
            else
            {
                HideFloatingScrollbar();
            }
        }

        /// <summary>
        /// Suppresses display only under the expand animation, when view info exists and reports no
        /// visible thumb. Without the animation it never suppresses.
        /// </summary>
        private bool SuppressShowFluentScroll
        {
            get
            {
                if (TouchScrollState == TouchScrollBarState.Default || ViewInfo == null)
                {
                    return false;
                }

                return !ViewInfo.IsThumbVisible;
            }
        }

        protected override void OnScrollCore(ScrollEventArgs e)
        {
            base.OnScroll(e);
            Value = e.NewValue;
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            OnScrollChanged();
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            OnScrollChanged();
        }

        /// <summary>
        /// A Hide action hides the overlay. A mouse move refreshes the overlay only when the global
        /// ShowTouchScrollBarOnMouseMove setting is on.
        /// </summary>
        protected override void OnActionCore(ScrollNotifyAction action)
        {
            if (action == ScrollNotifyAction.Hide)
            {
                OnActionHideFloatingScrollbar();
                return;
            }

            if (action == ScrollNotifyAction.MouseMove
                && WindowsFormsSettings.ShowTouchScrollBarOnMouseMove)
            {
                OnScrollChanged(true);
            }
        }

        protected virtual void OnActionHideFloatingScrollbar()
        {
            HideFloatingScrollbar();
        }

        protected override bool CheckMouseActionPosition(Point mouseActionPosition)
        {
            // When the base accepts the position, a shown overlay is first realigned if the
            // control has moved, so that the overlay matches the control's current screen
            // rectangle.
            if (base.CheckMouseActionPosition(mouseActionPosition))
            {
                if (FloatingScrollbar != null && FloatingScrollbar.Visible)
                {
                    var rect = CalcBounds();
                    if (FloatingScrollbar.Bounds != rect)
                    {
                        FloatingScrollbar.Bounds = rect;
                    }
                }

                return true;
            }

            return false;
        }

        protected void HideFloatingScrollbar()
        {
            if (floatingScrollbar == null)
            {
                return;
            }

            floatingScrollbar.Hide();
        }

        private bool IsDesignMode
        {
            get
            {
                // The bar is treated as being in design mode when either it or its parent is sited
                // in design mode.
                return DesignMode || (Parent != null && Parent.Site != null && Parent.Site.DesignMode);
            }
        }
        /// <summary>
        /// Ignored for 100 ms after OnParentResized stamps ResizeActionTime, so the overlay does
        /// not pop up during a parent resize. For a mouse-move update while the overlay is already
        /// shown, only its position is refreshed; if it did not move, the auto-hide timer is
        /// restarted and nothing else happens. Otherwise the overlay is repositioned, refreshed and
        /// shown, unless the thumb is hidden.
        /// </summary>
        internal void OnScrollChanged(bool isMouseMoveUpdate = false)
        {   
            if (DateTime.Now.Subtract(ResizeActionTime).TotalMilliseconds < 100)
            {
                return;
            }

            if (!IsAllowFloatingScrollbar)
            {
                return;
            }

            EnsureCreated();
            if (ActualVisible && !IsDesignMode)
            {
                if (isMouseMoveUpdate && FloatingScrollbar != null && FloatingScrollbar.Visible)
                {
                    var bounds = FloatingScrollbar.Bounds;
                    UpdateSize();
                    if (bounds == FloatingScrollbar.Bounds)
                    {
                        FloatingScrollbar.RestartAutoHideTimer();
                        return;
                    }
                }
                else
                {
                    UpdateSize();
                }

                if (SuppressShowFluentScroll)
                {
                    return;
                }

                FloatingScrollbar.OnScrollChanged();
                FloatingScrollbar.Show();
            }
        }

        /// <summary>
        /// Lock and unlock pass straight through to the overlay, and do nothing while it does not
        /// exist.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void LockTouchScrollRender()
        {
            if (FloatingScrollbar != null)
            {
                FloatingScrollbar.LockRender();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UnlockTouchScrollRender()
        {
            if (FloatingScrollbar != null)
            {
                FloatingScrollbar.UnlockRender();
            }
        }

        /// <summary>
        /// Moves the handle and per-monitor DPI subscriptions from the old parent to the new one.
        /// Without the removal, the old parent would keep calling into this bar.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (localParent != null)
            {
                localParent.HandleDestroyed -= LocalParent_HandleDestroyed;
                localParent.HandleCreated -= LocalParent_HandleCreated;

                if (DpiAwarenessHelper.Default.IsPerMonitor() && dpiChangedBeforeParentEventHandler != null)
                {
                    DpiUtilities.Default.RemoveDpiChangedBeforeParentEventHandler(localParent, dpiChangedBeforeParentEventHandler);
                    dpiChangedBeforeParentEventHandler = null;
                }
            }

            localParent = Parent;
            UpdateScaleDPIByParent(localParent);
            if (localParent != null)
            {
                localParent.HandleDestroyed += LocalParent_HandleDestroyed;
                localParent.HandleCreated += LocalParent_HandleCreated;

                if (DpiAwarenessHelper.Default.IsPerMonitor())
                {
                    dpiChangedBeforeParentEventHandler = LocalParent_DpiChangedBeforeParent;
                    DpiUtilities.Default.AddDpiChangedBeforeParentEventHandler(localParent, dpiChangedBeforeParentEventHandler);
                }
            }
        }

        /// <summary>
        /// On a per-monitor DPI change, the scale is re-read from the parent and the overlay is
        /// resized.
        /// </summary>
        private void LocalParent_DpiChangedBeforeParent(object sender, EventArgs e)
        {
            UpdateScaleDPIByParent(Parent);
            UpdateSize();
        }

        private void LocalParent_HandleCreated(object sender, EventArgs e)
        {
            UpdateScaleDPIByParent(Parent);
        }

        /// <summary>
        /// The overlay depends on the parent's window, so it is cleaned up and dropped, and the
        /// next EnsureCreated builds a new one.
        /// </summary>
        private void LocalParent_HandleDestroyed(object sender, EventArgs e)
        {
            DestroyFloatingScrollbar();

            floatingScrollbar = null;
        }

        /// <summary>
        /// Builds the overlay object whenever it is missing, but creates its window only once the
        /// parent's handle and form exist. Create is called on every call that meets these
        /// conditions.
        /// </summary>
        private void EnsureCreated()
        {
            if (!IsAllowFloatingScrollbar)
            {
                return;
            }

            if (floatingScrollbar == null)
            {
                floatingScrollbar = CreateFloatingScrollbar();
            }

            if (Parent != null && Parent.IsHandleCreated && Parent.FormIsCreated())
            {
                FloatingScrollbar.Create(GetFloatingScrollBarOwner());
            }
        }

        protected virtual IWin32Window GetFloatingScrollBarOwner()
        {
            return Parent;
        }

        protected virtual FloatingScrollbar CreateFloatingScrollbar()
        {
            return new FloatingScrollbar(this);
        }

        /// <summary>
        /// Timestamps a parent resize for the 100 ms guard in OnScrollChanged.
        /// </summary>
        internal void OnParentResized()
        {
            ResizeActionTime = DateTime.Now;
        }

        /// <summary>
        /// The state is Collapsed or Expanded, as chosen by the provider, only under the expand
        /// animation, and Default otherwise.
        /// </summary>
        protected override TouchScrollBarState TouchScrollState
        {
            get
            {
                if (AllowExpandAnimation)
                {
                    if (AnimationProvider.UseCollapsedSkinElement)
                    {
                        return TouchScrollBarState.Collapsed;
                    }

                    return TouchScrollBarState.Expanded;
                }

                return TouchScrollBarState.Default;
            }
        }

        FloatingScrollbarBase IScrollBarExpandProviderListener.FloatingScrollbar
        {
            get
            {
                return FloatingScrollbar;
            }
        }

        bool IScrollBarExpandProviderListener.AllowExpandAnimation
        {
            get
            {
                return AllowExpandAnimation;
            }
        }

        int IScrollBarExpandProviderListener.GetCollapedWidth()
        {
            return GetCollapedWidth();
        }

        /// <summary>
        /// The expanded thickness is the standard height for a horizontal bar or the standard width
        /// for a vertical one.
        /// </summary>
        int IScrollBarExpandProviderListener.GetExpandedWidth()
        {
            if (ScrollBarType == ScrollBarType.Horizontal)
            {
                return GetDefaultHorizontalScrollBarHeight();
            }

            return GetDefaultVerticalScrollBarWidth();
        }

        ScrollBarExpandProvider IScrollBarExpandProviderListener.AnimationProvider
        {
            get
            {
                return AnimationProvider;
            }
        }

        bool IScrollBarExpandProviderListener.IsRightToLeft
        {
            get
            {
                return WindowsFormsSettings.GetIsRightToLeft(RightToLeft);
            }
        }

        /// <summary>
        /// Set while the expand provider changes the bounds, so overrides can tell these changes
        /// from layout-driven ones.
        /// </summary>
        protected bool IsInUpdateBounds { get; set; }

        void IScrollBarExpandProviderListener.SetBoundsInternal(Rectangle bounds)
        {
            IsInUpdateBounds = true;
            try
            {
                Bounds = bounds;
            }
            finally
            {
                // The finally block clears the flag even when setting Bounds throws.
                IsInUpdateBounds = false;
            }
        }
    }
}
