/*
 * Holds the display state of a marquee (indeterminate) progress bar and acts as an animated item
 * that the animation system drives. It picks a painter by context: a plain marquee painter when
 * printing, a skin painter under the Skin style, and otherwise the look-and-feel's marquee
 * painter. Animation runs at a fixed 25 ms interval with an effectively endless frame count while
 * the item is not stopped. OnStart and OnStop toggle a local flag and push it into the marquee
 * paint arguments. UpdateProgressInfo copies the item's marquee settings into those arguments and
 * decides whether they are drawn as animated.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class MarqueeProgressBarViewInfo : ProgressBarBaseViewInfo, IAnimatedItem {
        /// <summary>
        /// Set by OnStart/OnStop and copied in Assign; UpdateProgressInfo consults it only when
        /// there is no owner edit.
        /// </summary>
        bool animated;
        public MarqueeProgressBarViewInfo(XtraEditors.Repository.RepositoryItem item)
            : base(item) {
        }
        public new XtraEditors.Repository.RepositoryItemMarqueeProgressBar Item { get { return base.Item as XtraEditors.Repository.RepositoryItemMarqueeProgressBar; } }

        public override ProgressBarObjectPainter ProgressPainter {
            get {
                // Each property read creates a new painter object when printing or skinned; only
                // the look-and-feel path returns a shared painter.
                if(this.IsPrinting)
                    return new MarqueeProgressBarObjectPainter();
                if(this.LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return new XtraEditors.Drawing.SkinMarqueeProgressBarObjectPainter(this.LookAndFeel.ActiveLookAndFeel);
                return this.LookAndFeel.Painter.MarqueeProgressBar;
            }
        }
        int IAnimatedItem.AnimationInterval { get { return 25; } }
        /// <summary>
        /// A null interval table makes every frame use the single 25 ms interval.
        /// </summary>
        int[] IAnimatedItem.AnimationIntervals { get { return null; } }
        Rectangle IAnimatedItem.AnimationBounds { get { return this.Bounds; } }
        int IAnimatedItem.GetAnimationInterval(int frameIndex) {
            return 25;
        }
        bool IAnimatedItem.IsAnimated { get { return !this.Item.Stopped; } }
        /// <summary>
        /// int.MaxValue frames keep the animation running until it is stopped; zero frames when the
        /// item is stopped.
        /// </summary>
        int IAnimatedItem.FramesCount { get { return ShouldAnimateItem() ? int.MaxValue : 0; } }
        void IAnimatedItem.UpdateAnimation(BaseAnimationInfo info) {
        }
        AnimationType IAnimatedItem.AnimationType { get { return AnimationType.UI; } }
        object IAnimatedItem.Owner { get { return this.OwnerEdit; } }
        void IAnimatedItem.OnStop() {
            this.animated = false;
            if(this.ProgressInfo != null) (this.ProgressInfo as MarqueeProgressBarObjectInfoArgs).Animated = false;
        }
        void IAnimatedItem.OnStart() {
            this.animated = true;
            // Starting does not force animation: a stopped item keeps Animated false.
            if(this.ProgressInfo != null) (this.ProgressInfo as MarqueeProgressBarObjectInfoArgs).Animated = ShouldAnimateItem();
        }

        protected override void Assign(BaseControlViewInfo info) {
            base.Assign(info);
            MarqueeProgressBarViewInfo vi = info as MarqueeProgressBarViewInfo;
            if(vi == null) return;
            // Copies the started/stopped flag so a cloned view info keeps the same animation
            // state.
            animated = vi.animated;
        }

        protected override ProgressBarObjectInfoArgs CreateInfoArgs() {
            // The marquee arguments created here are what OnStart, OnStop and UpdateProgressInfo
            // cast ProgressInfo to.
            return new MarqueeProgressBarObjectInfoArgs(this.PaintAppearance);
        }

        protected virtual bool ShouldAnimateItem() {
            if(Item.Stopped) return false;
            return true;
        }

        protected internal override void UpdateProgressInfo(ProgressBarObjectInfoArgs info) {
            base.UpdateProgressInfo(info);
            var mi = info as MarqueeProgressBarObjectInfoArgs;
            if(mi == null) return;
            mi.InDesign = Item.IsDesignMode;
            mi.MarqueAnimationSpeed = Item.MarqueeAnimationSpeed;
            mi.AnimationMode = Item.ProgressAnimationMode;
            mi.Paused = Item.Paused;
            mi.MarqueeWidth = Item.MarqueeWidth;
            // Animated is false when the item is stopped, or when there is no owner edit and
            // OnStart has not run; for example, OwnerEdit null with animated false gives a static
            // bar.
            if(!ShouldAnimateItem() || (OwnerEdit == null && !animated)) { mi.Animated = false; return; }
            mi.Animated = true;
        }
        protected override void CalcConstants() {
            base.CalcConstants();
            // Display text is refreshed after the base constants are recalculated.
            UpdateDisplayText();
        }
    }
}
