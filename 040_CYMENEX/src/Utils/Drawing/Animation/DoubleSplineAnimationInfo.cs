/*
 * Animates a double from Start to End over 300 frames, taking each frame's value from a spline on
 * the elapsed fraction and notifying an ISupportXtraAnimationEx owner at every step and at the
 * end.
 */
namespace CYMENEX.Utils.Drawing.Animation
{
    public class DoubleSplineAnimationInfo : BaseAnimationInfo
    {
        public DoubleSplineAnimationInfo(ISupportXtraAnimation owner, object animationId, double start, double end, int animLength)
            : base(owner, animationId, (int)(10000L * animLength / 300), 300, AnimationType.Simple)
        {
            Start = start;
            End = end;
            ValueHelper = new SplineAnimationHelper();
            this.ValueHelper.Init((float)Start, (float)End, 1);
        }
        protected ISupportXtraAnimationEx AnimatedObjectEx { get { return AnimatedObject as ISupportXtraAnimationEx; } }

        public double Start { get; private set; }
        public double End { get; private set; }
        public double Value { get; private set; }
        private SplineAnimationHelper ValueHelper { get; set; }
        public override void FrameStep()
        {
            // This is the fraction of frames done, so frame 150 of 300 gives t = 0.5. It is forced
            // to 1 on the final frame, which makes Value land exactly on the spline's end.
            double t = (float)CurrentFrame / (float)FrameCount;
            if (IsFinalFrame) t = 1;
            Value = ValueHelper.CalcSpline(t);
            // Both notifications are skipped when the owner does not implement
            // ISupportXtraAnimationEx. The end notification follows the last step notification.
            if (AnimatedObjectEx != null)
                AnimatedObjectEx.OnFrameStep(this);
            if (IsFinalFrame && AnimatedObjectEx != null)
                AnimatedObjectEx.OnEndAnimation(this);
        }
    }
}
