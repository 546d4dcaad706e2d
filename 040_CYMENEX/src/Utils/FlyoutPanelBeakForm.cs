/*
 * Shows a FlyoutPanel in a popup window whose outline includes a beak, on top of the general
 * flyout tool window. The base size is passed through the view info's layout strategy, and a
 * border is added on each side; each size change then rebuilds the window Region from the view
 * info so the outline matches. The beak side is cached when options are applied and when the
 * content size changes. That cached side sets the slide animation's start point and the sign of
 * the point-offset correction. When content state is saved, the panel is undocked and moved into
 * the view info's client rectangle.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Win;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CYMENEX.Utils
{
    [ToolboxItem(false)]
    public class FlyoutPanelBeakForm : FlyoutPanelToolForm
    {
        readonly BeakFormViewInfo viewInfo;
        /// <summary>
        /// Cached result of ViewInfo.GetRealBeakLocation(); it holds the enum default until
        /// ApplyOptionsCore or OnContentSizeChanged first sets it.
        /// </summary>
        BeakPanelBeakLocation beakLocation;

        public FlyoutPanelBeakForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options)
            : base(owner, flyoutPanel, options)
        {
            // Opacity comes from the panel's beak options and is set once, at construction.
            Opacity = flyoutPanel.OptionsBeakPanel.Opacity;
            viewInfo = CreateViewInfo();
        }

        protected virtual BeakFormViewInfo CreateViewInfo()
        {
            return new BeakFormViewInfo(this);
        }

        protected override ToolWindowPainterBase CreatePainter()
        {
            return new FlyoutPanelBeakFormPainter(this, this);
        }

        protected internal override bool ShouldCloseOnEsc
        {
            get { return true; }
        }

        protected override bool UpdateSizeOnWmCreate { get { return true; } }

        public override void ShowToolWindow(bool immediate)
        {
            // The Region is applied before the base shows the window, so the window is given the
            // beak outline before it appears.
            EnsureRegion();
            base.ShowToolWindow(immediate);
        }

        protected internal override void DoShow()
        {
            base.Show(GetOwner());
        }

        protected virtual Form GetOwner()
        {
            var owner = OwnerForm;
            // An MDI child or non-top-level owner form is not used as the owner, and the window is
            // then shown unowned.
            if (owner != null && (owner.IsMdiChild || !owner.TopLevel))
                return null;
            return owner;
        }

        protected internal override Size CalcFormSize()
        {
            Size size = base.CalcFormSize();
            // The layout strategy receives the base size and returns the final form size.
            return ViewInfo.GetLayoutStrategy().CalcFormSize(size);
        }

        protected virtual void EnsureRegion()
        {
            if (FlyoutPanel != null)
                Region = ViewInfo.GetRegion();
        }

        protected override void OnSaveContentState()
        {
            base.OnSaveContentState();
            // Runs after the base has saved content state, and moves the panel into its client
            // rectangle inside the beak frame.
            SetContentBoundsCore();
        }

        protected internal override void OnContentSizeChanged()
        {
            // The size is set first, which also rebuilds the Region through the SetSizeCore
            // override below, and only then is the beak side read again.
            SetSizeCore();
            UpdateBeakLocation();
        }

        protected override void SetSizeCore()
        {
            base.SetSizeCore();
            EnsureRegion();
        }

        protected override void ApplyOptionsCore()
        {
            // The beak side is refreshed before the base applies options, so anything the base
            // does during that step sees the current side.
            UpdateBeakLocation();
            base.ApplyOptionsCore();
        }

        void UpdateBeakLocation()
        {
            beakLocation = ViewInfo.GetRealBeakLocation();
        }

        protected virtual void SetContentBoundsCore()
        {
            if (DesignMode)
                return;

            // A docked control's bounds are set by the dock layout, so the panel is undocked
            // before SetBounds is called.
            if (FlyoutPanel.Dock != DockStyle.None)
                FlyoutPanel.Dock = DockStyle.None;
            Rectangle r = ViewInfo.GetClientRect();
            FlyoutPanel.SetBounds(r.X, r.Y, r.Width, r.Height);
        }

        protected internal BeakPanelBeakLocation BeakLocation { get { return beakLocation; } }
        protected override bool ShouldDockFillContent { get { return false; } }
        protected override bool ShouldCheckContentBounds { get { return false; } }
        protected internal override Point FormLocation { get { return ViewInfo.GetFormLocation(GetFormScreenLocation()); } }

        protected internal override int AnimationLength
        {
            get
            {
                // Slide uses a base length of 100, scaled by the panel's animation rate, in place
                // of the base class's 4000.
                if (AnimationType == PopupToolWindowAnimation.Slide)
                    return Panel.ApplyAnimationRate(100);
                return base.AnimationLength;
            }
        }

        internal int BorderThickness { get { return Panel.ScaleDPI.ScaleHLine(1); } }

        protected internal override Size FormSize
        {
            get
            {
                Size size = base.FormSize;
                // For example, a base size of 200x100 with a thickness of 1 gives 202x102.
                return new Size(size.Width + 2 * BorderThickness, size.Height + 2 * BorderThickness);
            }
        }

        protected internal virtual Point GetFormScreenLocation()
        {
            Point location = ViewInfo.GetFormLocation();

            if (Options.PointOffset.Y != 0)
            {
                // The offset is scaled by the border thickness and flipped when the beak is at the
                // bottom. For example, PointOffset.Y = 3 and thickness 1 move the window up 3 with
                // a bottom beak and down 3 otherwise.
                var f = Options.PointOffset.Y * (BeakLocation == BeakPanelBeakLocation.Bottom ? -BorderThickness : BorderThickness);
                location.Offset(0, f);
            }
            if (Options.PointOffset.X != 0)
            {
                // With a left beak, a positive X offset moves the window right; on any other side
                // it moves left. For example, PointOffset.X = 2 and thickness 1 give -2 with a
                // right beak.
                var f = Options.PointOffset.X * (BeakLocation == BeakPanelBeakLocation.Left ? BorderThickness : -BorderThickness);
                location.Offset(f, 0);
            }
            return location;
        }

        protected override PopupToolWindowAnimationProviderBase CreateAnimationProvider()
        {
            if (AnimationType == PopupToolWindowAnimation.Slide)
                return CreateSlideAnimation();
            return base.CreateAnimationProvider();
        }

        protected virtual int SlideDistance { get { return 20; } }

        protected virtual PopupToolWindowAnimationProviderBase CreateSlideAnimation()
        {
            // The start point lies SlideDistance (20) pixels toward the beak side of the final
            // point, and the window slides back to that point. For example, with a top beak it
            // starts 20 pixels higher and moves down. Any other value throws.
            switch (BeakLocation)
            {
                case BeakPanelBeakLocation.Top:
                    return new BeakFormSlideAnimationProvider(this, x => x.Point.WithVertOffset(-SlideDistance), x => x.Point, AnimationLength);
                case BeakPanelBeakLocation.Bottom:
                    return new BeakFormSlideAnimationProvider(this, x => x.Point.WithVertOffset(SlideDistance), x => x.Point, AnimationLength);
                case BeakPanelBeakLocation.Left:
                    return new BeakFormSlideAnimationProvider(this, x => x.Point.WithHorzOffset(-SlideDistance), x => x.Point, AnimationLength);
                case BeakPanelBeakLocation.Right:
                    return new BeakFormSlideAnimationProvider(this, x => x.Point.WithHorzOffset(SlideDistance), x => x.Point, AnimationLength);
                default:
                    throw new ArgumentException("beakLocation");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The panel is told to hide its popup before the Region is released and the base
                // disposes.
                if (FlyoutPanel != null)
                    FlyoutPanel.EnsurePopupHidden();
                if (Region != null)
                    Region = null;
            }
            base.Dispose(disposing);
        }

        public BeakFormViewInfo ViewInfo { get { return viewInfo; } }
        internal Size BeakSize { get { return ViewInfo.BeakSize; } }
        /// <summary>
        /// The result is null when the options passed to the constructor are not
        /// BeakFlyoutPanelOptions.
        /// </summary>
        public BeakFlyoutPanelOptions Options { get { return base.Options as BeakFlyoutPanelOptions; } }
    }

    public class BeakFlyoutPanelOptions : FlyoutPanelOptions
    {
        public BeakFlyoutPanelOptions(Point formLocation)
        {
            FormLocation = formLocation;
            PointOffset = Point.Empty;
            TargetRect = Rectangle.Empty;
        }

        public Point FormLocation { get; set; }
        public Rectangle TargetRect { get; set; }
        public Point PointOffset { get; set; }

        /// <summary>
        /// Because Rectangle.Empty is (0,0,0,0), a zero-size target at the origin counts as no
        /// target.
        /// </summary>
        internal bool ContainsRect { get { return TargetRect != Rectangle.Empty; } }
    }
}
