/*
 * Fades a vertical scroll bar's opacity from a start value to an end value over a 100-unit
 * animation, repainting the bar on each intermediate frame.
 */
using CYMENEX.Utils.Drawing.Animation;

namespace CYMENEX.XtraEditors
{
    public class ScrollAnimationInfo : FloatAnimationInfo
    {
        public ScrollAnimationInfo(VScrollBar scr, float start, float end)
            : base(scr, scr, 100, start, end)
        {
            ScrollBar.Opacity = start;
        }

        private VScrollBar ScrollBar
        {
            get
            {
                return AnimatedObject as VScrollBar;
            }
        }

        protected override void FrameStepCore(float k)
        {
            base.FrameStepCore(k);
            if (IsFinalFrame)
            {
                // The end value is assigned directly, so the final opacity is exact rather than
                // the last interpolated step.
                ScrollBar.Opacity = End;
                ScrollBar.OnAnimationComplete();
            }
            else
            {
                ScrollBar.Opacity = Value;
                ScrollBar.Invalidate();
            }
        }
    }
}
