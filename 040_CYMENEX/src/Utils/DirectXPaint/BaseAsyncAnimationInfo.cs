/*
 * Time-based tween from Start to End over a duration in milliseconds. Each FrameStep reads the
 * stopwatch, maps the elapsed fraction through a spline, interpolates Value, and calls
 * FrameStepCore when the whole-number value changes or the final frame arrives, which also clears
 * Active.
 */
namespace CYMENEX.Utils.DirectXPaint {
    using System;
    using System.Diagnostics;
    using CYMENEX.Utils.Drawing.Animation;

    public abstract class BaseAsyncAnimationInfo : BaseAnimationInfo, IAsyncAnimation {
        SplineAnimationHelper helper;
        Stopwatch sw = new Stopwatch();

        public BaseAsyncAnimationInfo(ISupportXtraAnimation anim, double start, double end, int ms) :
            base(anim, anim, 10, (int)(10000L * ms / 10L)) {
            Start = Value = start;
            End = end;
            helper = new SplineAnimationHelper();
            helper.Init(0, 1, 1);
            ResetTicks();
        }
        public void RestartAnimation(double start, double end, int ms) {
            Start = Value = start;
            End = end;
            FrameCount = (int)(10000L * ms / 10L);
            ResetTicks();
        }
        public void ResetTicks() {
            sw.Restart();
            var time = DateTime.Now.Ticks;
            BeginTick = time;
            CurrentTick = time;
        }
        public double Value { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public override void FrameStep() {
            // Values are truncated to int, so FrameStepCore gets whole numbers and is skipped
            // while the integer part is unchanged.
            int oldValue = (int)Value;
            CalcValue();
            int newValue = (int)Value;
            bool isFinalFrame = IsFinalFrame;
            if(newValue != oldValue || isFinalFrame) {
                FrameStepCore(newValue, isFinalFrame);
            }
            if(isFinalFrame) {
                active = false;
                sw.Stop();
            }
        }
        protected virtual void FrameStepCore(double value, bool isFinalFrame) { }
        public void CalcValue() {
            // Elapsed over duration: with FrameCount 300000, 150 ms gives 1500000 / 3000000 = 0.5,
            // then the spline and a cap at 1.
            double fRatioDone = (double)(sw.ElapsedMilliseconds * 10000L) / (FrameCount * 10);
            fRatioDone = Math.Min(1, helper.CalcSpline(fRatioDone));
            Value = ((End - Start) * fRatioDone + Start);
        }
        bool active = true;
        public bool Active { get { return active; } }
    }
}
