/*
 * Base for overlay animations driven by a Windows Forms timer created on first use. A subclass
 * calls StartTimer from Start. On each tick the timer runs the subclass's OnTick and then the
 * invalidate callback, so the repaint sees the updated state. Stop and Dispose stop the timer
 * through StopTimer.
 */
using CYMENEX.Utils;
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    public abstract class OverlayAnimationHelperBase : IDisposable
    {
        private Lazy<Timer> timerLazy;
        private bool wasRun;
        private readonly Action invalidate;

        public abstract void Start();

        public abstract void Draw(OverlayLayeredWindowObjectInfoArgs drawArgs);

        protected OverlayAnimationHelperBase(Action invalidate)
        {
            Guard.ArgumentNotNull(invalidate, nameof(invalidate));
            this.invalidate = invalidate;
            wasRun = false;
            // Deferring creation means that no timer exists until StartTimer, StopTimer or
            // TimerInterval first reads Value.
            timerLazy = new Lazy<Timer>(CreateTimer);
        }

        private Timer CreateTimer()
        {
            var timer = new Timer();
            // OnTick runs before invalidate, so Draw always paints the state of the tick that just
            // happened.
            timer.Tick += (s, e) => { OnTick(); invalidate(); };
            return timer;
        }

        protected void StartTimer(int interval)
        {
            wasRun = true;
            timerLazy.Value.Interval = interval;
            timerLazy.Value.Start();
        }

        protected void StopTimer()
        {
            wasRun = false;
            // Reading Value here creates a timer if none exists yet, even though it is only being
            // stopped.
            timerLazy.Value.Stop();
        }

        internal int TimerInterval => timerLazy.Value.Interval;

        protected abstract void OnTick();

        public virtual void Stop()
        {
            StopTimer();
        }

        public virtual bool IsRun => wasRun;

        public virtual void Dispose()
        {
            // Dispose goes through the virtual Stop so that subclasses can reset their own state
            // before the timer is released.
            if (IsRun)
                Stop();
            DisposeHelper.Dispose(ref timerLazy);
        }
    }
}
