/*
 * Holds a vertical and a horizontal scroll bar for an HTML content control and turns their values
 * into the offsets used to shift the drawn content. The owner supplies the client rectangle, the
 * host control and the scroll handler. It calls Update with the content size to lay out the bars,
 * and ApplyScrollOffset while painting. Wheel input is passed to an AnimatedScrollHelper, which
 * calls back into this class's ISupportAnimatedScroll methods. Dragging near an edge starts a
 * timer that scrolls in steps until SuspendAutoScroll runs or the cursor leaves the edge bands.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Drawing.Animation;

    public class HtmlContentControlScrollInfo : IDisposable, ISupportAnimatedScroll {
        /// <summary>
        /// Interval of the auto-scroll timer, in milliseconds.
        /// </summary>
        const int ScrollStep = 10;
        IHtmlContentControlScrollBarOwner owner;
        bool scrollUpdating;
        /// <summary>
        /// Distance added to or taken from a bar's Value on each auto-scroll timer tick.
        /// </summary>
        const int hScrollDelta = 40;
        const int vScrollDelta = 40;

        private Timer timer;
        private MethodInvoker scroll;
        private AutoScrollDirection direction;

        enum AutoScrollDirection {
            None,
            Left,
            Right,
            Top,
            Bottom
        }

        /// <summary>
        /// Target Value of the current wheel animation. It is reset from the current Value whenever
        /// no animation is running.
        /// </summary>
        int toValue = int.MaxValue; 

        /// <summary>
        /// Both bars start hidden with Maximum 0. They get a parent only when SetHScrollVisibility
        /// or SetVScrollVisibility shows them.
        /// </summary>
        public HtmlContentControlScrollInfo(IHtmlContentControlScrollBarOwner owner) {
            this.owner = owner;
            VScrollBar = new VScrollBar() { SmallChange = owner.SmallChange, Visible = false, Maximum = 0 };
            HScrollBar = new HScrollBar() { SmallChange = owner.SmallChange, Visible = false, Maximum = 0 };
            VScrollBar.ValueChanged += OnVScrollBarValueChanged;
            HScrollBar.ValueChanged += OnHScrollBarValueChanged;
            ScrollAnimator = CreateScrollAnimator();
            UpdateMode();
        }

        /// <summary>
        /// Repeated calls return early. The IsDisposing flag also makes the value-changed handlers
        /// and the scroll methods return early from then on.
        /// </summary>
        public void Dispose() {
            if (IsDisposing)
                return;

            IsDisposing = true;

            VScrollBar.ValueChanged -= OnVScrollBarValueChanged;
            HScrollBar.ValueChanged -= OnHScrollBarValueChanged;

            VScrollBar.Parent = null;
            HScrollBar.Parent = null;

            VScrollBar.Dispose();
            HScrollBar.Dispose();
            ScrollAnimator = null;
            owner = null;
        }
        protected virtual AnimatedScrollHelper CreateScrollAnimator() {
            return new AnimatedScrollHelper(this);
        }
        protected AnimatedScrollHelper ScrollAnimator { get; set; }
        public int ScrollVOffset { get; protected set; }
        public int ScrollHOffset { get; protected set; }
        public bool IsDisposing { get; private set; }

        public bool IsRightToLeft {
            get { return owner.IsRightToLeft; }
        }

        public Rectangle ClientRectangle {
            get { return owner.ClientRect; }
        }

        public VScrollBar VScrollBar { get; internal set; }
        public HScrollBar HScrollBar { get; internal set; }

        public int VScrollBarDisplayWidth {
            // An overlapping scroll bar takes up no layout space, so it reports a width of 0.
            get { return !VScrollBar.IsOverlapScrollBar ? VScrollBar.GetDefaultVerticalScrollBarWidth() : 0; }
        }

        public int HScrollBarDisplayHeight {
            get { return !HScrollBar.IsOverlapScrollBar ? HScrollBar.GetDefaultHorizontalScrollBarHeight() : 0; }
        }

        public bool CheckHit(Point point) {
            return VScrollBar.Bounds.Contains(point)
                   || HScrollBar.Bounds.Contains(point);
        }

        /// <summary>
        /// Sets scrollUpdating for the whole layout pass so that Value changes made here update the
        /// offsets without repainting from inside layout.
        /// </summary>
        public void Update(System.Drawing.Rectangle htmlElementRect) {
            scrollUpdating = true;
            int verticalScrollBarWidth = VScrollBar.GetDefaultVerticalScrollBarWidth();
            int horizontalScrollBarHeight = HScrollBar.GetDefaultHorizontalScrollBarHeight();
            bool isHScrollBarVisible = HScrollBar.ActualVisible;
            bool isVScrollBarVisible = VScrollBar.ActualVisible;
            // The vertical bar sits on the right edge, or on the left in right-to-left mode. It is
            // shortened by the horizontal bar's height when both bars are shown.
            if(isVScrollBarVisible) {
                var scrollRectX = IsRightToLeft ? ClientRectangle.X : ClientRectangle.Right - verticalScrollBarWidth;
                var scrollRectHeight = isHScrollBarVisible ? ClientRectangle.Height - horizontalScrollBarHeight : ClientRectangle.Height;
                VScrollBar.Bounds = new Rectangle(new Point(scrollRectX, ClientRectangle.Top), new Size(verticalScrollBarWidth, scrollRectHeight));
                var maximum = htmlElementRect.Height + (isHScrollBarVisible && !HScrollBar.IsOverlapScrollBar ? horizontalScrollBarHeight : 0);
                // This keeps the bottom edge of the view fixed when the client height changes. For
                // example, with LargeChange 300, a new height of 400 and Value 100, Value becomes
                // 0, so Value plus page is still 400.
                if(VScrollBar.LargeChange != ClientRectangle.Height && VScrollBar.Value != 0)
                    VScrollBar.Value += VScrollBar.LargeChange - ClientRectangle.Height;
                VScrollBar.Maximum = maximum;
                VScrollBar.LargeChange = ClientRectangle.Height;
            }
            if(isHScrollBarVisible) {
                var scrollRectY = ClientRectangle.Bottom - horizontalScrollBarHeight;
                var scrollRectWidth = isVScrollBarVisible ? ClientRectangle.Width - verticalScrollBarWidth : ClientRectangle.Width;

                HScrollBar.Bounds = new Rectangle(new Point(ClientRectangle.X, scrollRectY), new Size(scrollRectWidth, horizontalScrollBarHeight));
                // Mirrors the bar within the client area. With X 0, Right 500 and a width of 483,
                // it moves to X 17, clear of the vertical bar on the left.
                if(IsRightToLeft) {
                    HScrollBar.Bounds = new Rectangle(new Point(ClientRectangle.X + ClientRectangle.Right - HScrollBar.Bounds.Right, scrollRectY), new Size(scrollRectWidth, horizontalScrollBarHeight));
                }
                var maximum = htmlElementRect.Width + (isVScrollBarVisible && !VScrollBar.IsOverlapScrollBar ? verticalScrollBarWidth : 0);
                // This keeps the view's distance from the right end. If Maximum shrinks from 1000
                // to 900, a Value of 300 becomes 200.
                if(HScrollBar.Maximum != maximum)
                    HScrollBar.Value -= HScrollBar.Maximum - maximum;
                HScrollBar.Maximum = htmlElementRect.Width + (isVScrollBarVisible && !VScrollBar.IsOverlapScrollBar ? verticalScrollBarWidth : 0);
                // Same adjustment as for the vertical bar, but it keeps the view's right edge
                // fixed when the client width changes.
                if(HScrollBar.LargeChange != ClientRectangle.Width && HScrollBar.Value != 0)
                    HScrollBar.Value += HScrollBar.LargeChange - ClientRectangle.Width;
                HScrollBar.LargeChange = ClientRectangle.Width;
            }
            scrollUpdating = false;
        }

        public void ResetScroll() {
            SetHScrollVisibility(false);
            SetVScrollVisibility(false);
            VScrollBar.Value = 0;
            VScrollBar.Maximum = 0;
            HScrollBar.Value = 0;
            HScrollBar.Maximum = 0;
        }

        /// <summary>
        /// Hiding the bar also zeroes Value and Maximum. Showing it attaches it to the owner's
        /// control the first time and raises it above the content.
        /// </summary>
        public void SetHScrollVisibility(bool value) {
            HScrollBar.SetVisibility(value);
            if(!value) {
                HScrollBar.Value = 0;
                HScrollBar.Maximum = 0;
            }
            if(value) {
                if(HScrollBar.Parent == null)
                    HScrollBar.Parent = owner.Control;
                HScrollBar.BringToFront();
            }
        }

        public void SetVScrollVisibility(bool value) {
            VScrollBar.SetVisibility(value);
            if(!value) {
                VScrollBar.Value = 0;
                VScrollBar.Maximum = 0;
            }
            if(value) {
                if(VScrollBar.Parent == null)
                    VScrollBar.Parent = owner.Control;
                VScrollBar.BringToFront();
            }
        }

        /// <summary>
        /// Records the new offset every time. It repaints only outside Update and only while the
        /// bar is actually shown.
        /// </summary>
        private void OnVScrollBarValueChanged(object sender, EventArgs e) {
            if(IsDisposing)
                return;
            ScrollVOffset = VScrollBar.Value;
            if(!scrollUpdating && VScrollBar.ActualVisible)
                this.Refresh();
        }
        private void OnHScrollBarValueChanged(object sender, EventArgs e) {
            if(IsDisposing)
                return;
            ScrollHOffset = HScrollBar.Value;
            if(!scrollUpdating && HScrollBar.ActualVisible)
                this.Refresh();
        }

        public void OnMouseHWheel(int delta) { }

        public void UpdateMode() {
            if(IsDisposing)
                return;
            ApplyScrollUIMode();
        }
        void ApplyScrollUIMode() {
            ScrollBarBase.ApplyUIMode(HScrollBar);
            ScrollBarBase.ApplyUIMode(VScrollBar);
        }

        /// <summary>
        /// The wheel scrolls the vertical bar only, and it does so through animation.
        /// </summary>
        public void OnMouseWheel(int delta) {
            if(IsDisposing)
                return;
            AnimateScroll(delta);
        }

        /// <summary>
        /// While an animation runs, a wheel step in the same direction as the remaining travel
        /// extends the target; an opposite step restarts from the current Value. For example, at
        /// 100 while heading to 160, +40 gives 200 and -40 gives 60.
        /// </summary>
        void AnimateScroll(int distance) {
            int current = VScrollBar.Value;
            if(!ScrollAnimator.Animating) {
                toValue = current + distance;
            }
            else
                if(Math.Sign(distance) == Math.Sign(toValue - current)) {
                    toValue += distance;
                }
                else {
                    toValue = current + distance;
                }
            // Small steps animate with a shorter duration coefficient than large ones.
            float durationCoefficient = Math.Abs(distance) < 30 ? 0.15f : 0.25f;
            // Caps the target at Maximum minus LargeChange, the last Value that still fills the
            // view.
            toValue = toValue > VScrollBar.Maximum - VScrollBar.LargeChange ? VScrollBar.Maximum - VScrollBar.LargeChange : toValue;
            ScrollAnimator.Scroll(current, toValue, durationCoefficient, true);
        }
        public void NotifyScrollBar(ScrollNotifyAction action) {
            if(IsDisposing)
                return;
            // During a left-button drag, touch-scroll rendering on both bars stays locked while
            // they process the action. The finally block unlocks them even if OnAction throws.
            if(action == ScrollNotifyAction.LeftMouseMove) {
                VScrollBar.LockTouchScrollRender();
                HScrollBar.LockTouchScrollRender();
                try {
                    VScrollBar.OnAction(action);
                    HScrollBar.OnAction(action);
                }
                finally {
                    VScrollBar.UnlockTouchScrollRender();
                    HScrollBar.UnlockTouchScrollRender();
                }
                return;
            }
            this.VScrollBar.OnAction(action);
            this.HScrollBar.OnAction(action);
        }
        public void ApplyScrollOffset(GraphicsCache cache) {
            if(IsDisposing)
                return;
            // Prepends a negative translation so that content drawn in content coordinates appears
            // shifted by the current scroll position.
            cache.TranslateTransform(-ScrollHOffset, -ScrollVOffset, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        }

        /// <summary>
        /// Update forces an immediate repaint rather than waiting for the queued invalidation.
        /// </summary>
        private void Refresh() {
            owner.Handler.OnScroll();
            owner.Control.Invalidate();
            owner.Control.Update();
        }

        /// <summary>
        /// The edges are tested in the order left, right, top, bottom, and the first match wins, so
        /// a corner point scrolls horizontally. A point outside every edge band stops auto-scroll.
        /// </summary>
        public void RunAutoScroll(Point cursorPoint) {
            if(IsInsideLeftScrollArea(cursorPoint)) {
                RunTimer(new MethodInvoker(ScrollHorizontal), AutoScrollDirection.Left);
            } else if(IsInsideRightScrollArea(cursorPoint)) {
                RunTimer(new MethodInvoker(ScrollHorizontal), AutoScrollDirection.Right);
            } else if(IsInsideTopScrollArea(cursorPoint)) {
                RunTimer(new MethodInvoker(ScrollVertical), AutoScrollDirection.Top);
            } else if(IsInsideBottomScrollArea(cursorPoint)) {
                RunTimer(new MethodInvoker(ScrollVertical), AutoScrollDirection.Bottom);
            } else {
                StopTimer();
            }
        }

        public void SuspendAutoScroll() {
            StopTimer();
        }

        /// <summary>
        /// The band is as tall as the default horizontal scroll bar. Points below the client area
        /// also count, so dragging past the edge keeps scrolling.
        /// </summary>
        bool IsInsideBottomScrollArea(Point point) {
            var scrollAreaHeight = HScrollBar.GetDefaultHorizontalScrollBarHeight();
            Rectangle clientRect = ClientRectangle;
            Rectangle scrollArea = new Rectangle(clientRect.X, clientRect.Bottom - scrollAreaHeight, clientRect.Width, scrollAreaHeight);
            return scrollArea.Contains(point) || point.Y >= scrollArea.Bottom;
        }

        bool IsInsideTopScrollArea(Point point) {
            var scrollAreaHeight = HScrollBar.GetDefaultHorizontalScrollBarHeight();
            Rectangle clientRect = ClientRectangle;
            Rectangle scrollArea = new Rectangle(clientRect.X, clientRect.Y, clientRect.Width, scrollAreaHeight);
            return scrollArea.Contains(point) || point.Y <= scrollArea.Top;
        }

        /// <summary>
        /// The band is as wide as the default vertical scroll bar. Points to the right of the
        /// client area also count.
        /// </summary>
        bool IsInsideRightScrollArea(Point point) {
            var scrollAreaWidth = VScrollBar.GetDefaultVerticalScrollBarWidth();
            Rectangle clientRect = ClientRectangle;
            Rectangle scrollArea = new Rectangle(clientRect.Right - scrollAreaWidth, clientRect.Y, scrollAreaWidth, clientRect.Height);
            return scrollArea.Contains(point) || point.X >= scrollArea.Right;
        }

        bool IsInsideLeftScrollArea(Point point) {
            var scrollAreaWidth = VScrollBar.GetDefaultVerticalScrollBarWidth();
            Rectangle clientRect = ClientRectangle;
            Rectangle scrollArea = new Rectangle(clientRect.X, clientRect.Y, scrollAreaWidth, clientRect.Height);
            return scrollArea.Contains(point) || point.X <= scrollArea.Left;
        }

        /// <summary>
        /// A running timer keeps the scroll method and direction it started with. A new direction
        /// takes effect only after StopTimer has cleared the timer.
        /// </summary>
        void RunTimer(MethodInvoker scroll, AutoScrollDirection direction) {
            if(timer != null && timer.Enabled) {
                return;
            }

            this.scroll = scroll;
            this.direction = direction;
            timer = new Timer();
            timer.Interval = ScrollStep;
            timer.Tick += OnAutoScrollTimerTick;
            timer.Start();
        }

        /// <summary>
        /// Ticks that arrive after StopTimer reset the direction do nothing.
        /// </summary>
        private void OnAutoScrollTimerTick(object sender, EventArgs e) {
            if(direction == AutoScrollDirection.None) {
                return;
            }

            if(scroll == null) {
                return;
            }

            this.scroll();
        }

        /// <summary>
        /// Moves by 40 toward the chosen edge and caps the Value at Maximum minus LargeChange. For
        /// example, with Maximum 1000 and LargeChange 300, a Value of 680 goes to 700, not 720.
        /// </summary>
        void ScrollVertical() {
            if(IsDisposing)
                return;

            var delta = direction == AutoScrollDirection.Top ? -vScrollDelta : vScrollDelta;
            var value = VScrollBar.Value + delta;
            var minVisibleValue = VScrollBar.Minimum - VScrollBar.LargeChange;
            var maxVisibleValue = VScrollBar.Maximum - VScrollBar.LargeChange;
            VScrollBar.Value = Math.Min(Math.Max(minVisibleValue, value), maxVisibleValue);
        }

        void ScrollHorizontal() {
            if(IsDisposing)
                return;
            var delta = direction == AutoScrollDirection.Left ? -hScrollDelta : hScrollDelta;
            var value = HScrollBar.Value + delta;
            var minVisibleValue = HScrollBar.Minimum - HScrollBar.LargeChange;
            var maxVisibleValue = HScrollBar.Maximum - HScrollBar.LargeChange;
            HScrollBar.Value = Math.Min(Math.Max(minVisibleValue, value), maxVisibleValue);
        }

        /// <summary>
        /// Resetting the direction makes any tick already queued a no-op.
        /// </summary>
        void StopTimer() {
            if(timer != null) {
                timer.Dispose();
            }
            timer = null;
            direction = AutoScrollDirection.None;
        }

        /// <summary>
        /// Called by the animator for each frame. Setting Value raises ValueChanged, which updates
        /// ScrollVOffset and repaints.
        /// </summary>
        void ISupportAnimatedScroll.OnScroll(double currentScrollValue) {
            VScrollBar.Value = (int)Math.Round(currentScrollValue);
        }

        void ISupportAnimatedScroll.OnScrollFinish() {
        }

        void ISupportAnimatedScroll.OnScrollStart() {
        }
    }
}
