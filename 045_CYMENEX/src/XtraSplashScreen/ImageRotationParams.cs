/*
 * Immutable pair of tick count and total duration that sets an image rotation: the number of steps
 * in one full turn and how long the turn takes. ImageAnimationHelper reads it on Start. Two values
 * are equal when both fields match.
 */
using System;
using System.Diagnostics;

namespace CYMENEX.XtraSplashScreen
{
    [DebuggerDisplay("ImageRotationParams(Ticks={Ticks},Duration={Duration})")]
    public struct ImageRotationParams : IEquatable<ImageRotationParams>
    {
        public ImageRotationParams(int ticks, int duration)
        {
            Ticks = ticks;
            Duration = duration;
        }

        public int Duration { get; }
        public int Ticks { get; }

        public bool Equals(ImageRotationParams other)
        {
            // Equality compares both fields, so (12, 1200) and (12, 600) are different.
            return Ticks == other.Ticks
                && Duration == other.Duration;
        }

        public override bool Equals(object obj)
        {
            return Equals((ImageRotationParams)obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
