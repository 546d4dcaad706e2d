/*
 * Implements an overlay touch-style scrollbar whose visuals are drawn in a separate floating
 * window rather than inside the parent control. Mouse input from IScrollBar is hit-tested by the
 * view info into a ScrollBarState, which is turned into a clamped value, passed through the Scroll
 * event (handlers may change NewValue) and then stored, raising ValueChanged. An expand provider
 * animates the bar between a DPI-scaled collapsed width and the Fluent expanded height and writes
 * bounds back through SetBoundsInternal. View info, animation provider, painter and floating
 * window are created lazily, throw after Dispose, and the floating window is torn down when the
 * parent's handle is destroyed.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Internal {
    /// <summary>
    /// Subclasses supply the orientation: the mouse coordinate used for thumb dragging and the
    /// orientation of the ScrollEventArgs.
    /// </summary>
    public abstract class FluentScrollbar : IScrollBar, IScrollBarExpandProviderListener, IDisposable {
        bool isDisposed;
        ScrollBarViewInfo viewInfo;
        ScrollBarExpandProvider animationProvider;
        ScrollBarPainterBase painter;
        FFloatingScrollbar floatingBar;
        CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel;
        int value;
        Rectangle bounds;
        bool containsMouse;
        Control parent;
        bool visible;

        #region IScrollBar
        /// <summary>
        /// Fixed answers for the painter and view info: touch drawing, overlapping the content,
        /// always enabled and always left-to-right.
        /// </summary>
        ScrollBarDrawMode IScrollBar.DrawMode { get { return ScrollBarDrawMode.TouchMode; } }
        bool IScrollBar.IsOverlapScrollBar { get { return true; } }
        ScrollBarPainterBase IScrollBar.Painter { get { return Painter; } }
        RightToLeft IScrollBar.RightToLeft { get { return RightToLeft.No; } }
        ScrollBarViewInfo IScrollBar.ViewInfo { get { return ViewInfo; } }
        int IScrollBar.VisibleValue { get { return Value; } }
        bool IScrollBar.ContainsMouse() { return ContainsMouse; }
        bool IScrollBar.GetEnabled() { return true; }
        int IScrollBar.GetHeight() { return Bounds.Height; }
        int IScrollBar.GetWidth() { return Bounds.Width; }
        /// <summary>
        /// The rectangle is ignored; any invalidation resets the whole view info and tells the
        /// floating bar to refresh.
        /// </summary>
        void IScrollBar.Invalidate(Rectangle rect) { LayoutChanged(); }
        void IScrollBar.ProcessMouseDown(MouseEventArgs e) {
            if(e.Button != MouseButtons.Left)
                return;
            // The pressed state comes from hit-testing the click point; for a thumb press the
            // start position is recorded so later moves are tracked from it.
            State = ViewInfo.GetScrollBarState(new Point(e.X, e.Y), true);
            if(State == ScrollBarState.ThumbPressed) {
                ViewInfo.BeforeThumbTracking(GetPos(e));
            }
            // Only Shift alone matches this equality, so Shift with another modifier falls back to
            // normal stepping.
            if(Control.ModifierKeys == Keys.Shift)
                ChangeValueBasedByStateOnShiftPressed(State, new Point(e.X, e.Y));
            else
                (this as IScrollBar).ChangeValueBasedByState(State);
            AnimationProvider.ProcessMouseDown();
        }
        private void ChangeValueBasedByStateOnShiftPressed(ScrollBarState state, Point point) {
            // With Shift, a press in the track jumps straight to the clicked value instead of
            // paging; button presses do nothing here.
            if(state == ScrollBarState.DecAreaPressed || state == ScrollBarState.IncAreaPressed) {
                int value = ViewInfo.PointToValue(point);
                SetScrollValue(ScrollEventType.ThumbPosition, value);
            }
        }
        void IScrollBar.ProcessMouseEnter() {
            // Uses the screen cursor position against the screen bounds rather than the event, and
            // raises enter/leave on the animation provider only when the result flips.
            ContainsMouse = IsTouchHitTestArea();
        }
        void IScrollBar.ProcessMouseLeave() {
            // A point far outside the bar clears any hot element.
            ViewInfo.UpdateHotState(new Point(-10000, -10000));
            ContainsMouse = false;
        }
        void IScrollBar.ProcessMouseMove(MouseEventArgs e) {
            ContainsMouse = IsTouchHitTestArea();
            // While the thumb is held, each move maps the coordinate along the axis to a value,
            // reports it as ThumbTrack and redraws.
            if(State == ScrollBarState.ThumbPressed) {
                int pos = GetPos(e);
                int value = ViewInfo.GetValueByPos(pos);
                SetScrollValue(ScrollEventType.ThumbTrack, value);
                LayoutChanged();
            }
            ViewInfo.UpdateHotState(new Point(e.X, e.Y));
        }
        private bool IsTouchHitTestArea() {
            // Bounds are in parent client coordinates, so they are converted to screen before
            // comparing with Control.MousePosition.
            return RectangleToScreen(Bounds).Contains(Control.MousePosition);
        }
        void IScrollBar.ProcessMouseUp(MouseEventArgs e) {
            SetNormalState();
            ViewInfo.UpdateHotState(new Point(e.X, e.Y));
            AnimationProvider.ProcessMouseUp();
        }
        /// <summary>
        /// Ends a scroll gesture: a thumb drag first commits ThumbPosition, then State is set to
        /// Normal before EndScroll is raised so handlers see the released state; other non-normal
        /// states are just reset.
        /// </summary>
        void SetNormalState() {
            if(State == ScrollBarState.Normal)
                return;
            if(IsScrollingState(State) || State == ScrollBarState.ThumbPressed) {
                if(State == ScrollBarState.ThumbPressed) SetScrollValue(ScrollEventType.ThumbPosition, Value);
                State = ScrollBarState.Normal;
                SetScrollValue(ScrollEventType.EndScroll, Value);
            }
            State = ScrollBarState.Normal;
            LayoutChanged();
        }
        void LayoutChanged() {
            ViewInfo.Reset();
            FloatingBar.OnScrollChanged();
        }
        static bool IsScrollingState(ScrollBarState state) {
            return state == ScrollBarState.IncButtonPressed
                || state == ScrollBarState.DecButtonPressed
                || state == ScrollBarState.IncAreaPressed
                || state == ScrollBarState.DecAreaPressed;
        }
        /// <summary>
        /// Example: Value 10, LargeChange 5 and IncAreaPressed give 15 with LargeIncrement. Any
        /// state not listed keeps EndScroll and raises nothing. SmallChange is fixed at 1.
        /// </summary>
        void IScrollBar.ChangeValueBasedByState(ScrollBarState state) {
            int value = Value;
            ScrollEventType scrollType = ScrollEventType.EndScroll;
            switch(state) {
                case ScrollBarState.IncButtonPressed:
                    value += SmallChange;
                    scrollType = ScrollEventType.SmallIncrement;
                    break;
                case ScrollBarState.DecButtonPressed:
                    value -= SmallChange;
                    scrollType = ScrollEventType.SmallDecrement;
                    break;
                case ScrollBarState.IncAreaPressed:
                    value += LargeChange;
                    scrollType = ScrollEventType.LargeIncrement;
                    break;
                case ScrollBarState.DecAreaPressed:
                    value -= LargeChange;
                    scrollType = ScrollEventType.LargeDecrement;
                    break;
            }
            if(scrollType != ScrollEventType.EndScroll) SetScrollValue(scrollType, value);
        }
        /// <summary>
        /// Order matters: clamp, build args with the current Value as the old value, raise Scroll,
        /// then store args.NewValue, which a handler may have changed and which is stored without a
        /// second clamp.
        /// </summary>
        void SetScrollValue(ScrollEventType scrollType, int value) {
            int newValue = ValidateValue(value);
            ScrollEventArgs args = CreateScrollEventArgs(scrollType, newValue);
            RaiseScroll(args);
            Value = args.NewValue;
        }
        /// <summary>
        /// Example: with Minimum 0 and VisibleMaximum 90, -3 becomes 0, 120 becomes 90 and 40
        /// stays. The upper bound comes from the view info, not Maximum.
        /// </summary>
        int ValidateValue(int value) {
            if(value < Minimum) return Minimum;
            if(value > ViewInfo.VisibleMaximum) return ViewInfo.VisibleMaximum;
            return value;
        }
        /// <summary>
        /// Paint events carry no mouse position, so the hot state is refreshed from the current
        /// cursor; thumb bounds and the collapsed/expanded state are set on the args before
        /// drawing.
        /// </summary>
        void IScrollBar.ProcessPaint(PaintEventArgs e) {
            ScrollBarInfoArgs args = new ScrollBarInfoArgs(new GraphicsCache(e.Graphics), 
                ClientRectangle, style, backStyle, this);

            args.TouchScrollState = TouchScrollState;
            Painter.UpdateThumbBounds(args);
            Point pt = PointToClient(Control.MousePosition);
            ViewInfo.UpdateHotState(pt);
            Painter.DrawObject(args);
        }
        #endregion
        #region IScrollBarExpandProviderListener
        FloatingScrollbarBase IScrollBarExpandProviderListener.FloatingScrollbar { get { return FloatingBar; } }
        bool IScrollBarExpandProviderListener.AllowExpandAnimation { get { return true; } }
        ScrollBarExpandProvider IScrollBarExpandProviderListener.AnimationProvider { get { return AnimationProvider; } }
        bool IScrollBarExpandProviderListener.IsRightToLeft { get { return false; } }
        int IScrollBarExpandProviderListener.GetCollapedWidth() {
            return GetCollapsedValue();
        }
        int IScrollBarExpandProviderListener.GetExpandedWidth() {
            // Expanded width is the Fluent horizontal scrollbar height, requested without a scale
            // helper.
            return ScrollBarBase.GetHorizontalScrollBarHeight(ScrollUIMode.Fluent, (CYMENEX.Utils.DPI.ScaleHelper)null);
        }
        /// <summary>
        /// The animation writes the field directly, skipping the Bounds setter's CheckBounds and
        /// floating window sync.
        /// </summary>
        void IScrollBarExpandProviderListener.SetBoundsInternal(Rectangle bounds) {
            this.bounds = bounds;
            ViewInfo.Reset();
        }
        #endregion
        #region Events
        public event EventHandler<ScrollEventArgs> Scroll;
        void RaiseScroll(ScrollEventArgs e) {
            if(Scroll != null) Scroll(this, e);
        }
        public event EventHandler ValueChanged;
        void RaiseValueChanged(EventArgs e) {
            if(ValueChanged != null) ValueChanged(this, e);
        }
        /// <summary>
        /// Lets the owner supply the window that becomes the floating bar's owner; returns null
        /// when nobody handles it.
        /// </summary>
        public event Func<IWin32Window> TopLevelDemand;
        IWin32Window RaiseTopLevelDemand() {
            if(TopLevelDemand == null) return null;
            return TopLevelDemand();
        }
        #endregion
        #region Properties
        ScrollBarState State {
            get { return ViewInfo.State; }
            // The state lives in the view info and is only written when it differs.
            set { if(ViewInfo.State != value) ViewInfo.State = value; }
        }
        /// <summary>
        /// Each lazy accessor below throws InvalidOperationException once Dispose has run and
        /// otherwise builds its object on first use.
        /// </summary>
        ScrollBarViewInfo ViewInfo {
            get {
                if(isDisposed) throw new InvalidOperationException();
                if(viewInfo == null) viewInfo = new ScrollBarViewInfo(this);
                return viewInfo;
            }
        }
        ScrollBarExpandProvider AnimationProvider {
            get {
                if(isDisposed) throw new InvalidOperationException();
                if(animationProvider == null)
                    animationProvider = new ScrollBarExpandProvider(this);
                return animationProvider;
            }
        }
        ScrollBarPainterBase Painter {
            get {
                if(isDisposed) throw new InvalidOperationException();
                if(painter == null) {
                    // The painter depends on LookAndFeel and is cleared whenever LookAndFeel is
                    // set, so the next access picks the painter for the new look and feel.
                    if(LookAndFeel == null) throw new InvalidOperationException();
                    painter = LookAndFeelScrollBarPainter.GetPainter(LookAndFeel);
                }
                return painter;
            }
        }
        FloatingScrollbar FloatingBar {
            get {
                if(isDisposed) throw new InvalidOperationException();
                if(floatingBar == null)
                   floatingBar = new FFloatingScrollbar(this);
                return floatingBar;
            }
        }
        /// <summary>
        /// Checks the field directly so asking does not create the floating window.
        /// </summary>
        bool FloatingBarIsCreated { get { return floatingBar != null && floatingBar.IsCreated; } }
        public CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel {
            get { return lookAndFeel; }
            set {
                lookAndFeel = value;
                painter = null;
            }
        }
        int SmallChange { get { return 1; } }
        public int LargeChange { get; set; }
        public int Maximum { get; set; }
        public int Minimum { get; set; }
        /// <summary>
        /// ValueChanged is raised only on an actual change; this setter does no clamping.
        /// </summary>
        public int Value {
            get { return value; }
            set {
                if(this.value != value) {
                    this.value = value;
                    RaiseValueChanged(EventArgs.Empty);
                }
            }
        }
        public Rectangle Bounds {
            get { return bounds; }
            set {
                // The requested bounds are first adjusted by the animation provider, then the
                // floating window is moved to match.
                bounds = AnimationProvider.CheckBounds(value);
                SyncFloatingBarBounds();
            }
        }
        /// <summary>
        /// Only an existing floating window is moved, and only when its screen rectangle differs;
        /// the view info is then reset for the new size.
        /// </summary>
        void SyncFloatingBarBounds() {
            Rectangle r = RectangleToScreen(bounds);
            if(FloatingBarIsCreated && FloatingBar.Bounds != r) {
                FloatingBar.Bounds = r;
                ViewInfo.Reset();
            }
        }
        public Rectangle ClientRectangle { get { return new Rectangle(Point.Empty, Bounds.Size); } }
        bool ContainsMouse {
            get { return containsMouse; }
            set {
                if(ContainsMouse != value) {
                    containsMouse = value;
                    OnContainsMouseChanged();
                }
            }
        }
        void OnContainsMouseChanged() {
            if(ContainsMouse) AnimationProvider.ProcessMouseEnter();
            else AnimationProvider.ProcessMouseLeave();
        }
        public Control Parent {
            get { return parent; }
            set {
                // When the parent's handle is destroyed the floating window is destroyed with it;
                // Dispose removes this handler.
                parent = value;
                if(parent != null)
                    parent.HandleDestroyed += OnParentHandleDestroyed;
            }
        }
        void OnParentHandleDestroyed(object sender, EventArgs e) {
            DestroyFloatingBar();
        }
        TouchScrollBarState TouchScrollState {
            get {
                // Collapsed only when the animated width equals the collapsed width exactly; any
                // in-between width counts as expanded.
                int collapsedValue = GetCollapsedValue();
                if(AnimationProvider.CurrentValue == collapsedValue)
                    return TouchScrollBarState.Collapsed;
                return TouchScrollBarState.Expanded;
            }
        }
        /// <summary>
        /// Appearances passed to the painter on every paint and disposed in Dispose.
        /// </summary>
        AppearanceObject style = new AppearanceObject("ScrollBar");
        AppearanceObject backStyle = new AppearanceObject("ScrollBar Back");
        #endregion
        public FluentScrollbar() {
        }
        /// <summary>
        /// Releases the animation provider, appearances, parent subscription and floating window,
        /// then sets isDisposed so every lazy accessor throws afterwards instead of recreating
        /// objects.
        /// </summary>
        public virtual void Dispose() {
            if(animationProvider != null) {
                animationProvider.Dispose();
                animationProvider = null;
            }
            if(style != null) {
                style.Dispose();
                style = null;
            }
            if(backStyle != null) {
                backStyle.Dispose();
                backStyle = null;
            }
            if(parent != null) {
                parent.HandleDestroyed -= OnParentHandleDestroyed;
                parent = null;
            }
            DestroyFloatingBar();
            isDisposed = true;
        }
        /// <summary>
        /// CleanUp runs before the reference is dropped, so a later FloatingBar access builds a
        /// fresh window.
        /// </summary>
        void DestroyFloatingBar() {
            if(floatingBar != null) {
                floatingBar.CleanUp();
                floatingBar = null;
            }
        }
        public bool Visible {
            get { return visible; }
            set {
                // Turning visibility on shows the bar only if its floating window already exists;
                // otherwise Hide runs as a no-op and the first showing comes from OnMouseMove.
                if(value == visible) return;
                visible = value;
                if(value && floatingBar != null)
                    Show();
                else Hide();
            }
        }
        void Hide() {
            if(floatingBar != null)
                floatingBar.Hide();
        }
        /// <summary>
        /// Order: create the window if possible, align its bounds, refresh its layout, then show
        /// it.
        /// </summary>
        void Show() {
            EnsureCreated();
            SyncFloatingBarBounds();
            FloatingBar.OnScrollChanged();
            FloatingBar.Show();
        }
        /// <summary>
        /// Makes an existing floating window re-run its owner size handling.
        /// </summary>
        public void Deactivate() {
            if(floatingBar != null) floatingBar.ForceOwnerSizeChanged();
        }
        public void OnMouseMove() {
            if(Visible) Show();
        }
        Rectangle RectangleToScreen(Rectangle r) {
            if(Parent == null)
                return r;
            return Parent.RectangleToScreen(r);
        }
        /// <summary>
        /// Screen point to parent client, then to scrollbar-local by subtracting the Bounds
        /// location; a parent point (120,40) with Bounds at (100,30) gives (20,10). Without a
        /// parent handle the screen point is returned unchanged.
        /// </summary>
        Point PointToClient(Point screenPoint) {
            if(Parent != null && Parent.IsHandleCreated) {
                Point p = Parent.PointToClient(screenPoint);
                p.Offset(-Bounds.X, -Bounds.Y);
                return p;
            }
            return screenPoint;
        }
        /// <summary>
        /// Six pixels scaled by the DPI factor and truncated; a factor of 1.5 gives 9.
        /// </summary>
        protected static int GetCollapsedValue() {
            return (int)(6 * DpiProvider.Default.DpiScaleFactor);
        }
        /// <summary>
        /// Needs a non-null Parent. The window is created only once the parent's handle and form
        /// exist, owned by the TopLevelDemand window, else the form, else the parent itself. Value
        /// is then clamped: Minimum 0, Maximum 100 and Value 130 give 100 and raise ValueChanged.
        /// </summary>
        void EnsureCreated() {
            if(Parent.IsHandleCreated && Parent.FormIsCreated()) {
                IWin32Window wnd = RaiseTopLevelDemand();
                FloatingBar.Create(wnd ?? (Parent.FindForm() ?? (IWin32Window)Parent));
            }
            Value = Math.Max(Minimum, Math.Min(Value, Maximum));
        }
        /// <summary>
        /// Coordinate along the scroll axis, used both for the thumb press and for drag tracking.
        /// </summary>
        protected abstract int GetPos(MouseEventArgs e);
        protected abstract ScrollEventArgs CreateScrollEventArgs(ScrollEventType scrollType, int newValue);
        public abstract ScrollBarType ScrollBarType { get; }
        class FFloatingScrollbar : FloatingScrollbar {
            private IWin32Window topLevel;
            /// <summary>
            /// Places the floating window in z-order after the top-level window given to Create,
            /// when one was given.
            /// </summary>
            protected override IntPtr InsertAfterWindow {
                get {
                    if(topLevel == null) return base.InsertAfterWindow;
                    return topLevel.Handle;
                }
            }
            Rectangle screenRect = Rectangle.Empty;
            public FFloatingScrollbar(IScrollBar owner)
                : base(owner) {
            }
            /// <summary>
            /// Polls the parent's client rectangle in screen coordinates; the first tick only
            /// records it, and later ticks that see it moved or resized run the owner size change
            /// handling. Skips when the parent is missing or has no handle.
            /// </summary>
            protected override void OnTimerTick(object sender, EventArgs e) {
                base.OnTimerTick(sender, e);
                if(Owner.Parent == null || !Owner.Parent.IsHandleCreated) return;
                Rectangle r = Owner.Parent.RectangleToScreen(Owner.Parent.ClientRectangle);
                if(screenRect == Rectangle.Empty) {
                    screenRect = r;
                    return;
                }
                if(screenRect != r) {
                    OnOwnerSizeChanged(Owner.Parent, EventArgs.Empty);
                }
                screenRect = r;
            }
            public override void Create(IWin32Window topLevel) {
                // Stored before base creation so InsertAfterWindow can already use it.
                this.topLevel = topLevel;
                base.Create(topLevel);
            }
            public void ForceOwnerSizeChanged() {
                OnOwnerSizeChanged(Owner.Parent, EventArgs.Empty);
            }
        }
    }
    /// <summary>
    /// Horizontal variant: tracks the mouse X coordinate and reports HorizontalScroll args with the
    /// current Value as the old value.
    /// </summary>
    public class HFluentScrollbar : FluentScrollbar {
        public override ScrollBarType ScrollBarType {
            get { return CYMENEX.XtraEditors.ScrollBarType.Horizontal; }
        }
        protected override ScrollEventArgs CreateScrollEventArgs(ScrollEventType scrollType, int newValue) {
            return new ScrollEventArgs(scrollType, Value, newValue, ScrollOrientation.HorizontalScroll);
        }
        protected override int GetPos(MouseEventArgs e) {
            return e.X;
        }
    }
}
