/*
 * Drives a timed scroll from a start value to an end value and reports each intermediate value to
 * an ISupportAnimatedScroll owner. Scroll or ScrollGrid starts the motion, which calls
 * OnScrollStart, starts a Stopwatch and starts a Timer. On each tick, the elapsed seconds are
 * turned into a position along either a straight line or a constant-then-decelerating curve, and
 * OnScroll receives that position. OnScrollFinish is called once the time has run out or the
 * scroll is cancelled. A call made while a scroll is running retargets that scroll from its
 * current value. The DirectX subclass replaces all of this with a single call to a scroller.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.Drawing.Animation 
{
    public class AnimatedScrollHelper
    {
        private Timer timer;
        protected ISupportAnimatedScroll owner;
        public int Minimum { get; set; } = int.MinValue;
        public int Maximum { get; set; } = int.MaxValue;
        public float DecelerationStart { get; set; } = 0.15f;
        public AnimatedScrollHelper(ISupportAnimatedScroll owner)
        {
            this.owner = owner;
            this.timer = new Timer();
            InitializeTimer();
        }
        protected virtual void InitializeTimer()
        {
            // The timer is set to tick every millisecond, so that positions are recomputed as
            // often as ticks are delivered.
            Timer.Interval = 1;
            Timer.Tick += new EventHandler(OnTimerTick);
        }
        public virtual void Cancel()
        {
            // Does nothing when idle. Otherwise the owner receives the last value reached and then
            // the finish notification.
            if (!animating) return;
            animating = false;
            Timer.Stop();
            owner.OnScroll(currentValue);
            owner.OnScrollFinish();
        }
        bool animating;
        public bool Animating { get { return animating; } }
        long startTime;
        protected virtual void OnTimerTick(object sender, EventArgs e)
        {
            // The Stopwatch reports milliseconds, so Time and CurrentTime are in seconds.
            currentTime = (Stopwatch.ElapsedMilliseconds) * 0.001f;
            double delta = Calc(CurrentTime);
            // The reported value only moves toward End and is clamped at End, so a computed value
            // that lags behind or overshoots never moves the owner backward or past the target.
            if (End > Start)
            {
                if (delta > End) currentValue = End;
                else if (delta > currentValue) currentValue = delta;
            }
            else
            {
                if (delta < End) currentValue = End;
                else if (delta < currentValue) currentValue = delta;
            }
            owner.OnScroll(currentValue);
            // The timer stops once the elapsed time reaches Time. At that point the smooth curve
            // has reached End exactly.
            if (CurrentTime >= Time)
            {

                Timer.Stop();
                animating = false;
                owner.OnScrollFinish();
            }
        }
        protected Timer Timer { get { return timer; } }
        
        double currentTime;
        public double CurrentTime { get { return currentTime; } }
        bool smooth;
        public bool IsSmoothScroll { get { return smooth; } }
        protected float Start { get; set; }
        protected float End { get; set; }
        protected float Time { get; set; }
        protected void Init(float start, float end, float time, bool bSmooth)
        {
            Start = start;
            End = end;
            Time = time;
            currentValue = start;
            smooth = bSmooth;
            owner.OnScrollStart();
        }
        public void Scroll(float from, float to, float time, bool bSmooth, bool restart)
        {
            // When a scroll is running and no restart is requested, the remaining distance is
            // added to the new target. For example, with End at 100, the current value at 40 and a
            // request to reach 50, the target becomes 110, which is then clamped to Minimum and
            // Maximum.
            if (!restart && Animating)
            {
                to += (float)(End - currentValue);
                to = Math.Max(Minimum, to);
                to = Math.Min(Maximum, to);
            }
            Scroll(from, to, time, bSmooth);
        }
        protected Stopwatch Stopwatch { get; set; }
        public void Scroll(float from, float to, float time, bool bSmooth)
        {
            ScrollCore(from, to, time, bSmooth, false);
        }

        public void ScrollGrid(float from, float to, float time, bool bSmooth)
        {
            ScrollCore(from, to, time, bSmooth, true);
        }
        protected virtual void ScrollCore(float from, float to, float time, bool bSmooth, bool bGrid)
        {
            if (Animating)
            {
                // A running scroll is retargeted from currentValue using the time still left, and
                // it is always switched to smooth. A ScrollGrid call keeps the existing Stopwatch,
                // so its elapsed time still counts from the first start.
                if (to == End) return;
                Init((float)currentValue, to, (float)(time - currentTime), true);
                startTime = DateTime.Now.Ticks;
                if (!bGrid) Stopwatch.Restart();
                return;
            }
            // When idle, the scroll gets a fresh Stopwatch, and animating is set only after the
            // timer starts.
            Timer.Stop();
            Init(from, to, time, bSmooth);
            startTime = DateTime.Now.Ticks;
            Stopwatch = new Stopwatch();
            Stopwatch.Start();
            Timer.Start();
            animating = true;
        }
        private double Calc(double time)
        {
            if (!IsSmoothScroll) return CalcLine(time);
            return CalcSmooth(time);
        }
        double currentValue;
        private double CalcLine(double time)
        {
            return Start + time / Time * (End - Start);
        }
        protected double CalcSpeed()
        {
            // Chooses the cruising speed so that the distance covered by CalcSmooth equals End
            // minus Start.
            double delta = End - Start;
            double AccelerationTime = ((1 - DecelerationStart) * Time);
            return (2 * delta) / (2 * Time - AccelerationTime);
        }
        private double CalcSmooth(double time)
        {
            // The curve cruises at speed v for the first DecelerationStart fraction of Time, then
            // slows down evenly to zero at Time. For example, with Start 0, End 100, Time 1 and
            // 0.15, v is about 173.9 and the value at 0.15 is about 26.1. After the remaining 0.85
            // seconds it is 26.1 + 147.8 − 73.9 = 100.
            double AccelerationTime = Time * DecelerationStart;
            double LineTime = Time - AccelerationTime;
            double v = CalcSpeed();
            if (time < AccelerationTime)
                return Start + v * time;
            else
            {
                double distance1 = v * AccelerationTime;
                double t = time - AccelerationTime;
                double a = v / LineTime;
                return Start + distance1 + v * t - 0.5 * a * t * t;
            }
        }
        public virtual void UpdateRects(Rectangle invalidateRect, Rectangle scrollRect) { }
    }
    
    public class DxAnimatedScrollHelper : AnimatedScrollHelper
    {
        /// <summary>
        /// The constructor stores the scroller, and each later call forwards to it.
        /// </summary>
        private DirectXPaint.DirectXScroller scroller;
        public DxAnimatedScrollHelper(ISupportAnimatedScroll owner, DirectXPaint.DirectXScroller scroller)
            : base(owner)
        {
            this.scroller = scroller;
        }
        protected override void ScrollCore(float from, float to, float time, bool bSmooth, bool bGrid) {
            // Time and smoothing are ignored, and the truncated difference goes straight to the
            // scroller. The owner is told the scroll finished immediately when the scroller does
            // not accept it.
            if(!scroller.Scroll((int)(to - from), false))
                owner.OnScrollFinish();
        }
            
        public override void UpdateRects(Rectangle invalidateRect, Rectangle scrollRect)
        {
            scroller.ScrollableBounds = scrollRect;
            // The scroll area and invalidated area are handed to the scroller, and its offset is
            // reset.
            scroller.Offset = Point.Empty;
            scroller.InvalidateRect = invalidateRect;
        }
        /// <summary>
        /// Does nothing, because this helper never starts its own timer.
        /// </summary>
        public override void Cancel() { }
    }
}
