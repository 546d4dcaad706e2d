/*
 * Shows a flyout popup beside a selected guide element of an adorner manager and paints a dimming
 * layer over the manager's area that leaves the guide regions uncovered. Show and update requests
 * first check that the guide has view info, has its flyout enabled and lies inside the manager
 * bounds. They then ask the manager for a content control through an event and copy the guide's
 * flyout properties into one shared options object. A single lazily created GuideForm hosts the
 * content, picks the beak side, sizes, positions and shapes its window from those options. A
 * painter and a fade animation provider read the same form and options.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Win;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Interfaces;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;

namespace CYMENEX.Utils.VisualEffects {
    internal class GuideAssistant : IDisposable {
        /// <summary>
        /// Cleared by Dispose; the form copies it into its own field once, when it is constructed.
        /// </summary>
        internal IAdornerUIManagerInternal managerCore;
        /// <summary>
        /// Merged with the manager's "Layer" appearance on every Paint call, so it accumulates
        /// across calls.
        /// </summary>
        AppearanceObject paintAppearanceCore;
        internal GuideForm formCore;
        /// <summary>
        /// The control that the QueryGuideFlyoutControl handler supplied; null when the handler
        /// supplied none or after unregistering.
        /// </summary>
        Control contentCore;
        GuideFormOptions optionsCore;
        /// <summary>
        /// Makes Dispose do its work only once.
        /// </summary>
        bool isDisposingCore;
        /// <summary>
        /// Blocks a nested ShowGuideForm call while a show is already in progress.
        /// </summary>
        bool isShowing;

        public GuideAssistant(IAdornerUIManagerInternal manager) {
            this.paintAppearanceCore = CreateAppearance();
            this.optionsCore = new GuideFormOptions();
            this.managerCore = manager;
        }
        AppearanceObject CreateAppearance() {
            return new AppearanceObject();
        }
        /// <summary>
        /// Every guide region is excluded from the clip before the background is drawn, so the
        /// layer covers the client bounds with holes over the guides. The graphics state is saved
        /// first and restored afterwards, so the clip changes do not affect later painting on the
        /// same Graphics.
        /// </summary>
        public void Paint(AdornerUILayerInfoArgs e) {
            AssignAppearance();
            GraphicsState state = e.Graphics.Save();
            foreach(Rectangle r in e.Regions) {
                e.Graphics.ExcludeClip(r);
            }
            paintAppearanceCore.DrawBackground(e.Cache, e.ClientBounds);
            e.Graphics.Restore(state);
        }
        /// <summary>
        /// Does nothing while the flyout is already visible; UpdateFlyoutPanel is the path for
        /// changing a visible flyout.
        /// </summary>
        public void ShowFlyoutPanel(Guide selectedGuide) {
            if(IsShown || !CheckGuide(selectedGuide)) return;
            ShowCore(selectedGuide);
        }
        public void HideFlyoutPanel() {
            if(!IsShown) return;
            // The content is detached before the window hides, so the handler's control is no
            // longer a child of the form.
            UnregisterContentControl();
            formCore.HideToolWindow(true);
        }
        /// <summary>
        /// A guide that no longer qualifies hides the flyout. A hidden flyout is shown in full,
        /// which queries content again. A visible one only gets new options and a new layout, and
        /// its content control stays as it was, even when a different guide is passed.
        /// </summary>
        public void UpdateFlyoutPanel(Guide selectedGuide) {
            if(!CheckGuide(selectedGuide)) {
                HideFlyoutPanel();
                return;
            }
            if(!IsShown) ShowCore(selectedGuide);
            else {
                AssignProperties(selectedGuide.Properties);
                formCore.UpdateForm(CalcIndicationArea(selectedGuide));
            }
        }
        /// <summary>
        /// False until the first show creates the form.
        /// </summary>
        public bool IsShown { get { return formCore != null && formCore.IsShown; } }
        /// <summary>
        /// contentCore is cleared here, so the next show queries the handler again instead of
        /// reusing the old control.
        /// </summary>
        protected void UnregisterContentControl() {
            if(formCore == null) return;
            if(contentCore == null) return;
            formCore.ResetContent();
            contentCore = null;
        }
        /// <summary>
        /// ShowCore calls this right after UnregisterContentControl, so when the handler leaves
        /// Control null, contentCore stays null and the form gets no new content.
        /// </summary>
        protected void RegisterContentControl(Guide selectedGuide) {
            QueryGuideFlyoutControlEventArgs guideContentArgs = new QueryGuideFlyoutControlEventArgs(selectedGuide);
            managerCore.RaiseQueryGuideFlyoutControl(guideContentArgs);
            if(guideContentArgs.Control == null) return;
            contentCore = guideContentArgs.Control;
        }
        /// <summary>
        /// The order matters: content must be registered before ShowGuideForm hands it to
        /// SetContent, and options must be assigned before UpdateForm reads the offset, beak side
        /// and border thickness.
        /// </summary>
        protected void ShowCore(Guide selectedGuide) {
            UnregisterContentControl();
            RegisterContentControl(selectedGuide);
            AssignProperties(selectedGuide.Properties);
            ShowGuideForm(selectedGuide);
        }
        void ShowGuideForm(Guide guide) {
            if(isShowing)
                return;
            isShowing = true;
            // The form is created once and reused for later shows until the assistant is disposed.
            if(formCore == null) {
                formCore = new GuideForm(this);
            }
            formCore.SetContent(contentCore);
            formCore.UpdateForm(CalcIndicationArea(guide));
            formCore.ShowToolWindow(true);
            isShowing = false;
        }
        /// <summary>
        /// Used as the layer color when the combined appearance has no back color; alpha 90 makes
        /// it a partly transparent black.
        /// </summary>
        internal static Color backColor = Color.FromArgb(90, Color.Black);
        internal static Color borderColor = Color.FromArgb(255, 255, 222, 0);
        /// <summary>
        /// Null guides, guides without view info and guides with the flyout disabled are rejected
        /// before the geometric check.
        /// </summary>
        protected bool CheckGuide(Guide selectedGuide) {
            if(selectedGuide == null || ((IAdornerElement)selectedGuide).ViewInfo == null) return false;
            if(!selectedGuide.Properties.IsFlyoutPanelEnabled) return false;
            return CheckBounds(selectedGuide);
        }
        /// <summary>
        /// Properties that are being disposed are ignored, so the options keep their previous
        /// values. Outer-click closing is always switched off, whatever the properties say.
        /// </summary>
        protected void AssignProperties(GuideDefaultProperties properties) {
            if(properties == null) return;
            if(properties.IsDisposing) return;
            optionsCore.backColor = properties.ActualFlyoutBackColor;
            optionsCore.beakLocation = properties.ActualFlyoutLocation;
            optionsCore.flyoutOffset = properties.ActualFlyoutOffset;
            optionsCore.borderColor = properties.ActualFlyoutBorderColor;
            optionsCore.borderThickness = properties.ActualBorderThickness;
            optionsCore.closeOnOuterClick = false;
            optionsCore.opacity = properties.ActualFlyoutOpacity;
        }
        protected void AssignAppearance() {
            // When the manager returns no appearance, the previously combined values stay and no
            // fallback color is applied.
            AppearanceObject app = this.managerCore.GetAppearance(typeof(Guide), "Layer");
            if(app == null) return;
            AppearanceHelper.Combine(paintAppearanceCore, new AppearanceObject[] { app });
            if(paintAppearanceCore.BackColor.IsEmpty) paintAppearanceCore.BackColor = GuideAssistant.backColor;
        }
        /// <summary>
        /// Picks the midpoint of the target edge on the side where the flyout will appear and
        /// clamps it toward the manager bounds on one axis. For example, with manager bounds
        /// (100,200,800,600) and element view bounds (10,20,50,30), the area is (110,220,50,30).
        /// For Left this gives point (max(100,110), (250+220)/2) = (110,235), which lies inside the
        /// manager bounds, so the result is true. An area with zero or negative width or height is
        /// rejected before this.
        /// </summary>
        bool CheckBounds(Guide selectedGuide) {
            Rectangle screenBounds = CalcIndicationArea(selectedGuide);
            if(screenBounds.Width <= 0 || screenBounds.Height <= 0) return false;
            Point point = Point.Empty;
            switch (selectedGuide.Properties.ActualFlyoutLocation) {
                case GuideFlyoutLocation.Left:
                    point = new Point(Math.Max(managerCore.Bounds.X, screenBounds.X), (screenBounds.Bottom + screenBounds.Y) / 2);
                    break;
                case GuideFlyoutLocation.Right:
                    point = new Point(Math.Min(managerCore.Bounds.Right - 1, screenBounds.Right - 1), (screenBounds.Bottom + screenBounds.Y) / 2);
                    break;
                case GuideFlyoutLocation.Top:
                    point = new Point((screenBounds.X + screenBounds.Right) / 2, Math.Max(managerCore.Bounds.Y, screenBounds.Y));
                    break;
                default:
                    //bottom
                    point = new Point((screenBounds.X + screenBounds.Right) / 2, Math.Min(managerCore.Bounds.Bottom - 1, screenBounds.Bottom - 1));
                    break;
            }
            return managerCore.Bounds.Contains(point);
        }
        /// <summary>
        /// Shifts the element's view-info bounds by the manager's location, so the result is in the
        /// same coordinate space as managerCore.Bounds. Rectangle is a struct, so only the local
        /// copy is offset.
        /// </summary>
        Rectangle CalcIndicationArea(IAdornerElementInternal element) {
            Point offset = managerCore.Bounds.Location;
            Rectangle result = element.ViewInfo.Bounds;
            result.Offset(offset);
            return result;
        }
        #region IDisposable implementation
        void IDisposable.Dispose() {
            if(!isDisposingCore) {
                isDisposingCore = true;
                this.managerCore = null;
                DisposeHelper.Dispose(ref paintAppearanceCore);
                DisposeHelper.Dispose(ref formCore);
            }
        }
        #endregion

        /// <summary>
        /// A plain field holder that AssignProperties fills and that the form and painter read. The
        /// animation type is set to Fade in the constructor and nothing shown changes it.
        /// </summary>
        class GuideFormOptions : BaseOptions {
            internal Color backColor;
            internal Color borderColor;
            internal int borderThickness;
            internal GuideFlyoutLocation beakLocation;
            internal Point flyoutOffset;
            internal bool closeOnOuterClick;
            internal double opacity;

            internal PopupToolWindowAnimation animationType;
            public GuideFormOptions() {

                this.animationType = PopupToolWindowAnimation.Fade;
            }
        }

        /// <summary>
        /// The flyout window. An inner XtraUserControl holds the external content, and the window
        /// region is an eight-point polygon that includes a triangular beak pointing at the target.
        /// </summary>
        internal class GuideForm : BasePopupToolWindow, ISupportLookAndFeel, IDisposable {
            internal GuideAssistant assistant;
            IAdornerUIManagerInternal manager;
            /// <summary>
            /// Width is the beak's base length along the form edge and Height is its depth out from
            /// the edge; both are DPI-scaled through BeakSize.
            /// </summary>
            static readonly Size DefaultBeakSize = new Size(20, 10);
            /// <summary>
            /// The content size at the form's current DPI; FormSize is built from it and
            /// DoDpiChange rescales it.
            /// </summary>
            Size DefaultContentSize;
            CYMENEX.XtraEditors.XtraUserControl contentControl; 
            /// <summary>
            /// The content's size and DPI scale as they were when supplied; ResetContent uses them
            /// to return the control to its own scale.
            /// </summary>
            Size saveSizeCore;
            CYMENEX.Utils.DPI.ScaleHelper saveScaleHelperCore;

            /// <summary>
            /// The beak side actually used after any flip away from a screen edge, which can differ
            /// from the configured side.
            /// </summary>
            GuideFlyoutLocation actualBeakLocationCore;
            /// <summary>
            /// Beak tip coordinate in form client pixels along the beak edge: Y for Left and Right,
            /// X for Top and Bottom.
            /// </summary>
            int actualHotPointCore;

            public GuideForm(GuideAssistant assistant)
                : base() {
                // The inner panel is handed to the base window through CreateContentControl, and
                // the external content is added into it rather than into the form.
                this.contentControl = new XtraUserControl();
                this.assistant = assistant;
                manager = assistant.managerCore;
                Controls.Add(contentControl);
                EnsureContentControl();
            }
            #region Content
            /// <summary>
            /// A null content leaves the panel and DefaultContentSize unchanged. When the handle
            /// exists, the content is scaled from its own DPI to the form's. For example, content
            /// made at 96 DPI shown on a 144 DPI form gets factor 1.5, and 200x100 becomes 300x150.
            /// Without a handle the unscaled size is used.
            /// </summary>
            internal void SetContent(Control content) {
                if(content != null) {
                    saveScaleHelperCore = CYMENEX.Utils.DPI.ScaleHelper.CreateScaleHelperByDPI(content);
                    content.Location = Point.Empty;
                    contentControl.Controls.Add(content);
                    saveSizeCore = content.Size;
                    Size scaledSize = saveSizeCore;
                    if (IsHandleCreated){
                        CYMENEX.Utils.DPI.ScaleHelper scale = GetScaleDPI(saveScaleHelperCore, ScaleDPI);
                        if (scale != null){
                            content.Scale(scale.ScaleFactor);
                            scaledSize = scale.ScaleSize(saveSizeCore);
                        }
                            
                    }
                    DefaultContentSize = scaledSize;
                    contentControl.Size = scaledSize;
                }
            }
            /// <summary>
            /// Only the first child is scaled back; Clear removes all of them. The factor is the
            /// inverse of the one in SetContent (form DPI to content DPI), and the saved size is
            /// then assigned directly, so the control returns to exactly its original size.
            /// </summary>
            internal void ResetContent() {
                if(contentControl != null && contentControl.Controls.Count > 0) {
                    Control content = contentControl.Controls[0];
                    contentControl.Controls.Clear();
                    if (IsHandleCreated) {
                        CYMENEX.Utils.DPI.ScaleHelper scale = GetScaleDPI(ScaleDPI, saveScaleHelperCore);
                        if (scale != null){
                            content.Scale(scale.ScaleFactor);
                            content.Size = saveSizeCore;
                        }                       
                    }
                }
            }
            /// <summary>
            /// The panel must not fill the form, because GetPanelLocation offsets it past the
            /// border and the beak.
            /// </summary>
            protected override bool ShouldDockFillContent { get { return false; } }
            #endregion Content
            #region PopupForm overrides
            protected internal override WindowCornerMode GetWindowCornerMode() {
                return WindowCornerMode.DoNotRound;
            }
          
            /// <summary>
            /// The external content is removed from the panel before the panel is disposed, because
            /// disposing a WinForms control also disposes its children.
            /// </summary>
            protected override void Dispose(bool disposing) {
                Visible = false;
                Region = null;
                if (this.contentControl != null) {
                    this.contentControl.Controls.Clear();
                    this.contentControl.Dispose();
                    this.contentControl = null;
                }
                Controls.Clear();
                base.Dispose(disposing);
            }
            /// <summary>
            /// The base call runs first so ScaleDPI already holds the new DPI. The content size is
            /// scaled by new over old: for example 96 to 120 DPI gives 1.25, and 240x160 becomes
            /// 300x200. An unchanged DPI returns early.
            /// </summary>
            protected override void DoDpiChange(int deviceDpiOld, int deviceDpiNew) {
                CYMENEX.Utils.DPI.ScaleHelper oldScaleDPI = ScaleDPI;
                base.DoDpiChange(deviceDpiOld, deviceDpiNew);
                if(oldScaleDPI.ScaleDpi == ScaleDPI.ScaleDpi) return;
                float f = ((float)ScaleDPI.ScaleDpi) / oldScaleDPI.ScaleDpi;
                DefaultContentSize = CYMENEX.Utils.DPI.ScaleHelper.CreateScaleHelper(new SizeF(f, f)).ScaleSize(DefaultContentSize);
            }
            /// <summary>
            /// Returns null when both DPIs are equal, which tells callers to skip scaling;
            /// otherwise it returns a uniform new/old factor.
            /// </summary>
            CYMENEX.Utils.DPI.ScaleHelper GetScaleDPI(CYMENEX.Utils.DPI.ScaleHelper oldScale, CYMENEX.Utils.DPI.ScaleHelper newScale){
                if (oldScale.ScaleDpi == newScale.ScaleDpi) return null;
                float f = ((float)newScale.ScaleDpi) / oldScale.ScaleDpi;
                return CYMENEX.Utils.DPI.ScaleHelper.CreateScaleHelper(new SizeF(f, f));
            }
            /// <summary>
            /// An empty or transparent option color falls back to the look-and-feel's Control
            /// color. BackColor is reassigned on every background paint, so option changes show on
            /// the next paint.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e) {
                Color color = assistant.optionsCore.backColor;
                if(color.IsEmpty || color == Color.Transparent) {
                    color = CYMENEX.LookAndFeel.LookAndFeelHelper.GetSystemColor(this.LookAndFeel, SystemColors.Control);
                }
                this.BackColor = color;
                base.OnPaintBackground(e);
            }
            /// <summary>
            /// The content panel starts inside the border, and is pushed past the beak depth when
            /// the beak sits on the left edge (Right placement) or the top edge (Bottom or default
            /// placement).
            /// </summary>
            Point GetPanelLocation() {
                int borderThickness = BorderThickness;
                switch (actualBeakLocationCore) {
                    case GuideFlyoutLocation.Left:
                    case GuideFlyoutLocation.Top:
                        return new Point(borderThickness, borderThickness);
                    case GuideFlyoutLocation.Right:
                        return new Point(borderThickness + BeakSize.Height, borderThickness);
                    default:
                        return new Point(borderThickness, borderThickness + BeakSize.Height);
                }
            }
            Size BeakSize { get { return ScaleDPI.ScaleSize(DefaultBeakSize); } }

            protected override void OnPaint(PaintEventArgs e) {
                Painter.Draw(e);
            }
            protected override PopupToolWindowAnimationProviderBase CreateAnimationProvider() {
                return new GuideFadeAnimationProvider(this);
            }
            int ActualHotPoint {
                get { return actualHotPointCore; }
                set {
                    if(actualHotPointCore == value) return;
                    actualHotPointCore = value;
                    this.Invalidate();
                }
            }
            /// <summary>
            /// Adds the beak depth to the axis the beak sticks out on and also applies the size to
            /// the form. For example, content 200x100 with border 1 gives FormSize 202x102, and a
            /// Bottom beak of depth 10 makes it 202x112.
            /// </summary>
            protected internal override Size CalcFormSize() {
                Size result = FormSize;
                switch (actualBeakLocationCore) {
                    case GuideFlyoutLocation.Left:
                    case GuideFlyoutLocation.Right:
                        result.Width = result.Width + BeakSize.Height;
                        break;
                    default:
                        result.Height = result.Height + BeakSize.Height;
                        break;
                }
                Size = result;
                return result;
            }
            /// <summary>
            /// The steps depend on each other. The beak side is chosen using the form's size as it
            /// stands before CalcFormSize runs below. Location is computed from the new size. The
            /// hot point needs the new Location, because PointToClient is relative to it. The
            /// region is built last from the final size and hot point.
            /// </summary>
            internal void UpdateForm(Rectangle bounds) {
                int tmpMoveX = ScaleDPI.ScaleHorizontal(assistant.optionsCore.flyoutOffset.X);
                int tmpMoveY = ScaleDPI.ScaleHorizontal(assistant.optionsCore.flyoutOffset.Y);
                bounds.Offset(tmpMoveX, tmpMoveY);
                Rectangle screenBounds = Screen.GetBounds(bounds);
                this.actualBeakLocationCore = CalcBeakLocation(screenBounds, bounds, manager.KeepFlyoutWithinScreenBounds);
                Content.Location = GetPanelLocation();
                CalcFormSize();
                this.Location = CalcLocation(screenBounds, bounds, manager.KeepFlyoutWithinScreenBounds);
                this.ActualHotPoint = CalcActualHotPoint(screenBounds, bounds, manager.KeepFlyoutWithinScreenBounds);
                this.Region = GetRegion(bounds);

            }
            /// <summary>
            /// The tip is the target's center converted to client coordinates. When the centered
            /// position would cross the screen edge, the form was clamped, and the tip is kept at
            /// least half a beak from the form's ends. For example, with a Bottom beak, a target at
            /// X=0 with width 10, a form width of 200 and a screen left of 0: the centered position
            /// is 5-100 &lt; 0, and vhp = 5 is raised to 20/2+1 = 11.
            /// </summary>
            int CalcActualHotPoint(Rectangle screenBounds, Rectangle targetBounds, bool keepWithinScreen) {
                Point tmp = PointToClient(targetBounds.Location);
                int vhp, lhp;
                switch (actualBeakLocationCore) {
                    case GuideFlyoutLocation.Left:
                    case GuideFlyoutLocation.Right:
                        vhp = targetBounds.Height / 2 + tmp.Y;
                        lhp = targetBounds.Y + targetBounds.Height / 2 - Height / 2;
                        if (keepWithinScreen && lhp < screenBounds.Top)
                            return Math.Max(vhp, BeakSize.Width / 2);
                        if (keepWithinScreen && lhp > screenBounds.Bottom - Height)
                            return Math.Min(vhp, Height - BeakSize.Width / 2);
                        return vhp;
                    default:
                        vhp = targetBounds.Width / 2 + tmp.X;
                        lhp = targetBounds.X + targetBounds.Width / 2 - Width / 2;
                        if (keepWithinScreen && lhp < screenBounds.Left)
                            return Math.Max(vhp, BeakSize.Width / 2 + 1);
                        if (keepWithinScreen && lhp > screenBounds.Right - Width)
                            return Math.Min(vhp, Width - BeakSize.Width / 2 - 2);
                        return vhp;
                }
            }
            /// <summary>
            /// Flips to the opposite side once when the form would cross the screen edge; the
            /// opposite side is not checked again. For example, with a Bottom beak, screen bottom
            /// 1080, target bottom 1000 and form height 112: 1080 &lt; 1112, so the result is Top.
            /// Default is treated as Bottom.
            /// </summary>
            GuideFlyoutLocation CalcBeakLocation(Rectangle screenBounds, Rectangle targetBounds, bool keepWithinScreen) {
                GuideFlyoutLocation result = assistant.optionsCore.beakLocation;
                if (keepWithinScreen) {
                    switch (result) {
                        case GuideFlyoutLocation.Default:
                        case GuideFlyoutLocation.Bottom:
                            if (screenBounds.Bottom < targetBounds.Bottom + Height)
                                return GuideFlyoutLocation.Top;
                            break;
                        case GuideFlyoutLocation.Top:
                            if (screenBounds.Top > targetBounds.Top - Height)
                                return GuideFlyoutLocation.Bottom;
                            break;
                        case GuideFlyoutLocation.Left:
                            if (screenBounds.Left > targetBounds.Left - Width)
                                return GuideFlyoutLocation.Right;
                            break;
                        case GuideFlyoutLocation.Right:
                            if (screenBounds.Right < targetBounds.Right + Width)
                                return GuideFlyoutLocation.Left;
                            break;
                    }
                }
                return result;
            }
            /// <summary>
            /// The form is placed against the target edge named by the beak side. Left puts the
            /// form's right edge at the target's left edge. If that leaves the screen, the form is
            /// moved to align with the target's opposite edge, so it overlaps the target.
            /// </summary>
            Point CalcLocation(Rectangle screenBounds, Rectangle targetBounds, bool keepWithinScreen) {
                Point point;
                switch (actualBeakLocationCore) {
                    case GuideFlyoutLocation.Left:
                        point = new Point(targetBounds.X - Width, CalcVerticalHotPoint(screenBounds, targetBounds, keepWithinScreen));
                        if (keepWithinScreen && point.X < screenBounds.Left)
                            point = new Point(targetBounds.Right - Width, point.Y);
                        break;
                    case GuideFlyoutLocation.Right:
                        point = new Point(targetBounds.Right, CalcVerticalHotPoint(screenBounds, targetBounds, keepWithinScreen));
                        if (keepWithinScreen && point.X + Width > screenBounds.Right)
                            point = new Point(targetBounds.Left, point.Y);
                        break;
                    case GuideFlyoutLocation.Top:
                        point = new Point(CalcHorizontalHotPoint(screenBounds, targetBounds, keepWithinScreen), targetBounds.Top - Height);
                        if (keepWithinScreen && point.Y < screenBounds.Top)
                            point = new Point(point.X, targetBounds.Bottom - Height);
                        break;
                    default:
                        point = new Point(CalcHorizontalHotPoint(screenBounds, targetBounds, keepWithinScreen), targetBounds.Bottom);
                        if (keepWithinScreen && point.Y + Height > screenBounds.Bottom)
                            point = new Point(point.X, targetBounds.Top);
                        break;
                }
                return point;
            }
            /// <summary>
            /// Returns the form's left X centered on the target and clamped into the screen. For
            /// example, a target at X=1900 with width 40, a form width of 200 and screen right
            /// 1920: 1920-100 = 1820 exceeds 1920-200, so the result is 1720.
            /// </summary>
            int CalcHorizontalHotPoint(Rectangle screenBounds, Rectangle targetBounds, bool keepWithinScreen) {
                Point tmpPoint = PointToClient(targetBounds.Location);
                int result = targetBounds.X + targetBounds.Width / 2 - Width / 2;
                if (keepWithinScreen) {
                    if (result < screenBounds.Left) {
                        result = screenBounds.Left;
                    }
                    if (result > screenBounds.Right - Width) {
                        result = screenBounds.Right - Width;
                    }
                }
                return result;
            }
            /// <summary>
            /// Returns the vertical counterpart of CalcHorizontalHotPoint: the form's top Y
            /// centered on the target and clamped between the screen top and the bottom minus the
            /// form height.
            /// </summary>
            int CalcVerticalHotPoint(Rectangle screenBounds, Rectangle targetBounds, bool keepWithinScreen) {
                Point tmpPoint = PointToClient(targetBounds.Location);
                int result = targetBounds.Y + targetBounds.Height / 2 - Height / 2;
                if (keepWithinScreen && result < screenBounds.Top)
                    result = screenBounds.Top;
                if (keepWithinScreen && result > screenBounds.Bottom - Height)
                    result = screenBounds.Bottom - Height;
                return result;
            }
            internal bool IsShown { get { return Visible; } }
            #endregion PopupForm overrides
            #region PopupForm virtual functions
            protected internal override PopupToolWindowAnimation AnimationType {
                get {
                    // Falls back to Fade when no options exist.
                    if(assistant.optionsCore == null) return PopupToolWindowAnimation.Fade;
                    return assistant.optionsCore.animationType;
                }
            }
            protected override ToolWindowPainterBase CreatePainter() { return new GuideFormPainter(this); }
            protected internal override PopupToolWindowAnchor AnchorType {
                get {
                    return PopupToolWindowAnchor.Manual;
                }
            }
            protected internal override int HorzIndent { get { return 0; } }
            protected internal override int VertIndent { get { return 0; } }
            protected internal override bool KeepParentFormActive { get { return true; } }
            /// <summary>
            /// The configured thickness scaled to the form's DPI; it sets the content inset and the
            /// form size.
            /// </summary>
            internal int BorderThickness { get { return ScaleDPI.ScaleHLine(assistant.optionsCore.borderThickness); } }
            /// <summary>
            /// Content size plus a border on each side; an empty size when the base window has no
            /// content control.
            /// </summary>
            protected internal override Size FormSize {
                get {
                    if(Content == null) return Size.Empty;
                    var size = DefaultContentSize;
                    return new Size(size.Width + 2 * BorderThickness, size.Height + 2 * BorderThickness);
                }
            }
            protected internal override Control OwnerControl { get { return manager.Owner; } }
            protected internal override ISupportLookAndFeel LookAndFeelProvider { get { return this; } }
            protected internal override Point FormLocation { get { return Location; } }
            protected internal override bool SyncLocationWithOwner { get { return true; } }
            protected internal override Control MessageRoutingTarget { get { return null; } }
            protected internal override Control CreateContentControl() { return this.contentControl; }
            #endregion PopupForm virtual functions
            #region GraphicsForm lookers
            internal Region GetRegion(Rectangle bounds) {
                // Closes an eight-point polygon made of one start point and seven lines over the
                // form's own rectangle, so the window shape includes the beak. Offset 1 puts the
                // right and bottom edges one pixel beyond the outline that the painter draws with
                // offset 0.
                return new Region(new GraphicsPath(GetRegionPoints(1, new Rectangle(Point.Empty, Size)), new byte[]{(byte) PathPointType.Start,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line}));
            }
            /// <summary>
            /// Every variant returns eight points whose first and last points are equal, which
            /// matches the eight path types used by GetRegion and the painter.
            /// </summary>
            internal Point[] GetRegionPoints(int offset, Rectangle bounds) {
                switch (actualBeakLocationCore) {
                    case GuideFlyoutLocation.Left:
                        return GetPointsLeft(offset, bounds);
                    case GuideFlyoutLocation.Right:
                        return GetPointsRight(offset, bounds);
                    case GuideFlyoutLocation.Top:
                        return GetPointsTop(offset, bounds);
                    default:
                        return GetPointsBottom(offset, bounds);
                }
            }
            /// <summary>
            /// The beak is on the right edge: the body ends one beak depth short of the right, and
            /// the tip sits at (Right-1, hot point). With a beak width of 20, add/2 is 10, so the
            /// base spans from hot-10 to hot+10.
            /// </summary>
            Point[] GetPointsLeft(int offset, Rectangle bounds) {
                Point[] result = new Point[8];
                int add = ActualHotPoint % 2 == 0 ? BeakSize.Width : BeakSize.Width + 1;
                result[0] = new Point(bounds.X, bounds.Y);
                result[1] = new Point(bounds.X, bounds.Bottom - 1 + offset);
                result[2] = new Point(bounds.Right - BeakSize.Height - 1 + offset, bounds.Bottom - 1 + offset);
                result[3] = new Point(bounds.Right - BeakSize.Height - 1 + offset, ActualHotPoint + add / 2);
                result[4] = new Point(bounds.Right - 1 + offset, ActualHotPoint);
                result[5] = new Point(bounds.Right - BeakSize.Height - 1 + offset, ActualHotPoint - add / 2);
                result[6] = new Point(bounds.Right - BeakSize.Height - 1 + offset, bounds.Y);
                result[7] = new Point(bounds.X, bounds.Y);
                return result;
            }
            /// <summary>
            /// The beak is on the left edge: the body starts one beak depth in from the left, and
            /// the tip sits at (X, hot point).
            /// </summary>
            Point[] GetPointsRight(int offset, Rectangle bounds) {
                Point[] result = new Point[8];
                int add = ActualHotPoint % 2 == 0 ? BeakSize.Width : BeakSize.Width + 1;
                result[0] = new Point(BeakSize.Height + bounds.X, bounds.Y);
                result[1] = new Point(BeakSize.Height + bounds.X, ActualHotPoint - add / 2);
                result[2] = new Point(bounds.X, ActualHotPoint);
                result[3] = new Point(BeakSize.Height + bounds.X, ActualHotPoint + add / 2);
                result[4] = new Point(bounds.X + BeakSize.Height, bounds.Bottom - 1 + offset);
                result[5] = new Point(bounds.Right - 1 + offset, bounds.Bottom - 1 + offset);
                result[6] = new Point(bounds.Right - 1 + offset, bounds.Y);
                result[7] = new Point(BeakSize.Height + bounds.X, bounds.Y);
                return result;
            }
            /// <summary>
            /// The beak is on the bottom edge: the body ends one beak depth above the bottom, and
            /// the tip sits at (hot point, Bottom-1+offset).
            /// </summary>
            Point[] GetPointsTop(int offset, Rectangle bounds) {
                Point[] result = new Point[8];
                int add = ActualHotPoint % 2 == 0 ? BeakSize.Width : BeakSize.Width + 1;
                result[0] = new Point(bounds.X, bounds.Y);
                result[1] = new Point(bounds.X, bounds.Bottom - BeakSize.Height - 1 + offset);
                result[2] = new Point(ActualHotPoint - add / 2, bounds.Bottom - BeakSize.Height - 1);
                result[3] = new Point(ActualHotPoint, bounds.Bottom - 1 + offset);
                result[4] = new Point(ActualHotPoint + add / 2, bounds.Bottom - BeakSize.Height - 1 + offset);
                result[5] = new Point(bounds.Right - 1 + offset, bounds.Bottom - BeakSize.Height - 1 + offset);
                result[6] = new Point(bounds.Right - 1 + offset, bounds.Y);
                result[7] = new Point(bounds.X, bounds.Y);
                return result;
            }
            /// <summary>
            /// The beak is on the top edge: the body starts one beak depth down, and the tip sits
            /// at bounds.Y - offset, so the region's tip is one pixel above the painted outline's
            /// tip.
            /// </summary>
            Point[] GetPointsBottom(int offset, Rectangle bounds) {
                Point[] result = new Point[8];
                int add = ActualHotPoint % 2 == 0 ? BeakSize.Width : BeakSize.Width + 1;
                result[0] = new Point(bounds.X, bounds.Y + BeakSize.Height);
                result[1] = new Point(bounds.X, bounds.Bottom - 1 + offset);
                result[2] = new Point(bounds.Right - 1 + offset, bounds.Bottom - 1 + offset);
                result[3] = new Point(bounds.Right - 1 + offset, bounds.Y + BeakSize.Height);
                result[4] = new Point(ActualHotPoint + add / 2 + offset, bounds.Y + BeakSize.Height);
                result[5] = new Point(ActualHotPoint, bounds.Y - offset);
                result[6] = new Point(ActualHotPoint - add / 2, bounds.Y + BeakSize.Height);
                result[7] = new Point(bounds.X, bounds.Y + BeakSize.Height);
                return result;
            }
            #endregion GraphicsForm lookers
            #region ISupportLookAndFeel
            UserLookAndFeel ISupportLookAndFeel.LookAndFeel {
                // Always the application-wide default look and feel, regardless of the owner
                // control.
                get { return CYMENEX.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel; }
            }
            bool ISupportLookAndFeel.IgnoreChildren { get { return false; } }
            #endregion ISupportLookAndFeel
            #region IDisposable implementaion
            /// <summary>
            /// Forwards to the base Dispose, which runs the Dispose(bool) override above.
            /// </summary>
            void IDisposable.Dispose() { base.Dispose(); }
            #endregion IDisposable implementaion
        }
        class GuideFormPainter : ToolWindowPainterBase {
            GuideForm owner;
            internal GuideFormPainter(GuideForm owner)
                : base(owner, owner) {
                this.owner = owner;
            }
            /// <summary>
            /// Left empty, so only the form's own background paint fills the body.
            /// </summary>
            protected override void DrawBackground(CYMENEX.Utils.Drawing.GraphicsCache cache) {
            }
            /// <summary>
            /// Draws one outline per unit of thickness, each shrunk by one pixel on every side,
            /// while the hot point stays fixed so every beak tip points at the same spot. For
            /// example, thickness 2 on 202x112 draws at (0,0,202,112) and then at (1,1,200,110). An
            /// empty color falls back to the skin's beak form border color. The unscaled option
            /// thickness is used here.
            /// </summary>
            protected override void DrawBorders(CYMENEX.Utils.Drawing.GraphicsCache cache) {
                int thickness = owner.assistant.optionsCore.borderThickness;
                Color borderColor = owner.assistant.optionsCore.borderColor;
                if(borderColor == Color.Empty) {
                    UserLookAndFeel look = null;
                    if(LookAndFeel != null) look = LookAndFeel.LookAndFeel;
                    borderColor = CYMENEX.Skins.EditorsSkins.GetSkin(look).Colors[CYMENEX.Skins.EditorsSkins.SkinBeakFormBorderColor];
                }
                Rectangle bounds = owner.Bounds;
                bounds.Location = Point.Empty;
                while(thickness > 0) {
                    GraphicsPath path = new GraphicsPath(owner.GetRegionPoints(0, bounds), new byte[]{(byte) PathPointType.Start,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line, (byte) PathPointType.Line,
                                                                                   (byte) PathPointType.Line});
                    cache.DrawPath(cache.GetPen(borderColor), path);
                    thickness--;
                    bounds.X++;
                    bounds.Y++;
                    bounds.Width -= 2;
                    bounds.Height -= 2;
                }
            }
        }
        /// <summary>
        /// The fade targets the form's current size and location, so the animation changes opacity
        /// without moving or resizing the window.
        /// </summary>
        class GuideFadeAnimationProvider : PopupToolWindowFadeAnimationProvider {
            public GuideFadeAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) { }
            public override Size CalcTargetFormSize() { return Info.FormSize; }
            public override Point CalcTargetFormLocation() { return Info.FormLocation; }
        }
    }
}
