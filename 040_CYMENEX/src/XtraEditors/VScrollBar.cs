/*
 * Implements the concrete vertical scroll bar. Like the horizontal one, it stores range, steps and
 * position in its own fields, and it adds scroll annotations and an optional fade animation.
 * Annotation changes flow through OnAnnotationChanged into ScrollAnnotationDrawInfo, which is
 * painted on top of the bar and, while it holds data, turns off auto-hide of the touch overlay.
 * When AllowAnimation is overridden to true, SetVisibility starts a ScrollAnimationInfo fade,
 * defers bounds changes and the final visibility until OnAnimationComplete, and meanwhile may
 * paint a background bitmap under the bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Drawing.Design;
using CYMENEX.Utils.ToolBoxIcons;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Annotations;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors
{
    [Description("Allows you to implement vertical scrolling in containers that do not provide their own scroll bars.")]
    [ToolboxTabName("DX.24.1: Navigation & Layout")]
    [ToolboxBitmap(typeof(ToolboxIconsRootNS), "VScrollBar.bmp")]
    [DXToolboxItem(DXToolboxItemKind.Free)]
    public class VScrollBar : VScrollBarBase, ISupportXtraAnimation, IScrollBarWithAnnotations
    {
        private int largeChangeCore;

        private int maximumCore;

        private int minimumCore;

        private int smallChangeCore;

        private int valueCore;

        /// <summary>
        /// Created in the constructor and never replaced, so AnnotationDrawInfo is never null.
        /// </summary>
        private ScrollAnnotationDrawInfo annotationDrawInfo;

        /// <summary>
        /// Painted behind the bar during a hide animation, and cleared when the animation
        /// completes.
        /// </summary>
        private Bitmap backgroundBitmap;

        private bool isInAnimation;

        /// <summary>
        /// Stays null until the first animated SetVisibility, so that first call always counts as a
        /// change and starts an animation.
        /// </summary>
        private bool? visibilityInternal;

        /// <summary>
        /// Holds bounds requested during an animation, applied in OnAnimationComplete.
        /// </summary>
        private Rectangle? boundsInternal;

        private BoundsSpecified specifiedInternal;

        private bool allowFloatingScrollBarAutoHide = true;

        public VScrollBar()
        {
            largeChangeCore = 10;
            maximumCore = 100;
            minimumCore = 0;
            smallChangeCore = 1;
            valueCore = minimumCore;
            annotationDrawInfo = new ScrollAnnotationDrawInfo(this);
        }

        protected override void OnLookAndFeelStyleChanged(object sender, EventArgs e)
        {
            if (SupportAnnotations)
            {
                AnnotationDrawInfo.RefreshVisuals();
            }

            base.OnLookAndFeelStyleChanged(sender, e);
        }

        /// <summary>
        /// If annotations are unsupported, all annotation data is dropped. Otherwise the data is
        /// updated, auto-hide is turned off while any data exists, and the overlay is repainted.
        /// </summary>
        protected internal virtual void OnAnnotationChanged(ScrollAnnotationData data, ScrollAnnotationKind changed)
        {
            if (!SupportAnnotations)
            {
                AnnotationDrawInfo.Clear();
                return;
            }

            AnnotationDrawInfo.OnAnnotationsChanges(data, changed);

            AllowFloatingScrollBarAutoHide = !AnnotationDrawInfo.HasData;

            if (FloatingScrollbar != null)
            {
                FloatingScrollbar.Invalidate();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // This also clears annotations when touch mode hides the real control.
            if (!Visible)
            {
                AnnotationDrawInfo.Clear();
            }
        }

        protected override void OnPaint(ScrollBarInfoArgs args)
        {
            base.OnPaint(args);
            if (SupportAnnotations)
            {
                DrawAnnotations(args);
            }
        }

        /// <summary>
        /// The painter derives the annotation strip from the area bounds, and ScrollableCount tells
        /// the draw info how many positions that strip stands for.
        /// </summary>
        protected virtual void DrawAnnotations(ScrollBarInfoArgs args)
        {
            var bounds = Painter.GetAnnotationsBounds(args, GetAreaBounds());
            AnnotationDrawInfo.Bounds = bounds;
            AnnotationDrawInfo.ScrollableCount = ScrollableElementsCount;
            AnnotationDrawInfo.Draw(args.Cache);
        }
        
        protected override bool AllowFloatingScrollBarAutoHide
        {
            get
            {
                // Auto-hide stays on unless the flag is false and annotations are both supported
                // and hold data.
                return allowFloatingScrollBarAutoHide || (!AnnotationDrawInfo.HasData || !SupportAnnotations);
            }

            set
            {
                allowFloatingScrollBarAutoHide = value;
                // The overlay timers are touched only while IsOverlapScrollBar is true, that is,
                // in touch mode.
                if (!IsOverlapScrollBar)
                {
                    return;
                }
                AllowFloatingScrollBarAutoHideChanged();
            }
        }

        /// <summary>
        /// Turning auto-hide on restarts the overlay's timer. Turning it off removes the timer,
        /// forces the bar visible and, if the overlay is still hidden, runs the visibility handler
        /// again to show it.
        /// </summary>
        protected virtual void AllowFloatingScrollBarAutoHideChanged()
        {
            if (FloatingScrollbar == null)
            {
                return;
            }
            if (AllowFloatingScrollBarAutoHide)
            {
                FloatingScrollbar.RestartAutoHideTimer();
            }
            else
            {
                FloatingScrollbar.DestroyAutoShowHideTimer();
                SetVisibility(true);
                if (FloatingScrollbar.Visible == false)
                {
                    OnActualVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Counts the positions in the range, without subtracting LargeChange; for example, the
        /// default 0 to 100 range gives 100.
        /// </summary>
        protected virtual int ScrollableElementsCount
        {
            get
            {
                return Maximum - Minimum;
            }
        }

        protected ScrollAnnotationDrawInfo AnnotationDrawInfo
        {
            get
            {
                return annotationDrawInfo;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }
            set
            {
                base.RightToLeft = value;
            }
        }

        protected override int LargeChangeCore
        {
            get
            {
                return largeChangeCore;
            }
            set
            {
                largeChangeCore = value;
            }
        }

        protected override int MaximumCore
        {
            get
            {
                return maximumCore;
            }
            set
            {
                maximumCore = value;
            }
        }

        protected override int MinimumCore
        {
            get
            {
                return minimumCore;
            }
            set
            {
                minimumCore = value;
            }
        }

        protected override int SmallChangeCore
        {
            get
            {
                return smallChangeCore;
            }
            set
            {
                smallChangeCore = value;
            }
        }

        protected override int ValueCore
        {
            get
            {
                return valueCore;
            }
            set
            {
                valueCore = value;
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                // The default size is tall and narrow, the transpose of the horizontal bar's 80 by
                // 17.
                return new Size(17, 80);
            }
        }

        #region ISupportXtraAnimation Members

        Control ISupportXtraAnimation.OwnerControl
        {
            get { return this; }
        }

        bool ISupportXtraAnimation.CanAnimate
        {
            get { return true; }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // When the background bitmap is present and non-empty, it is stretched over the whole
            // control before normal painting.
            if (backgroundBitmap != null && backgroundBitmap.Width > 0 && backgroundBitmap.Height > 0)
            {
                e.Graphics.DrawImage(backgroundBitmap, new Rectangle(Point.Empty, Size));
            }

            base.OnPaint(e);
        }

        public override bool SupportAnnotations
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Replaces any animation already running on this bar, so visibilityInternal must be set
        /// before calling. Showing fades opacity from 0.1 to 1; hiding fades from 1 to 0.1 and
        /// captures a background bitmap for the fade-out.
        /// </summary>
        protected void RunScrollAnimation()
        {
            if (XtraAnimator.Current.Get(this, this) != null)
            {
                XtraAnimator.Current.Animations.Remove(this);
            }
            if (visibilityInternal.Value)
            {
                XtraAnimator.Current.AddAnimation(new ScrollAnimationInfo(this, 0.1f, 1f));
            }
            else
            {
                XtraAnimator.Current.AddAnimation(new ScrollAnimationInfo(this, 1f, 0.1f));
                backgroundBitmap = CreateBackgroundBitmap();
            }
        }

        /// <summary>
        /// Returns false here, so unless a derived class overrides it, SetVisibility goes straight
        /// to the base implementation.
        /// </summary>
        protected virtual bool AllowAnimation
        {
            get
            {
                return false;
            }
        }

        bool IScrollBarWithAnnotations.AllowAutoHide
        {
            get { return AllowFloatingScrollBarAutoHide; }
        }

        ScrollAnnotationDrawInfo IScrollBarWithAnnotations.AnnotationInfo
        {
            get { return AnnotationDrawInfo; }
        }

        /// <summary>
        /// Acts only once the overlay exists: it forces the bar visible and refreshes the overlay.
        /// </summary>
        void IScrollBarWithAnnotations.ShowTouchScroll()
        {
            if (FloatingScrollbar != null)
            {
                SetVisibility(true);
                OnScrollChanged();
            }
        }

        protected override void OnActionHideFloatingScrollbar()
        {
            base.OnActionHideFloatingScrollbar();
            // With auto-hide off, the hidden overlay is asked to check its restore timer.
            if (!AllowFloatingScrollBarAutoHide && FloatingScrollbar != null)
            {
                FloatingScrollbar.CheckRestartAutoRestoreTimer();
            }
        }

        protected virtual Bitmap CreateBackgroundBitmap()
        {
            return null;
        }

        /// <summary>
        /// During an animation, bounds are stored rather than applied; only the last request is
        /// kept, and it is applied when the animation ends.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (isInAnimation)
            {
                boundsInternal = new Rectangle(x, y, width, height);
                specifiedInternal = specified;
            }
            else
            {
                base.SetBoundsCore(x, y, width, height, specified);
            }
        }

        /// <summary>
        /// With animation on, a repeat of the current request is ignored, and a change made before
        /// the handle exists is only recorded before falling through. With a handle, the fade
        /// starts; a hide then returns early, so the bar stays up until OnAnimationComplete, while
        /// a show continues to the base at once.
        /// </summary>
        public override void SetVisibility(bool visible)
        {
            if (AllowAnimation)
            {
                if (visible != visibilityInternal)
                {
                    visibilityInternal = visible;
                    if (IsHandleCreated)
                    {
                        RunScrollAnimation();
                        isInAnimation = true;
                        if (!visible)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }

            base.SetVisibility(visible);
        }

        /// <summary>
        /// Called by ScrollAnimationInfo on its final frame. It drops the bitmap, applies any
        /// deferred bounds and then applies the last requested visibility.
        /// </summary>
        protected internal virtual void OnAnimationComplete()
        {
            backgroundBitmap = null;
            isInAnimation = false;
            if (boundsInternal != null)
            {
                base.SetBoundsCore(boundsInternal.Value.X, boundsInternal.Value.Y, boundsInternal.Value.Width, boundsInternal.Value.Height, specifiedInternal);
            }
            base.SetVisibility(visibilityInternal.Value);
            boundsInternal = null;
        }
    }
}
