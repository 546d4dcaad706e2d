using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.Utils
{
    /// <summary>
    /// DTimer class that encapsulates a dynamically created timer that fires
    /// repeatedly without a specific fixed interval time. You can set
    /// timers with the same callback and the timer replaces an existing
    /// timers based on the method that the timer fires on. 
    /// 
    /// Timer will start and stop automatically when the timer information
    /// is added or when it expires.
    /// </summary>
    /// <example>
    /// // Start a timer for a use control
    /// AddTimer(method);
    /// method()
    /// {
    ///   // if any work is done remove/disable the timer it'll show back up in the list
    ///   // otherwise it keeps firing periodically
    ///   RemoveTimer(method);
    /// }
    /// </example>
    public class DTimer : IDisposable
    {
        /// <summary>
        /// Thread specific instance of timer
        /// </summary>
        [ThreadStatic]
        private static DTimer _current;

        /// <summary>
        /// Gets the thread specific instance of the DTimer
        /// </summary>
        public static DTimer Current
        {
            // Each thread gets its own instance. The Windows Forms timer ticks through the message
            // loop of the thread that first adds an action, so callbacks run on that thread.
            get
            {
                if (_current == null)
                    _current = new DTimer();
                return _current;
            }
        }

        /// <summary>
        /// -1 means no stop countdown is running.
        /// </summary>
        private int timerLastActionRemovedTime = -1;
        private System.Windows.Forms.Timer timer;

        private List<DTimerInfo> activeTimers;
        private object syncObject = new object();

        /// <summary>
        /// Time constant - how many milliseconds is the timer
        /// polling at.
        /// </summary>
        protected virtual int DefaultInterval { get { return 50; } }
        
        /// <summary>
        /// Amount of milliseconds to wait before the actual timer is
        /// disabled when no more actions are pending. Prevents continous
        /// stop/start when actions need to be fired.
        /// </summary>
        protected virtual int TimerStopDelay { get { return 1000; } }

        /// <summary>
        /// Cleans up this instance of the DTimer
        /// </summary>
        public virtual void Dispose()
        {
            // Current still returns this instance after Dispose, and a later AddTimer rebuilds the
            // list and the timer lazily.
            if (timer != null)
                timer.Dispose();
            timer = null;
            
            if (activeTimers != null)
                activeTimers.Clear();

            activeTimers = null;
        }

        /// <summary>
        /// Timed action information structure
        /// </summary>
        protected class DTimerInfo
        {
            /// <summary>
            /// Amount in milliseconds to pass before the action is fired
            /// </summary>
            public int IntervalMilliseconds { get; set; }

            /// <summary>
            /// If true the timer is constantly recurring and not
            /// removed until explicitly removed. If false the timer
            /// is removed after the first firing.
            /// </summary>
            public bool Recurring { get; set; }

            /// <summary>
            /// The method to fire when the interval expires. Takes as
            /// a parameter the Tag object passed into the AddTimer()
            /// method.
            /// </summary>
            public Action<object> Action { get; set; }


            /// <summary>
            /// Time of last firing. First time this is set when
            /// the timer is activated.
            /// </summary>
            public long LastFiredTime { get; set; }

            /// <summary>
            /// Allow associated a specific control with a timed timerAction.
            /// If the control is disposed and the timer is not recurring
            /// it is automatically removed.
            /// </summary>
            public Control OwnerControl { get; set; }

            /// <summary>
            /// Returns whether or not the specified control is disposed
            /// </summary>
            public bool IsDisposed
            {
                get
                {
                    // An action with no owner control is never treated as disposed.
                    return OwnerControl != null && OwnerControl.IsDisposed;
                }
            }

            /// <summary>
            /// Optional data object that can be used as a parameter when the timer fires
            /// </summary>
            public object Data { get; set; }
        }

        /// <summary>
        /// List of all timed actoins currently active
        /// </summary>
        protected List<DTimerInfo> ActiveTimers
        {
            get
            {
                if (activeTimers == null)
                    activeTimers = new List<DTimerInfo>();
                return activeTimers;
            }
        }
        /// <summary>
        /// Returns whether or not time actions are currently active
        /// </summary>
        public bool HasActiveTimers { get { return activeTimers != null && activeTimers.Count > 0;  } }
        

        public void AddTimer(Action<object> timerAction, int intervalMilliseconds= 500, bool recurring = false, object data = null) {
            AddTimer(timerAction, null, intervalMilliseconds, recurring, data);
        }

        /// <summary>
        /// Adds a timed timerAction to the timer. The timerAction is associated
        /// by its address (ie. the method reference), so you can only have
        /// one timer for a given method.
        /// </summary>
        /// <param name="timerAction">Timed timerAction</param>
        /// <param name="ownerControl">Optional - control used to track whether the control is disposed</param>
        /// <param name="intervalMilliseconds">Amount of time in milliseconds the timer waits for</param>
        /// <param name="recurring">Returned on an ongoing basis until timer is removed</param>
        /// <param name="data">Optional object data that is passed into the method call when the timer expires</param>
        public void AddTimer(Action<object> timerAction, Control ownerControl = null,  int intervalMilliseconds  = 500, 
                             bool recurring = false, object data = null)
        {
            if (timerAction == null)
                throw new ArgumentNullException("timerAction");
            
            // Zero and negative intervals are rejected.
            if (intervalMilliseconds < 1)
                throw new ArgumentOutOfRangeException("intervalMilliseconds");

            DTimerInfo current = null;
            lock (syncObject)
            {
                // Matches by delegate equality, meaning the same method on the same target.
                // Calling AddTimer again replaces the entry and resets LastFiredTime, so calling
                // it every 100 ms with a 500 ms interval keeps putting the call off. A new lambda
                // created on each call never matches an existing one.
                current = ActiveTimers.FirstOrDefault(q => q.Action == timerAction);
                if (current != null)
                    ActiveTimers.Remove(current);

                current = new DTimerInfo()
                {
                    Action = timerAction,
                    IntervalMilliseconds = intervalMilliseconds,
                    Recurring = recurring,
                    LastFiredTime = CurrentTime,
                    OwnerControl = ownerControl,
                    Data = data
                };
                ActiveTimers.Add(current);
            }

            OnActionAdded();
        }

        /// <summary>
        /// Removes any pending timer action from the action list. Any pending or future
        /// firings of the method timerAction will not fire
        /// </summary>
        /// <param name="timerAction">The method that will no longer fire</param>
        public void RemoveTimer(Action<object> timerAction)
        {
            if (!HasActiveTimers)
                return;

            var current = ActiveTimers.FirstOrDefault(q => q.Action == timerAction);
            // Removing an action that is not registered does nothing.
            if (current == null)
                return;

            lock (syncObject) { ActiveTimers.Remove(current); }

            OnActionRemoved();
        }

        /// <summary>
        /// Gets the current time
        /// </summary>
        protected int CurrentTime
        {
            get { return Environment.TickCount; }
        }

        /// <summary>
        /// Called whenever a timer action is added. 
        /// Note: We don't allow the timer to stop after the last action was removed 
        /// because likely we'll have to fire another action shortly so a stop/start cycle can be avoided
        /// </summary>
        private void OnActionAdded()
        {
            if (timer == null)
            {
                // Created on the first add and reused after that.
                timer = new System.Windows.Forms.Timer()
                {
                    Enabled = false,
                    Interval = DefaultInterval
                };
                timer.Tick += OnTimerTick;
            }
            if (!timer.Enabled)
            {
                // Clears any stale countdown so a restarted timer does not stop early.
                timerLastActionRemovedTime = -1;
                timer.Start();
            }
        }

        /// <summary>
        /// Event handler that is called whenever an timed timerAction item is 
        /// removed.
        /// </summary>
        private void OnActionRemoved()
        {
            if (HasActiveTimers)
                return;

            // Only a running timer needs a stop countdown.
            if (timer == null || !timer.Enabled)
                return;

            timerLastActionRemovedTime = CurrentTime;
        }

        /// <summary>
        /// Event handler for the timer tick operation.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (!HasActiveTimers)
            {
                CheckKillLastActionTimer();
                return;
            }

            lock (syncObject)
            {
                // Walks backwards so RemoveAt only shifts entries already visited. An entry added
                // by a callback goes to the end of the list and waits for the next tick.
                for (int x = ActiveTimers.Count - 1; x >= 0; x--)
                {
                    DTimerInfo current = ActiveTimers[x];

                    // Uses a strict comparison, so a 500 ms action added at tick 10000 fires on the
                    // first 50 ms poll after 10500, typically between 10501 and 10550. An action
                    // whose owner control is disposed is matched at once, whatever its interval.
                    if (unchecked((int)(CurrentTime - current.LastFiredTime)) > current.IntervalMilliseconds || current.IsDisposed)
                    {
                        // The next recurring firing is measured from this tick, not from the
                        // planned time, so any lateness from polling carries over to later
                        // firings.
                        current.LastFiredTime = CurrentTime;
                        // The action is removed before it is invoked. A one-off callback can
                        // therefore call AddTimer on itself to schedule another run, and the entry
                        // it adds is not taken out again. A disposed owner removes even a
                        // recurring action, and that action is then never invoked.
                        if (!current.Recurring || current.IsDisposed)
                            ActiveTimers.RemoveAt(x);                        

                        if (!current.IsDisposed)
                            OnTimeAction(current);
                    }
                }
            }

            // A tick that fired the last one-off action starts the stop countdown here.
            if (!HasActiveTimers)
                OnActionRemoved();
        }

        /// <summary>
        /// The actual call that runs the action method
        /// </summary>
        /// <param name="current"></param>
        private void OnTimeAction(DTimerInfo current)
        {
            current.Action.Invoke(current.Data);
        }

        /// <summary>
        /// Kills the timer if no actions have been pended for 
        /// the specified amount of time
        /// </summary>
        private void CheckKillLastActionTimer()
        {
            // With no countdown running, the idle period is measured from this tick.
            if (timerLastActionRemovedTime < 0)
            {
                timerLastActionRemovedTime = CurrentTime;
                return;
            }

            // The timer is disabled but kept, and OnActionAdded restarts it. Example: the last
            // action goes at 20000, and the timer stops on the first tick after 21000, about 20
            // polls later.
            if (CurrentTime - timerLastActionRemovedTime > TimerStopDelay)
            {
                timer.Enabled = false;
                timerLastActionRemovedTime = -1;
            }
        }
    }
}
