/*
 * Shows an alert as a borderless tool window whose content comes from an HTML template, with
 * settings copied from an IAlertControl. ShowForm gets the popup's AlertHtmlContentWindow, which
 * sizes itself and looks for a free spot beside other visible alerts in the same corner of the
 * same screen. If there is no room, the alert is handed back to the control as postponed;
 * otherwise it animates in and starts a timer that later animates it out and closes it. A static
 * list that is shared by every window tracks which ones are on screen, and a nested HTML context
 * turns mouse movement into a leave event by polling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraBars.Alerter {

    /// <summary>
    /// Popup side of an HTML alert: it holds the data context, the template and the animation
    /// settings, and it creates and talks to its AlertHtmlContentWindow.
    /// </summary>
    public class AlertHtmlPopup : HtmlContentPopup, IAlertWindow, IAlertAnimationTypeProvider {

        /// <summary>
        /// Point given at construction; the window uses it only to choose which screen to appear
        /// on.
        /// </summary>
        Point initialLocation;
        AlertFormShowingEffect formShowingEffect;
        AlertFormShowingEffect showAnimationType;
        AlertFormShowingEffect hideAnimationType;
        /// <summary>
        /// Holds the owner and location from SetPosponed when the window could not find room, and
        /// is exposed through IAlertWindow.
        /// </summary>
        PostponedArgs postponedArgs;
        bool isDisposed;
        /// <summary>
        /// Kept on the popup so a value set before the window exists can be copied to it in
        /// ShowFormInternal.
        /// </summary>
        bool pinned;

        /// <summary>
        /// Settings are read from the control once, here, so changing the control's effects or
        /// images afterwards does not change a popup that already exists.
        /// </summary>
        public AlertHtmlPopup(Point location, IAlertControl control, object dataContext) {
            UseDirectXPaint = DefaultBoolean.False;
            AlertControl = control;
            DataContext = dataContext;
            HtmlTemplate.Assign(control.CurrentHtmlTemplate);
            HtmlImages = control.HtmlImages;
            FormShowingEffect = control.FormShowingEffect;
            ShowAnimationType = control.ShowAnimationType;
            HideAnimationType = control.HideAnimationType;
            initialLocation = location;
        }

        /// <summary>
        /// Called by the window when no free location exists; the stored owner and location are
        /// what a later retry of the postponed alert would need.
        /// </summary>
        public void SetPosponed(IWin32Window owner, Point location) {
            this.postponedArgs = new PostponedArgs(owner, location);
        }

        #region IAlertWindow

        PostponedArgs IAlertWindow.PostponedArgs {
            get {
                return postponedArgs;
            }
        }

        bool IAlertWindow.IsDisposed {
            get {
                return isDisposed;
            }
        }
        #endregion IAlertWindow

        /// <summary>
        /// The flag is set after the base disposal has run and is reported through
        /// IAlertWindow.IsDisposed.
        /// </summary>
        protected override void OnDisposing() {
            base.OnDisposing();
            isDisposed = true;
        }

        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public static List<AlertHtmlPopup> OpenedPopups {
            get {
                List<AlertHtmlPopup> popups = new List<AlertHtmlPopup>();
                foreach (AlertHtmlContentWindow window in AlertHtmlContentWindow.VisibleWindows) {
                    popups.Add(window.AlertPopup);
                }
                return popups;
            }
        }

        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public static int OpenedPopupCount {
            get {
                return AlertHtmlContentWindow.VisibleWindowsCount;
            }
        }

        /// <summary>
        /// Returns null when DataContext holds something other than an AlertInfo.
        /// </summary>
        public AlertInfo AlertInfo {
            get { return DataContext as AlertInfo; }
            set { DataContext = value; }
        }
        public IAlertControl AlertControl { get; private set; }

        /// <summary>
        /// Window first, then ShowFormInternal: the window must exist before Pinned can be copied
        /// to it and before FormLoad is raised.
        /// </summary>
        public void ShowForm(IWin32Window owner, Point customLocation) {
            ((AlertHtmlContentWindow)GetWindow(owner)).ShowForm(customLocation);
            ShowFormInternal();
        }

        /// <summary>
        /// Copies a Pinned value that may have been set before the window existed, which also sets
        /// the window's auto-hide timer, then raises the control's FormLoad for this popup.
        /// </summary>
        protected internal virtual void ShowFormInternal() {
            if (AlertWindow != null)
                AlertWindow.Pinned = Pinned;
            AlertControl.RaiseFormLoad(this);
        }

        /// <summary>
        /// Passes initialLocation so the new window picks its screen before it is sized or
        /// positioned.
        /// </summary>
        protected override HtmlContentWindow CreateWindow(IWin32Window owner) {
            AlertHtmlContentWindow win = new AlertHtmlContentWindow(this, initialLocation);
            win.Create(owner);
            return win;
        }


        /// <summary>
        /// Returning false keeps the base from hiding the popup; hiding is driven only by the
        /// window's display timer and closing logic.
        /// </summary>
        protected internal override bool CanHideAutomatically() {
            return false;
        }
        /// <summary>
        /// Null while no window has been created.
        /// </summary>
        protected AlertHtmlContentWindow AlertWindow {
            get { return (AlertHtmlContentWindow)Window; }
        }

        /// <summary>
        /// Only a real change is forwarded; the window turns its auto-hide timer off when pinned
        /// and back on when unpinned.
        /// </summary>
        public bool Pinned {
            get { return pinned; }
            set {
                if (value != pinned) {
                    pinned = value;
                    if (AlertWindow != null)
                        AlertWindow.Pinned = value;

                }
            }
        }

        /// <summary>
        /// The three effect properties only store values; the window reads the popup when it picks
        /// an animation through AlertControlHelper.GetActualAnimationType.
        /// </summary>
        public AlertFormShowingEffect FormShowingEffect {
            get {
                return formShowingEffect;
            }
            set {
                if (formShowingEffect == value)
                    return;
                formShowingEffect = value;

            }
        }


        public AlertFormShowingEffect ShowAnimationType {
            get {
                return showAnimationType;
            }
            set {
                if (showAnimationType == value)
                    return;
                showAnimationType = value;

            }
        }

        public AlertFormShowingEffect HideAnimationType {
            get {
                return hideAnimationType;
            }
            set {
                if (hideAnimationType == value)
                    return;
                hideAnimationType = value;

            }
        }


        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public DxHtmlHitInfo GetElementHitInfo(string elementId) {
            // Null when there is no window yet or when no element has that id.
            return AlertWindow?.GetElementHitInfo(elementId);
        }

        /// <summary>
        /// Base customization runs first, then the control receives the root element wrapped with
        /// this popup so its handlers can change the template.
        /// </summary>
        protected override void RaiseCustomizeTemplate(DxHtmlRootElement root) {
            base.RaiseCustomizeTemplate(root);
            AlertControl.RaiseCustomizeHtmlTemplate(new CustomizeAlertHtmlTemplateEventArgs(this, root));
        }

        /// <summary>
        /// Screen window of one alert: it handles sizing, placement, the in and out animations, the
        /// auto-hide countdown and its entry in the shared list of visible alerts.
        /// </summary>
        public class AlertHtmlContentWindow : HtmlContentWindow, ISupportInvalidate, ISupportXtraAnimation {

            /// <summary>
            /// Point.Empty means no custom location, so a custom position of exactly (0,0) is
            /// treated as not given.
            /// </summary>
            Point customLocation;
            bool pinned;
            /// <summary>
            /// True once closing or hiding has started; it stops Close from raising the closing
            /// event a second time.
            /// </summary>
            bool isClosing;
            /// <summary>
            /// True while a bitmap animation is running; DrawCore then skips drawing the live HTML
            /// and shows only the animation frame.
            /// </summary>
            bool animationProgress;

            /// <summary>
            /// Static, so one list holds every visible alert window in the process across all alert
            /// controls; stacking uses it to avoid overlaps.
            /// </summary>
            static List<AlertHtmlContentWindow> visibleWindows;


            /// <summary>
            /// False so showing an alert does not take focus from the active window.
            /// </summary>
            protected override bool ShouldActivateOnShown {
                get {
                    return false;
                }
            }

            /// <summary>
            /// Fixes the target screen from the given point before ShowForm measures against that
            /// screen's working area.
            /// </summary>
            public AlertHtmlContentWindow(AlertHtmlPopup popup, Point location) : this(popup) {
                CurrentScreen = CalcCurrentScreen(location);
            }

            /// <summary>
            /// Auto-hide countdown; its Elapsed handler starts the hiding sequence. The 7000 ms
            /// default is overwritten from the control in the constructor.
            /// </summary>
            protected internal IAnimationTimer windowDisplayTimer = new AnimationTimer();
            int autoFormDelay = 7000;
            /// <summary>
            /// Copies placement, delay and speed from the control, so each window keeps the values
            /// that were current when it was created.
            /// </summary>
            public AlertHtmlContentWindow(AlertHtmlPopup popup) : base(popup) {
                this.FormLocation = AlertControl.FormLocation;
                this.AutoFormDelay = AlertControl.AutoFormDelay;
                this.FormDisplaySpeed = AlertControl.FormDisplaySpeed;
                this.windowDisplayTimer.Elapsed += OnWindowDisplayTimerTick;

            }

            protected override ContentWindowHtmlContext CreateHtmlContext() {
                return new AlertContentWindowHtmlContext(this);
            }
            protected override bool IsToolWindow {
                get {
                    return true;
                }
            }

            /// <summary>
            /// Returns no owner handle, so the alert is not tied to the owner's window.
            /// </summary>
            protected override IntPtr GetOwnerHandle() {
                return IntPtr.Zero;
            }


            public IAlertControl AlertControl {
                get { return AlertPopup.AlertControl; }
            }
            public AlertHtmlPopup AlertPopup {
                get { return (AlertHtmlPopup)Popup; }
            }

            public Point Location {
                get {
                    return Bounds.Location;
                }
                protected set {
                    SetBoundsCore(value.X, value.Y, Bounds.Width, Bounds.Height, BoundsSpecified.Location);
                }
            }

            public Control OwnerControl {
                get {
                    return null;
                }
            }
            #region ISupportXtraAnimation Members

            public bool CanAnimate {
                get {
                    return true;
                }
            }
            #endregion ISupportXtraAnimation Members

            protected internal virtual void StartFormAnimation() {
                CreateWindowAnimation(true);
            }

            /// <summary>
            /// Width comes from GetDesiredWidth; the best height is held between 1 and the screen's
            /// working-area height, e.g. a 2000 px layout on a 1040 px working area gets 1040. If a
            /// location is found the window moves there and animates in; otherwise the popup is
            /// recorded as postponed and given back to the control.
            /// </summary>
            public void ShowForm(Point customLocation) {
                if (customLocation != Point.Empty) {
                    this.customLocation = customLocation;
                }
                int width = GetDesiredWidth();
                Size bestSize = CalcBestSize(width);

                this.Size = new Size(Math.Max(bestSize.Width, 1),
                Math.Min(Math.Max(bestSize.Height, 1), CurrentScreen.WorkingArea.Height));

                Point location = Point.Empty;
                if (CalcAlertFormLocation(out location)) {
                    Location = location;
                    StartFormAnimation();
                }
                else {
                    AlertPopup.SetPosponed(CheckOwner(), customLocation);
                    AlertControl.PostponeAlert(AlertPopup);
                }
            }

            /// <summary>
            /// Returns null for a zero-sized window so no animation starts. Otherwise it snapshots
            /// the current content into a bitmap and sets animationProgress, so later paints show
            /// the animation instead of the live HTML.
            /// </summary>
            Bitmap InitAnimation(Size size) {
                if (size.Width == 0 || size.Height == 0)
                    return null;
                Bitmap image = new Bitmap(this.Size.Width, this.Size.Height);
                using (Graphics g = Graphics.FromImage(image)) {
                    DrawToBackBufferCore(g);
                }
                this.animationProgress = true;
                return image;
            }


            /// <summary>
            /// After appearing, the full content is repainted and the countdown starts at
            /// AutoFormDelay; after disappearing, base.Close is called directly so the overridden
            /// Close does not raise the closing event again.
            /// </summary>
            void HandleAnimationFinish(bool appearing) {
                if (appearing) {
                    base.Invalidate();
                    windowDisplayTimer.Interval = AutoFormDelay;
                    windowDisplayTimer.Enabled = true;
                }
                else {
                    base.Close();
                }
            }

            /// <summary>
            /// Called by XtraAnimator when an animation ends; it clears animationProgress and reads
            /// the direction from Growing for resize animations or from FadeIn for spline fades.
            /// </summary>
            object WindowAnimationCallback(BaseAnimationInfo animationInfo) {
                animationProgress = false;
                BitmapResizeAnimationInfo resizeInfo = animationInfo as BitmapResizeAnimationInfo;
                BitmapSplineFadeAnimationInfo splineFadeInfo = animationInfo as BitmapSplineFadeAnimationInfo;
                if (resizeInfo != null) {
                    HandleAnimationFinish(resizeInfo.Growing);
                }
                else if (splineFadeInfo != null) {
                    HandleAnimationFinish(splineFadeInfo.FadeIn);
                }
                return null;
            }

            [Browsable(false)]
            public AlertFormDisplaySpeed FormDisplaySpeed { get; set; }
            [Browsable(false)]
            public int AutoFormDelay {
                get { return autoFormDelay; }
                set { autoFormDelay = value; }
            }

            /// <summary>
            /// With no effect, the finish step runs at once: the countdown starts, or the window
            /// closes. Otherwise the snapshot is passed to the animator method that matches the
            /// effect, and move and slide animations get an anchor side from the effect and
            /// FormLocation. When appearing, Show runs last, so the animation is already registered
            /// when the window first paints.
            /// </summary>
            void CreateWindowAnimation(bool appearing) {

                AlertFormShowingEffect animationType = AlertControlHelper.GetActualAnimationType(AlertPopup, appearing);

                if (animationType == AlertFormShowingEffect.None) {
                    HandleAnimationFinish(appearing);
                }
                else {
                    Bitmap image = InitAnimation(this.Size);
                    if (image != null) {
                        if (animationType == AlertFormShowingEffect.Reveal)
                            XtraAnimator.Current.AddBitmapRevealAnimation(
                            this, ViewInfo, AlertControlHelper.GetAnimationTime(FormDisplaySpeed), WindowAnimationCallback,
                            new Rectangle(Point.Empty, this.Size), image, appearing);
                        else if (animationType == AlertFormShowingEffect.FadeIn)
                            XtraAnimator.Current.AddBitmapSplineFadeAnimation(this, ViewInfo, AlertControlHelper.GetAnimationTime(FormDisplaySpeed), WindowAnimationCallback,
                            new Rectangle(Point.Empty, this.Size), image, appearing);
                        else
                        if (animationType == AlertFormShowingEffect.MoveHorizontal || animationType == AlertFormShowingEffect.MoveVertical)
                            XtraAnimator.Current.AddBitmapMoveAnimation(
                            this, ViewInfo, AlertControlHelper.GetAnimationTime(FormDisplaySpeed), WindowAnimationCallback,
                            new Rectangle(Point.Empty, this.Size), image, appearing, AlertControlHelper.GetAnchorSide(animationType, FormLocation));
                        else
                        if (animationType == AlertFormShowingEffect.SlideHorizontal || animationType == AlertFormShowingEffect.SlideVertical)
                            XtraAnimator.Current.AddBitmapSlideAnimation(this, ViewInfo, AlertControlHelper.GetAnimationTime(FormDisplaySpeed), WindowAnimationCallback,
                            new Rectangle(Point.Empty, this.Size), image, appearing, AlertControlHelper.GetAnchorSide(animationType, FormLocation));
                    }
                }
                if (appearing) {
                    Show(new Rectangle(Location, this.Size));
                }
            }
            /// <summary>
            /// Returns true when a FormClosing handler set Cancel, which means the close is vetoed.
            /// </summary>
            bool GetRaiseFormClosingEvent(AlertFormCloseReason reason) {
                AlertFormClosingEventArgs e = new AlertFormClosingEventArgs(AlertPopup, reason);
                if (AlertPopup.AlertControl != null)
                    AlertPopup.AlertControl.RaiseFormClosing(e);
                return e.Cancel;
            }

            /// <summary>
            /// A pinned alert ignores the timeout. If a handler cancels the TimeUp close, the
            /// window stays and the timer is left as it was; otherwise the timer stops and the hide
            /// animation runs, and its end closes the window.
            /// </summary>
            protected internal virtual void StartHidingAnimation() {
                if (!Pinned) {
                    if (GetRaiseFormClosingEvent(AlertFormCloseReason.TimeUp)) {
                        isClosing = false;
                        return;
                    }
                    isClosing = true;
                    windowDisplayTimer.Enabled = false;
                    CreateWindowAnimation(false);
                }
            }

            void OnWindowDisplayTimerTick(object sender, EventArgs e) {
                StartHidingAnimation();
            }

            /// <summary>
            /// Used only on a user close, where the timer is disposed as well as stopped.
            /// </summary>
            void StopTimer() {
                if (windowDisplayTimer != null) {
                    windowDisplayTimer.Stop();
                    windowDisplayTimer.Dispose();
                }
            }

            /// <summary>
            /// Ignored while a close or a hide is already running. A handler can veto the
            /// UserClosing close; if it does not, the timer is released before the base close.
            /// </summary>
            public override void Close() {
                if (!isClosing) {
                    if (GetRaiseFormClosingEvent(AlertFormCloseReason.UserClosing)) {
                        isClosing = false;
                        return;
                    }
                    isClosing = true;
                    StopTimer();
                    base.Close();
                }
            }

            /// <summary>
            /// Layout is calculated on every paint, even during animation, so ViewInfo stays
            /// current; any bitmap animation registered for this window is drawn on top.
            /// </summary>
            protected override void DrawCore(GraphicsCache cache) {
                using (var g = new GraphicsCacheDxHtmlWrapper(cache, LookAndFeel)) {
                    ViewInfo.Calculate(g);
                    if (!animationProgress)
                        ViewInfo.Root.Draw(g);
                }
                BaseAnimationInfo info = XtraAnimator.Current.Get(this, ViewInfo);
                if (info != null) {
                    BitmapBaseAnimationInfo animationInfo = info as BitmapBaseAnimationInfo;
                    if (animationInfo != null)
                        animationInfo.Draw(cache);
                }
            }

            /// <summary>
            /// The value -1 marks that no handler chose a width, and the window's current width is
            /// used instead.
            /// </summary>
            int GetDesiredWidth() {
                int desiredWidth = -1;
                var args = new AlertFormWidthEventArgs();
                if (AlertControl != null) desiredWidth = AlertControl.RaiseGetDesiredAlertFormWidth(args);
                if (desiredWidth == -1) desiredWidth = Size.Width;
                return desiredWidth;
            }

            /// <summary>
            /// A custom location is used as given. Otherwise the bounds of the other visible
            /// windows in the same corner and on the same screen are passed as occupied areas, and
            /// a false result means there is no room, which leads to postponing.
            /// </summary>
            bool CalcAlertFormLocation(out Point location) {
                if (customLocation != Point.Empty) {
                    location = customLocation;
                    return true;
                }
                else {

                    return AlertControlHelper.CalcAlertFormLocation(
                       VisibleWindows.FindAll(w => w != null && w != this && w.FormLocation == FormLocation && w.CurrentScreen.Equals(CurrentScreen)).Select(w => w.Bounds).ToList(), CurrentScreen,
                       this.IsTopForm, this.IsLeftForm, this.Size, out location);
                }
            }
            /// <summary>
            /// The Contains check keeps a window from being listed twice if it is shown again.
            /// </summary>
            protected override void OnShown() {
                base.OnShown();
                if (!VisibleWindows.Contains(this))
                    VisibleWindows.Add(this);
            }
            /// <summary>
            /// Hiding frees this window's slot so the next alert can be stacked there.
            /// </summary>
            protected override void OnHidden() {
                base.OnHidden();
                if (VisibleWindows.Contains(this))
                    VisibleWindows.Remove(this);
            }
            /// <summary>
            /// Also removes the entry here, because a window whose handle is destroyed without
            /// being hidden would otherwise stay in the list and block its slot.
            /// </summary>
            public override void DestroyHandle() {
                base.DestroyHandle();
                if (VisibleWindows.Contains(this))
                    VisibleWindows.Remove(this);
            }
            /// <summary>
            /// Created on first use.
            /// </summary>
            internal static List<AlertHtmlContentWindow> VisibleWindows {
                get {
                    if (visibleWindows == null)
                        visibleWindows = new List<AlertHtmlContentWindow>();
                    return visibleWindows;
                }
            }

            internal static int VisibleWindowsCount {
                get {
                    return VisibleWindows.Count;
                }
            }

            /// <summary>
            /// Top and left flags decide which screen edge and side stacking starts from;
            /// BottomRight, for example, gives false for both.
            /// </summary>
            internal bool IsTopForm {
                get { return FormLocation == AlertFormLocation.TopLeft || FormLocation == AlertFormLocation.TopRight; }
            }
            internal bool IsLeftForm {
                get { return FormLocation == AlertFormLocation.TopLeft || FormLocation == AlertFormLocation.BottomLeft; }
            }
            public AlertFormLocation FormLocation { get; set; }
            Screen CurrentScreen { get; set; }

            /// <summary>
            /// Uses the control's AlwaysShowOnMainDisplay setting together with the given point to
            /// choose the screen.
            /// </summary>
            protected virtual Screen CalcCurrentScreen(Point location) {
                return AlertControlHelper.CalcCurrentScreen(AlertControl.AlwaysShowOnMainDisplay, location);
            }

            /// <summary>
            /// The empty body keeps the base reaction to deactivation from running, so the alert
            /// stays up when it loses activation.
            /// </summary>
            protected override void OnDeativate() {
            }
            #region ISupportInvalidate Members

            /// <summary>
            /// Maps 0..1 onto the byte Alpha after clamping out-of-range input. For example, 0.5
            /// gives 127 after truncation and reads back as about 0.498; Update repaints at once.
            /// </summary>
            public double Opacity {
                get {
                    return ((double)Alpha) / 255;
                }
                set {
                    double newOpacity = value;
                    if (newOpacity < 0) newOpacity = 0;
                    if (newOpacity > 1) newOpacity = 1;
                    this.Alpha = (byte)(newOpacity * 255);
                    Update();
                }
            }
            public double DefaultOpacity {
                get {
                    return 1d;
                }
            }

            /// <summary>
            /// Width, Height, Left and Top each pass only their own BoundsSpecified flag, so the
            /// other bounds are kept as they are.
            /// </summary>
            public int Width {
                get { return Bounds.Width; }
                set {
                    SetBoundsCore(Bounds.X, Bounds.Y, value, Bounds.Height, BoundsSpecified.Width);
                }
            }
            public int Height {
                get { return Bounds.Height; }
                set {
                    SetBoundsCore(Bounds.X, Bounds.Y, Bounds.Width, value, BoundsSpecified.Height);
                }
            }
            public int Left {
                get { return Bounds.X; }
                set {
                    SetBoundsCore(value, Bounds.Y, Bounds.Width, Bounds.Height, BoundsSpecified.X);
                }
            }

            public int Top {
                get { return Bounds.Y; }
                set {
                    SetBoundsCore(Bounds.X, value, Bounds.Width, Bounds.Height, BoundsSpecified.Y);
                }
            }

            /// <summary>
            /// BoundsSpecified.Location combines X and Y, so a change to either one triggers a
            /// repaint; a change to size alone does not repaint here.
            /// </summary>
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
                base.SetBoundsCore(x, y, width, height, specified);
                if ((specified & BoundsSpecified.Location) != 0)
                    Invalidate();
            }

            /// <summary>
            /// Unsubscribes before disposing so a late tick cannot start hiding on a disposed
            /// window; the HTML context's timer is released too.
            /// </summary>
            protected override void OnDisposing() {
                base.OnDisposing();
                this.windowDisplayTimer.Elapsed -= OnWindowDisplayTimerTick;
                this.windowDisplayTimer.Dispose();
                if (this.AlertHtmlContext != null) this.AlertHtmlContext.Dispose();
            }
            #endregion

            AlertContentWindowHtmlContext AlertHtmlContext {
                get { return (AlertContentWindowHtmlContext)((IHtmlContentControl)this).Context; }
            }

            /// <summary>
            /// Pinning disables the countdown and unpinning enables it again; setting the same
            /// value does nothing.
            /// </summary>
            internal bool Pinned {
                get { return pinned; }
                set {
                    if (value == pinned) return;
                    pinned = value;
                    windowDisplayTimer.Enabled = !pinned;
                }
            }
            /// <summary>
            /// Stops any running animation and shows the live content again, restarts the countdown
            /// from the full AutoFormDelay and clears isClosing so that a hide in progress is
            /// dropped.
            /// </summary>
            internal override void PostponeAutoHiding() {
                animationProgress = false;
                Invalidate();
                XtraAnimator.RemoveObject(this, ViewInfo);
                windowDisplayTimer.Interval = AutoFormDelay;
                windowDisplayTimer.Stop();
                windowDisplayTimer.Start();
                isClosing = false;
            }

            /// <summary>
            /// Builds hit info for an element found by id, without a mouse point; it returns null
            /// when there is no layout or no such element.
            /// </summary>
            internal DxHtmlHitInfo GetElementHitInfo(string elementId) {
                DxHtmlElement element = ViewInfo?.Root?.FindElementById(elementId);
                if (element == null)
                    return null;
                return new DxHtmlHitInfo(ViewInfo.Root, element, Point.Empty);
            }
            #region ISupportInvalidate Members

            void ISupportInvalidate.Invalidate() {
                Invalidate();
            }
            #endregion
        }

        /// <summary>
        /// HTML event context for an alert window: it raises element clicks on the control, can
        /// close the alert on click and detects the mouse leaving by polling.
        /// </summary>
        public class AlertContentWindowHtmlContext : ContentWindowHtmlContext, IDisposable {
            /// <summary>
            /// Polling timer that starts on mouse-over and stops once the cursor is outside the
            /// window.
            /// </summary>
            System.Windows.Forms.Timer mouseLeaveTimer;

            public AlertContentWindowHtmlContext(AlertHtmlContentWindow window) : base(window) {
                mouseLeaveTimer = new System.Windows.Forms.Timer();
                mouseLeaveTimer.Interval = 100;
                mouseLeaveTimer.Tick += MouseOutTimer_Tick;
            }

            AlertHtmlContentWindow AlertWindow {
                get { return (AlertHtmlContentWindow)Window; }
            }
            /// <summary>
            /// The cast holds because CreateMouseEventArgs always creates
            /// AlertHtmlElementMouseEventArgs. The control's click handlers run before the popup is
            /// closed when AutoCloseFormOnClick is set.
            /// </summary>
            protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
                AlertHtmlElementMouseEventArgs am_e = (AlertHtmlElementMouseEventArgs)e;
                base.RaiseMouseClickCore(e);
                if (AlertWindow != null) {
                    AlertWindow.AlertControl.RaiseHtmlElementClick(am_e);
                    if (am_e.HtmlPopup.AlertInfo != null && am_e.HtmlPopup.AlertInfo.AutoCloseFormOnClick)
                        AlertWindow.AlertPopup.Close();
                }
            }

            protected override DxHtmlElementMouseEventArgs CreateMouseEventArgs(DxHtmlHitInfo hitInfo, MouseEventArgs e) {
                return new AlertHtmlElementMouseEventArgs(AlertWindow.AlertPopup, hitInfo, e);
            }

            /// <summary>
            /// Each mouse-over restarts the 100 ms polling, so leaving is checked only after the
            /// pointer has been over an element.
            /// </summary>
            protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
                base.RaiseMouseOverCore(e);
                mouseLeaveTimer.Stop();
                mouseLeaveTimer.Start();
            }
            /// <summary>
            /// Does only the base handling; leaving the whole window is found by the timer rather
            /// than by element mouse-out.
            /// </summary>
            protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
                base.RaiseMouseOutCore(e);
            }

            /// <summary>
            /// While the cursor is inside the window bounds the timer keeps running; the first tick
            /// that finds it outside raises OnMouseLeave once and stops polling.
            /// </summary>
            private void MouseOutTimer_Tick(object sender, EventArgs e) {
                if (AlertWindow != null) {
                    if (!AlertWindow.Bounds.Contains(Cursor.Position)) {
                        OnMouseLeave();
                        mouseLeaveTimer.Stop();
                    }
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Detaches the handler before disposing the timer so no tick arrives after disposal.
            /// </summary>
            public void Dispose() {
                if (mouseLeaveTimer != null) {
                    mouseLeaveTimer.Stop();
                    mouseLeaveTimer.Tick -= MouseOutTimer_Tick;
                    mouseLeaveTimer.Dispose();
                }
            }
            #endregion
        }
    }
}
