/*
 * Rotates an overlay image by whole degrees on a timer. Start reads the tick count and duration
 * from the supplied callback, starts the base timer with an interval of duration divided by ticks,
 * and installs a running RotationState. Each base-timer tick advances the state and recomputes the
 * angle, after which the base asks for a repaint. Draw then paints the image turned about its
 * pivot. Stop swaps in a non-running state, which IsRun reports, and stops the timer.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ImageAnimationHelper : OverlayAnimationHelperBase
    {
        /// <summary>Initializes a new instance of the <see cref="CYMENEX.XtraSplashScreen.ImageAnimationHelper"/> class.</summary>
        public ImageAnimationHelper(Action invalidate, Func<ImageRotationParams> getParams)
            : base(invalidate)
        {
            Guard.ArgumentNotNull(getParams, nameof(getParams));
            this.getParams = getParams;
            rotationAngle = 0;
            // A non-running state is installed at once, so IsRun is false and OnTick has a valid
            // object before Start is called.
            rotationState = TurnOff();
        }

        /// <summary>Overrides the default behaviour. Draws the image rotated.</summary>
        public override void Draw(OverlayLayeredWindowObjectInfoArgs args)
        {
            Rectangle imageBounds = args.ImageBounds;
            Point pivot = imageBounds.GetPivot();
            var cache = args.Cache;
            try
            {
                // Both steps are prepended, so the image is first rotated about the origin and
                // then moved to the pivot. Drawing it centered on the origin makes it turn about
                // the pivot.
                cache.Paint.TranslateTransform(cache.Graphics, pivot.X, pivot.Y, MatrixOrder.Prepend);
                cache.Paint.RotateTransform(cache.Graphics, rotationAngle, MatrixOrder.Prepend);
                cache.DrawImage(args.Image,
                    new Rectangle(-imageBounds.Width / 2, -imageBounds.Height / 2, imageBounds.Width, imageBounds.Height),
                    args.ImageAlpha);
            }
            finally
            {
                // ResetTransform clears the whole graphics transform, including anything set
                // before Draw, and not only the two steps added here.
                cache.Paint.ResetTransform(cache.Graphics);
            }
        }

        /// <summary>
        /// The running flag comes from RotationState, which Start and Stop replace, not from the
        /// base class flag.
        /// </summary>
        public override bool IsRun => rotationState.IsRun;

        /// <summary>Overrides the default behaviour with <see cref="T:CYMENEX.XtraSplashScreen.ImageAnimationHelper.RotationState"/> of a rotation conditions.</summary>
        public override void Start()
        {
            var @params = getParams();
            // At least two ticks per turn and a positive duration are required before the timer
            // starts.
            if (@params.Ticks <= 1)
                throw new ArgumentException("tickCount");
            if (@params.Duration < 1)
                throw new ArgumentException("duration");
            // Integer division sets the tick interval. For example, a duration of 1200 with 12
            // ticks gives a 100 ms interval.
            StartTimer(@params.Duration / @params.Ticks);
            rotationState = TurnOn(@params.Ticks);
        }

        public override void Stop()
        {
            // rotationAngle is not reset, so the image keeps its last angle until a later tick
            // changes it.
            rotationState = TurnOff();
            base.Stop();
        }

        protected override void OnTick()
        {
            ++rotationState.Tick;
            // Integer arithmetic with 12 ticks per turn: tick 3 gives 360·3/12 = 90°, and tick 12
            // gives 360 % 360 = 0°, so the angle wraps each full turn.
            rotationAngle = 360 * rotationState.Tick / rotationState.TickCount % 360;
        }

        private static RotationState TurnOn(int tickCount)
        {
            return new RotationState(tickCount);
        }

        private static RotationState TurnOff()
        {
            return new RotationState(0, false);
        }

        private readonly Func<ImageRotationParams> getParams;
        private int rotationAngle;
        private RotationState rotationState;

        /// <summary>Current behavior of the image rotation <see cref="T:CYMENEX.XtraSplashScreen.ImageAnimationHelper"/>.</summary>
        private class RotationState
        {
            /// <summary>Initializes a new instance of the <see cref="T:CYMENEX.XtraSplashScreen.ImageAnimationHelper.RotationState"/> class.</summary>
            public RotationState(int tickCount, bool isRun = true)
            {
                IsRun = isRun;
                Tick = 0;
                TickCount = tickCount;
            }

            /// <summary>Ticks when the image turns.</summary>
            public int Tick { get; set; }

            /// <summary>Turn on and off the image turn.</summary>
            public bool IsRun { get; }

            /// <summary>Number of ticks when the image turns 360 degrees.</summary>
            public int TickCount { get; }
        }
    }
}
