/*
 * Carries event arguments for look-and-feel changes, kept as shared static instances, one per
 * reason, rather than created per event. Init and Dispose bracket one use of an instance. Init can
 * copy another instance's reason and resets per-use state. The style-changed instance times the
 * span from Init to Dispose and stores the milliseconds in SkinCounters.StyleChangedTime. The
 * progress instance returns to the begin state on Init and clears its progress on Dispose.
 */
using System;
using System.Diagnostics;
using CYMENEX.Skins.Info;

namespace CYMENEX.LookAndFeel {

    public class LookAndFeelChangedEventArgs : EventArgs, IDisposable {
        /// <summary>
        /// Dispose is reachable only through IDisposable, for example with a using block, and it
        /// forwards to the protected virtual Dispose.
        /// </summary>
        void IDisposable.Dispose() {
            Dispose();
            GC.SuppressFinalize(this);
        }
        LookAndFeelChangeReason reason;
        public static readonly LookAndFeelChangedEventArgs Default = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.Default);
        /// <summary>
        /// These two are subclass instances: StyleChanged measures timing, and StyleChangedProgress
        /// reports progress with reason Default.
        /// </summary>
        public static readonly LookAndFeelChangedEventArgs StyleChanged = new LookAndFeelStyleChangedEventArgs();
        public static readonly LookAndFeelChangedEventArgs StyleChangedProgress = new LookAndFeelProgressEventArgs();
        public static readonly LookAndFeelChangedEventArgs DefaultFontChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.DefaultFontChanged);
        public static readonly LookAndFeelChangedEventArgs DefaultMenuFontChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.DefaultMenuFontChanged);
        public static readonly LookAndFeelChangedEventArgs RightToLeftChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.RightToLeftChanged);
        public static readonly LookAndFeelChangedEventArgs RightToLeftLayoutChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.RightToLeftLayoutChanged);

        public static readonly LookAndFeelChangedEventArgs TouchUIModeChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.TouchUIModeChanged);
        public static readonly LookAndFeelChangedEventArgs CompactUIModeChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.CompactUIModeChanged);
        public static readonly LookAndFeelChangedEventArgs TouchScaleFactorChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.TouchScaleFactorChanged);

        public static readonly LookAndFeelChangedEventArgs RemoteConnectionOptimizationModeChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.RemoteConnectionOptimizationModeChanged);
        public static readonly LookAndFeelChangedEventArgs SystemHighContrastChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.SystemHighContrastChanged);
        public static readonly LookAndFeelChangedEventArgs RoundedWindowCornersChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.RoundedWindowCornersChanged);
        public static readonly LookAndFeelChangedEventArgs AccentColorChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.AccentColorChanged);
        public static readonly LookAndFeelChangedEventArgs WindowsAppModeChanged = new LookAndFeelChangedEventArgs(LookAndFeelChangeReason. WindowsAppModeChanged);
        sealed class LookAndFeelStyleChangedEventArgs : LookAndFeelChangedEventArgs {
            Stopwatch stopwatch = new Stopwatch();
            internal LookAndFeelStyleChangedEventArgs() : base(LookAndFeelChangeReason.StyleChanged) { }
            /// <summary>
            /// Ignores args, so the reason stays StyleChanged. Reset followed by Start discards the
            /// elapsed time of any previous use.
            /// </summary>
            protected internal sealed override LookAndFeelChangedEventArgs Init(LookAndFeelChangedEventArgs args) {
                stopwatch.Reset();
                stopwatch.Start();
                return this;
            }
            protected sealed override void Dispose() {
                stopwatch.Stop();
                // The elapsed milliseconds are cast to int when stored.
                SkinCounters.StyleChangedTime = (int)stopwatch.ElapsedMilliseconds;
            }
        }
        public LookAndFeelChangeReason Reason {
            get { return reason; }
            private set { reason = value; }
        }
        internal LookAndFeelChangedEventArgs(LookAndFeelChangeReason reason = LookAndFeelChangeReason.Default) {
            Reason = reason; 
        }
        /// <summary>
        /// A null args leaves the reason as it is. Because the instances are shared, a reason
        /// copied here stays on the instance for later uses. Returning this lets Init be called
        /// inline where the arguments are passed.
        /// </summary>
        protected internal virtual LookAndFeelChangedEventArgs Init(LookAndFeelChangedEventArgs args = null) {
            if(args != null)
                Reason = args.Reason;
            return this;
        }
        protected virtual void Dispose() {
        }
    }

    public class LookAndFeelProgressEventArgs : LookAndFeelChangedEventArgs {
        internal int state;//0 - begin, 1 - progress, 2 - end
        internal int progress;//0..100
        /// <summary>
        /// The progress instance reports reason Default, not StyleChanged, unless Init copies
        /// another reason.
        /// </summary>
        internal LookAndFeelProgressEventArgs() : base(LookAndFeelChangeReason.Default) { }
        public bool IsBegin { get { return state == 0; } }
        public bool IsProgress { get { return state == 1; } }
        public bool IsEnd { get { return state == 2; } }
        public int State { get { return state; } }
        public int Progress { get { return progress; } }
        /// <summary>
        /// Resets only the state, to begin; progress is zeroed by Dispose at the end of the
        /// previous use.
        /// </summary>
        protected internal override sealed LookAndFeelChangedEventArgs Init(LookAndFeelChangedEventArgs args = null) {
            this.state = 0;
            return base.Init(args);
        }
        protected override sealed void Dispose() {
            progress = 0;
        }
    }
}
