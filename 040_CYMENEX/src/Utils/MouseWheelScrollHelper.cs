/*
 * Merges bursts of mouse wheel events into single, delayed scroll calls.
 * MouseWheelScrollDelayHelper adds up the distances of consecutive events that share direction,
 * unit and line-count settings while its stopwatch runs. It sends the total as one
 * MouseWheelScrollClientArgs to Owner.ProcessClientOnMouseWheel when one of three things happens:
 * Owner.GetDelay() elapses (noticed by the next event or by a timer animation), or an event with
 * different settings arrives.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Animation;
using Point = System.Drawing.Point;

namespace CYMENEX.Utils
{
    public class MouseWheelScrollClientArgs : DXMouseEventArgs
    {
        public MouseWheelScrollClientArgs(DXMouseEventArgs e, bool horz, bool inPixels, int distance, bool allowSystemLinesCount) : base(e)
        {
            ishMouseWheel = e.ishMouseWheel;
            Horizontal = horz;
            InPixels = inPixels;
            Distance = distance;
            AllowSystemLinesCount = allowSystemLinesCount;
        }
        public bool Horizontal { get; private set; }
        public int Distance { get; private set; }
        public bool InPixels { get; private set; }
        public bool AllowSystemLinesCount { get; private set; }
    }
    public class MouseWheelScrollDelayHelper : ISupportXtraAnimation
    {
        public MouseWheelScrollDelayHelper(MouseWheelScrollHelper owner)
        {
            Owner = owner;
        }

        MouseWheelScrollHelper Owner { get; set; }
        bool HorizontalPrev { get; set; }
        int DistancePrev { get; set; }
        bool InPixelsPrev { get; set; }
        Point LocationPrev { get; set; }
        bool AllowSystemLinesCountPrev { get; set; }
        /// <summary>
        /// The first call finds the stopwatch stopped and takes the reset branch. For example,
        /// three one-line events with equal settings inside the delay leave DistancePrev at 3 and
        /// produce one call.
        /// </summary>
        public void OnMouseWheel(MouseWheelScrollClientArgs args)
        {
            if (args.Horizontal == HorizontalPrev && args.InPixels == InPixelsPrev && args.AllowSystemLinesCount == AllowSystemLinesCountPrev && StopWatch.IsRunning)
            {
                DistancePrev += args.Distance;
                LocationPrev = args.Location;
                // If the delay has already passed, the batch including this event is sent at once.
                if (StopWatch.ElapsedMilliseconds >= Owner.GetDelay())
                    ProcessDelayedAction();
                return;
            }
            // The pending batch built with the old settings is sent before the new settings
            // replace them.
            ProcessDelayedAction();
            HorizontalPrev = args.Horizontal;
            DistancePrev = args.Distance;
            InPixelsPrev = args.InPixels;
            LocationPrev = args.Location;
            AllowSystemLinesCountPrev = args.AllowSystemLinesCount;
            StartDelayAnimation();
            StopWatch.Restart();
        }

        Stopwatch stopWatch;
        Stopwatch StopWatch { get { return stopWatch ?? (stopWatch = new Stopwatch()); } }

        /// <summary>
        /// Key that, together with this helper as owner, identifies its single timer in
        /// XtraAnimator.
        /// </summary>
        static readonly object TimerAnimationId = new object();
        protected void StartDelayAnimation()
        {
            // At most one timer runs per helper; a running one is left in place.
            if (IsInDelayAnimation) return;

            var inf = new TimerAnimationInfo(this, TimerAnimationId, Owner.GetDelay(), new CustomAnimationInvoker(OnTimerAnimation));
            XtraAnimator.Current.AddAnimation(inf);
        }
        protected bool IsInDelayAnimation { get { return XtraAnimator.Current.Get(this, TimerAnimationId) != null; } }
        /// <summary>
        /// When the timer fires it removes itself and sends whatever has built up.
        /// </summary>
        protected void OnTimerAnimation(BaseAnimationInfo animationInfo)
        {
            XtraAnimator.Current.Animations.Remove(animationInfo);
            ProcessDelayedAction();
        }

        /// <summary>
        /// Stops the stopwatch and cancels any pending timer, so a batch is never sent twice.
        /// Nothing is sent when the total is zero.
        /// </summary>
        void ProcessDelayedAction()
        {
            StopWatch.Stop();
            BaseAnimationInfo anim = XtraAnimator.Current.Get(this, TimerAnimationId);
            if (anim != null)
                XtraAnimator.Current.Animations.Remove(anim);
            if (DistancePrev != 0)
            {
                // Line counts are scaled by 120, the Windows wheel delta per notch; for example 3
                // becomes 360. The result is passed negated as the delta.
                var d = InPixelsPrev ? DistancePrev : DistancePrev * 120;
                var e = new MouseWheelScrollClientArgs(new DXMouseEventArgs(Control.MouseButtons, 0, LocationPrev.X, LocationPrev.Y, -d) { IsMouseEvent = true }, HorizontalPrev, InPixelsPrev,
                    DistancePrev, AllowSystemLinesCountPrev);
                Owner.ProcessClientOnMouseWheel(e);
            }
            // Reset so that a later send with no new events produces no call.
            DistancePrev = 0;
        }
        Control ISupportXtraAnimation.OwnerControl { get { return null; } }
        bool ISupportXtraAnimation.CanAnimate { get { return true; } }
    }
}
