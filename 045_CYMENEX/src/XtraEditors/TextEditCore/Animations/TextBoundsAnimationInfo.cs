/*
 * Animates a position and a scale together between start and end values, and invalidates the
 * editor control on every frame so it repaints. GetValue eases the linear time progress before
 * interpolating both outputs, so the change starts fast and slows toward the end.
 */
namespace CYMENEX.XtraEditors.TextEditCore.Animations {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Text;
    using CYMENEX.XtraEditors.TextEditController;

    class TextBoundsAnimationInfo : SmoothAnimationInfo {
        public TextBoundsAnimationInfo(TextEditAnimator owner, object animationId, int ms, 
                                                        PointF startPt, PointF endPt, float startProgress, float endProgress)
            : base(owner, animationId, ms) {
            this.Owner = owner.Owner;
            StartPoint = startPt;
            EndPoint = endPt;
            StartProgress = startProgress;
            EndProgress = endProgress;
        }
        TextEditController Owner { get; set; }
        public PointF StartPoint { get; set; }
        public PointF EndPoint { get; set; }
        public float StartProgress { get; set; }
        public float EndProgress { get; set; }
        protected override void FrameStepCore(float k) {
            base.FrameStepCore(k);
            Owner.Owner.Instance.Invalidate();
        }
        public void GetValue(out PointF location, out float scale) {
            // Raising progress to the power 0.4 front-loads the change: at half the time 0.5^0.4 ≈
            // 0.76, so about three quarters of the distance and scale change is already covered,
            // while 0 and 1 stay fixed.
            float k = (float)Math.Pow(GetProgress(), 0.4f);
            float x = StartPoint.X + (EndPoint.X - StartPoint.X) * k;
            float y = StartPoint.Y + (EndPoint.Y - StartPoint.Y) * k;
            location = new PointF(x, y);
            // Scale uses the same eased k as the location, so both reach their end values
            // together.
            scale = StartProgress + (EndProgress - StartProgress) * k;
        }
        /// <summary>
        /// Elapsed milliseconds times 10000 are compared with AnimationLength, and the result never
        /// exceeds 1.
        /// </summary>
        public float GetProgress() {
            float ms = this.ActualElapsedMs * 10000f;
            return Math.Min(1, ms / this.AnimationLength);
        }
    }
}
