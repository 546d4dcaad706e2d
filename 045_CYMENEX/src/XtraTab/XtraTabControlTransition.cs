/*
 * Tab-control transition that forwards frame drawing, animation runs and listener registration to
 * the inherited AnimationManager.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraTab {
    public class XtraTabControlTransition : ControlTransition {
        public XtraTabControlTransition() : base() {}
        protected internal void DrawFrame(GraphicsCache cache, Rectangle bounds) {
            AnimationManager.DrawFrame(cache, bounds);
        }
        protected internal void RunAnimation(System.Drawing.Image from, System.Drawing.Image to, int indexFrom, int indexTo, bool animateRightToLeft) {
            // Fills in frame count and interval only when they are unset, keeping values a user
            // supplied. The assignment is stored in TransitionType.Parameters, so later runs see
            // it as already set.
            if(!TransitionType.Parameters.FrameCount.HasValue)
                TransitionType.Parameters.FrameCount = 300;
            if(!TransitionType.Parameters.FrameInterval.HasValue)
                TransitionType.Parameters.FrameInterval = 10000;
            AnimationManager.RunAnimation(from, to, indexFrom, indexTo, animateRightToLeft);
        }
        protected internal void SetListener(IAnimationManagerListener listener) {
            AnimationManager.SetListener(listener);
        }
    }
}
