/*
 * Computes the caret's opacity for blinking. The cycle has two halves, each AnimationLength/10000
 * milliseconds long: in the first the caret is hidden and then fades in, in the second it stays
 * visible and then fades out. ForceShow interrupts the cycle to fade the caret in quickly and hold
 * it visible. When that hold ends, GetValue shifts StartMs so the regular cycle resumes at its
 * fully visible point. Each frame invalidates the editor control.
 */
namespace CYMENEX.XtraEditors.TextEditCore.Animations {
    using System;
    using System.Windows.Forms;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Text;
    using CYMENEX.XtraEditors.TextEditController;

    class TextEditCaretFadeAnimationInfo : SmoothAnimationInfo {
        TextEditAnimator animator;
        public TextEditCaretFadeAnimationInfo(TextEditAnimator animator, object animationId, int ms)
            : base(animator, animationId, ms) {
            this.animator = animator;
            this.AnimationType = AnimationType.OneTime;
        }
        protected override void FrameStepCore(float k) {
            base.FrameStepCore(k);
            animator.Owner.Owner.Instance.Invalidate();
        }
        public float GetValue() {
            // ms is the half-period; the full blink period is 2 * ms.
            long ms = this.AnimationLength / 10000;
            long dMs;
            float res;
            var timerElapsedMs = this.TimerElapsedMs;
            // During a forced show the value ramps linearly from 0 to 1 over ForcedShowMs (120),
            // then holds 1 for ForcedShowDelay (500); AllowCaretAnimation is not consulted here.
            if(ForcedShow) {
                dMs = timerElapsedMs - this.StartMs;
                if(dMs < ForcedShowMs) {
                    res = (float)dMs / ForcedShowMs;
                    return res;
                } else if(dMs < ForcedShowMs + ForcedShowDelay) {
                    return 1f;
                }
                // Shifting StartMs this way makes the next dMs equal ms at the end of the hold,
                // which is the start of the visible half, so the caret continues at 1 without a
                // jump.
                this.StartMs = this.StartMs + ForcedShowMs + ForcedShowDelay - ms;
                ForcedShow = false;
            }
            // Example with ms = 500: dMs 0–249 gives 0, 250–499 fades in, 500–749 gives 1, and
            // 750–999 fades out.
            dMs = (timerElapsedMs - this.StartMs) % (2 * ms);
            if(dMs < ms) {
                // Without caret animation the blink is a hard switch: hidden for the whole first
                // half and shown for the whole second half.
                if(!animator.AllowCaretAnimation) {
                    return 0f;
                }
                res = (float)dMs / (float)ms;
                if(res < 0.5f) {
                    return 0f;
                }
                // The exponent 0.7 curves the fade over the last half of each half-period instead
                // of drawing a straight line.
                return (float)Math.Pow((res - 0.5f) / 0.5f, 0.7);
            }
            if(!animator.AllowCaretAnimation) {
                return 1f;
            }
            res = (float)(dMs - ms) / (float)ms;
            if(res < 0.5f) {
                return 1f;
            }
            return 1f - (float)Math.Pow((res - 0.5f) / 0.5f, 0.7);
        }
        bool ForcedShow {
            get;
            set;
        }
        long ForcedShowDelay {
            get => 500;
        }
        long ForcedShowMs {
            get => 120;
        }
        /// <summary>
        /// If a forced show is already past its ramp, StartMs is moved so the hold restarts, and
        /// during the ramp nothing changes. Otherwise the ramp starts from the current opacity;
        /// e.g. a current value of 0.5 puts StartMs 60 ms back, so the caret brightens from where
        /// it was.
        /// </summary>
        public void ForceShow() {
            long timerElapsedMs = this.TimerElapsedMs;
            if(ForcedShow) {
                if(timerElapsedMs - StartMs > ForcedShowMs) {
                    StartMs = timerElapsedMs - ForcedShowMs;
                }
                return;
            }
            var cValue = GetValue();
            var compValue = 1f - cValue;
            ForcedShow = true;
            StartMs = timerElapsedMs - (long)(cValue * ForcedShowMs);
        }
    }
}
