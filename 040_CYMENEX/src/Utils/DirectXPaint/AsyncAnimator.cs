/*
 * Drives frame-based animations for one UI thread. A background thread wakes every few
 * milliseconds and posts a registered window message to a hidden control created on the thread
 * that built the animator. That control's WndProc runs ProcessFrameStep on its own thread, which
 * steps each animation, drops finished ones and renders the clients queued through
 * AddControlToUpdate. The animations list is the state shared by the two threads, and each member
 * here that reads or changes it does so under a lock on it. The worker exits once the list is
 * empty, and AddAnimation starts a new one.
 */
namespace CYMENEX.Utils.DirectXPaint {
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Collections.Generic;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Helpers;

    public class AsyncAnimator {
        /// <summary>
        /// Per-thread singleton: each thread that reads Default gets its own animator, and so its
        /// own hidden control whose messages that thread's loop dispatches.
        /// </summary>
        [ThreadStatic] static AsyncAnimator _default;
        MyControl control;
        Thread thread;
        /// <summary>
        /// Timer reading when the worker last posted a frame-step message; posts are spaced at
        /// least FrameInterval apart from it.
        /// </summary>
        long prevMilliseconds;
        const int PM_REMOVE = 1;
        /// <summary>
        /// Timer reading of the last DoEvents pump, so pumping runs at most once per
        /// DoEventsInterval.
        /// </summary>
        long prevDoEventsMs;

        /// <summary>
        /// Provides access to an AsyncAnimator instance.
        /// </summary>
        public static AsyncAnimator Default {
            get {
                if (_default == null) {
                    _default = new AsyncAnimator();
                }

                return _default;
            }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AsyncAnimator() {
            this.animations = new List<IAsyncAnimation>();

            this.control = new MyControl(this);
            controlsToUpdate = new List<IDirectXClient>();

            // Reading Handle creates the window on the constructing thread, so posted messages are
            // dispatched there rather than on the worker.
            ControlHandle = control.Handle;

            // At application exit the flag set by this handler ends the worker loop.
            Application.ApplicationExit += 
                new EventHandler(Application_ApplicationExit);

            Timer = new Stopwatch();
            Timer.Start(); // Ensures the timer is always working.
        }

        void Application_ApplicationExit(object sender, EventArgs e) {
            ApplicationExit = true;
        }

        Stopwatch Timer { get; set; }
        protected IntPtr ControlHandle { get; set; }
        protected bool ApplicationExit { get; set; }

        void OnThreadWork() {
            while(!ApplicationExit) {
                var tick = Timer.ElapsedMilliseconds;
                // Throttle example: with prevMilliseconds 100 and FrameInterval 5, a tick of 103
                // sleeps 3 ms and retries, while 105 posts. Nothing is posted while a frame step
                // is running, so posts do not pile up behind a slow step.
                if(InProcessFrameStep || tick - prevMilliseconds < FrameInterval) {
                    Thread.Sleep(SleepTime);
                    continue;
                }

                prevMilliseconds = tick;
                // PostMessage returns at once; the step itself runs later on the control's thread.
                NativeMethods.PostMessage(ControlHandle, MyControl.ProcessFrameStepMessage, IntPtr.Zero, IntPtr.Zero);

                // The emptiness check follows the post, so one more step runs after the last
                // animation finished. Clearing thread under the same lock AddAnimation takes means
                // a new animation is either seen here or finds no thread and starts one.
                lock(animations) {
                    if(animations.Count == 0) {
                        thread = null;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pumps the thread's pending messages so input and painting keep flowing during frame
        /// steps.
        /// </summary>
        void DoEvents() {
            NativeMethods.NativeMessage m;
            var tick = Timer.ElapsedMilliseconds;
            // 0x0001 equals PM_REMOVE, so each peeked message leaves the queue; frame-step
            // messages leave it without being dispatched, which drops queued duplicates.
            while(NativeMethods.PeekMessage(out m, IntPtr.Zero, 0, 0, 0x0001)) {
                if(m.msg != MyControl.ProcessFrameStepMessage) {
                    NativeMethods.TranslateMessage(ref m);
                    NativeMethods.DispatchMessage(ref m);
                }
                // Budget of about 10 ms, checked only after each message, so one slow handler can
                // run past it.
                if(Timer.ElapsedMilliseconds - tick > 10) {
                    break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the animator performs a frame step operation.
        /// </summary>
        public bool InProcessFrameStep { get; set; }

        void ProcessFrameStep() {
            // Re-entrancy guard: a message dispatched by DoEvents or by an animation callback
            // cannot start a nested step.
            if(InProcessFrameStep)
                return;
            InProcessFrameStep = true;
            try {
                var tick = Timer.ElapsedMilliseconds;
                if(tick - prevDoEventsMs > DoEventsInterval) {
                    DoEvents();
                    prevDoEventsMs = tick;
                }

                int step = 0;
                // Indexing instead of foreach lets the list change during the loop; the lock
                // covers only the read, so OnFrameStep runs unlocked.
                while(step < animations.Count) {
                    IAsyncAnimation anim = null;
                    lock(animations) {
                        if(step >= animations.Count)
                            break;
                        anim = animations[step];
                    }
                    anim.CurrentTick = DateTime.Now.Ticks;
                    anim.OnFrameStep();
                    // A finished animation is removed and step stays put because the next one
                    // shifts into its index: in [A, B, C], if A finishes at step 0, B becomes
                    // index 0.
                    if(!anim.Active) {
                        RemoveAnimation(anim);
                    }
                    else
                        step++;
                }

                // Each client queued while animations ran gets one render pass, then the queue is
                // emptied for the next step.
                foreach(var client in ControlsToUpdate) {
                    var imageAdapter = client.DirectXProvider;
                    if(imageAdapter != null)
                        imageAdapter.RenderDirtyRects(null);
                }
                ControlsToUpdate.Clear();
            }
            finally {
                // Reset in finally so an exception from an animation does not leave every later
                // step skipped.
                InProcessFrameStep = false;
            }
        }

        readonly List<IDirectXClient> controlsToUpdate;
        /// <summary>
        /// Gets a list of controls to refresh.
        /// </summary>
        List<IDirectXClient> ControlsToUpdate { get { return controlsToUpdate; } }

        readonly List<IAsyncAnimation> animations;
        /// <summary>
        /// Gets a list of animations.
        /// </summary>
        public List<IAsyncAnimation> Animations { get { return animations; } }

        /// <summary>
        /// Adds the specified animation.
        /// </summary>
        /// <param name="animation">An animation to add.</param>
        public void AddAnimation(IAsyncAnimation animation) {
            // Ticks are reset before the add, so elapsed time counts from this call.
            animation.ResetTicks();
            lock(animations) {
                animations.Add(animation);
                // Starts a worker when none exists or the previous one has exited.
                if(thread == null || !thread.IsAlive) {
                    thread = new Thread(new ThreadStart(OnThreadWork));
                    thread.Start();
                }
            }
        }
        /// <summary>
        /// Removes the specified animation.
        /// </summary>
        /// <param name="info">An animation to remove.</param>
        public void RemoveAnimation(IAsyncAnimation info) {
            lock(animations) {
                animations.Remove(info);
            }
            // Also removed from XtraAnimator.Current's list, which the owner-based overloads do
            // not do.
            XtraAnimator.Current.Animations.Remove(info);
        }
        /// <summary>
        /// Removes all animations with the specified owner.
        /// </summary>
        /// <param name="owner">The owner object.</param>
        public void RemoveAnimation(ISupportXtraAnimation owner) {
            RemoveAnimation(owner, null);
        }
        /// <summary>
        /// Disposes and removes only the first animation whose AnimatedObject is owner and whose
        /// AnimationId matches; a null animationId matches any id.
        /// </summary>
        public void RemoveAnimation(ISupportXtraAnimation owner, object animationId) {
            lock(animations) {
                for(int i = 0; i < animations.Count; i++) {
                    var animation = animations[i] as BaseAnimationInfo;
                    if(animation != null && animation.AnimatedObject == owner) {
                        // Ids are compared with == on object, that is by reference, so a boxed
                        // value matches only the same boxed instance.
                        if(animationId == null || animation.AnimationId == animationId) {
                            animation.Dispose();
                            animations.RemoveAt(i);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets the animation by its owner.
        /// </summary>
        /// <param name="owner">An animation owner.</param>
        public BaseAnimationInfo GetAnimation(ISupportXtraAnimation owner) {
            return GetAnimation(owner, null);
        }
        /// <summary>
        /// Gets the animation by its owner.
        /// </summary>
        /// <param name="owner">An animation owner.</param>
        /// <param name="animationId">An animation Id.</param>
        public BaseAnimationInfo GetAnimation(ISupportXtraAnimation owner, object animationId) {
            // Same matching as the owner-based removal; returns the first match, or null when none
            // matches.
            lock(animations) {
                for(int i = 0; i < animations.Count; i++) {
                    var animation = animations[i] as BaseAnimationInfo;
                    if(animation != null && animation.AnimatedObject == owner) {
                        if(animationId == null || animation.AnimationId == animationId) {
                            return animation;
                        }
                    }
                }
            }
            return null;
        }

        protected internal void AddControlToUpdate(IDirectXClient client) {
            // With no animations there is no frame step to wait for, so the client renders at
            // once; otherwise it is queued once for the end of the next step.
            if(Animations.Count == 0) {
                var imageAdapter = client.DirectXProvider;
                if(imageAdapter != null)
                    imageAdapter.RenderDirtyRects(null);
            }
            else
                if(!ControlsToUpdate.Contains(client))
                    ControlsToUpdate.Add(client);
        }

        internal class MyControl : Control {
            public static int ProcessFrameStepMessage { get; private set; }
            static MyControl() {
                // RegisterWindowMessage returns the same id for the same string, so the worker's
                // posts and the WndProc filter agree; it is registered once, in the static
                // constructor.
                ProcessFrameStepMessage = NativeMethods.RegisterWindowMessage("CYMENEX.AsyncAnimator.ProcessFrameStepMessage");
            }
            public MyControl(AsyncAnimator owner) {
                Owner = owner;
            }
            protected AsyncAnimator Owner { get; private set; }
            protected override void WndProc(ref Message m) {
                if(m.Msg == ProcessFrameStepMessage) {
                    Owner.ProcessFrameStep();
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Milliseconds: posts at least 5 apart (about 200 steps per second at most), 3 ms sleeps
        /// while waiting, pumping at most every 50.
        /// </summary>
        static readonly long FrameInterval = 5;
        static int SleepTime = 3;
        static readonly long DoEventsInterval = 50;
    }
}
