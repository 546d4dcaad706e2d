/*
 * Animates a double value from a start to an end on a Windows Forms timer. Start stores an
 * AnimationOptions whose step sign follows the direction, then starts the timer. Each tick adds
 * the step, passes the result through the easing function, and reports it to the callback. Once
 * the end is reached or passed, the exact end value is reported and Stop runs, which resets the
 * options and calls the finished callback.
 */
using CYMENEX.Utils;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PropertyAnimationHelper : IDisposable
    {
        public PropertyAnimationHelper(Action<double> animationAction, Action animationFinishedAction = null, IAnimationEasingFunction easingFunction = null)
        {
            Guard.ArgumentNotNull(animationAction, "action");
            this.animationAction = animationAction;
            this.animationFinishedAction = animationFinishedAction;
            options = TurnOff();
            timerLazy = new Lazy<Timer>(CreateTimer);
            // A missing easing function defaults to linear, which leaves each stepped value
            // unchanged.
            this.easingFunction = easingFunction ?? new LinearAnimationFunction();
        }

        private static AnimationOptions TurnOn(double startValue, double endValue, int tickPeriod, double step)
        {
            // The step's sign is made to point toward the end value, so callers give only its
            // size. Start 10 and end 0 with step 3 store −3.
            return new AnimationOptions(true, startValue, endValue, tickPeriod, endValue >= startValue ? step : -step);
        }

        private static AnimationOptions TurnOff()
        {
            return new AnimationOptions(false, 0, 0, 0, 0);
        }

        private Timer CreateTimer()
        {
            var timer = new Timer();
            timer.Tick += OnTimerTick;
            return timer;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Easing is applied to the accumulated value, not to a 0–1 progress fraction. With
            // start 0, end 10 and step 3, the linear path reports 3, 6 and 9, then 12 passes the
            // end, so 10 is reported and the animation stops.
            Options.Value = EasingFunction.Ease((Options.Value + Options.Step));
            if (IsFinalTick(Options.Value))
            {
                animationAction(Options.EndValue);
                Stop();
            }
            else
                animationAction(Options.Value);
        }

        public void Start(double startValue, double endValue, int tickPeriod, double step = 1)
        {
            // Options are replaced before the timer starts, so a restart begins again from
            // startValue.
            options = TurnOn(startValue, endValue, tickPeriod, step);
            Timer.Interval = tickPeriod;
            Timer.Start();
        }

        public void Stop()
        {
            options = TurnOff();
            Timer.Stop();
            // The finished callback runs on every Stop, including a manual Stop while idle, not
            // only when the end is reached.
            OnAnimationFinished();
        }

        private void OnAnimationFinished()
        {
            animationFinishedAction?.Invoke();
        }

        private bool IsFinalTick(double value)
        {
            // The direction is read the same way as in TurnOn, so a descending range finishes when
            // the value falls to or below the end.
            return Options.EndValue >= Options.StartValue
                ? value >= Options.EndValue
                : value <= Options.EndValue;
        }

        public bool IsRun => Options.IsRun;

        public AnimationOptions Options => options;

        internal Timer Timer => timerLazy.Value;

        internal IAnimationEasingFunction EasingFunction => easingFunction;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The timer is disposed only if it was created, so disposing never creates one. The
            // finished callback is not invoked here.
            if (disposing && timerLazy.IsValueCreated)
                Timer.Dispose();
        }

        private readonly IAnimationEasingFunction easingFunction;
        private readonly Action<double> animationAction;
        private readonly Action animationFinishedAction;
        private AnimationOptions options;
        private readonly Lazy<Timer> timerLazy;

        /// <summary>
        /// Snapshot of one animation run. Everything is fixed at construction except Value, which
        /// starts at startValue and which only this assembly can set.
        /// </summary>
        public class AnimationOptions
        {
            private readonly double startValue;
            private readonly double endValue;
            private readonly int tickPeriod;
            private readonly double step;
            private readonly bool isRun;
            private double value;

            public AnimationOptions(bool isRun, double startValue, double endValue, int tickPeriod, double step)
            {
                this.isRun = isRun;
                this.startValue = startValue;
                this.endValue = endValue;
                this.tickPeriod = tickPeriod;
                this.step = step;
                value = startValue;
            }

            public bool IsRun => isRun;

            public double StartValue => startValue;

            public double EndValue => endValue;

            public double Step => step;

            public int TickPeriod => tickPeriod;

            public double Value
            {
                get { return value; }
                internal set { this.value = value; }
            }
        }
    }
}
