using CYMENEX.Charts.Native;
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    /// <summary>
    /// Special values are preserved, no other distorsion or consistency garantuees.
    /// </summary>
    public static class LargeScaleHelper
    {
        /// <summary>
        /// This is a safety border, which allows for some BIG mistakes, that is, overflowing when the <see cref="float"/> value range was approached.
        /// </summary>
        const int mistakeCriterion = 8388600;

        /// <summary>
        /// NaN fails both comparisons, so it counts as invalid, but the clamp below passes it
        /// through unchanged.
        /// </summary>
        private static bool IsValid(double value) => value <= mistakeCriterion && value >= -mistakeCriterion;
        private static bool IsValid(GRealPoint2D point) => IsValid(point.X) && IsValid(point.Y);

        private static double Validate(double value)
        {
            // The limit sits just under 2^23, where float spacing reaches 1, leaving headroom
            // before float overflow.
            if(value > mistakeCriterion) return mistakeCriterion; else
            if(value < -mistakeCriterion) return -mistakeCriterion;
            return value;
        }
        /// <summary>
        /// The given point is assumed to be invalid. <br />
        /// If only one coordinate is out of range, that one is clamped; otherwise the larger one in absolute value is clamped and the other is scaled by the same factor.
        /// </summary>
        private static GRealPoint2D Validate(GRealPoint2D point)
        {
            if (IsValid(point.X))
            {
                return IsValid(point.Y) ? point : new GRealPoint2D(point.X, Validate(point.Y));
            }else if (IsValid(point.Y))
            {
                return new GRealPoint2D(Validate(point.X), point.Y);
            }
            // The larger coordinate is clamped, so the scaled one stays within range and the point
            // keeps its direction.
            if(Math.Abs(point.X) > Math.Abs(point.Y))
            {
                // Example: (16777200, -10000000) gives factor 0.5, producing (8388600, -5000000).
                return new GRealPoint2D(Validate(point.X), point.Y * Math.Abs(mistakeCriterion / point.X));
            }
            else
            {
                return new GRealPoint2D(point.X * Math.Abs(mistakeCriterion / point.Y), Validate(point.Y));
            }
        }

        /// <summary>
        /// Validates and rectifies the coordinates.
        /// </summary>
        public static void Validate(List<GRealPoint2D> points)
        {
            // Points are replaced in place and valid points are left untouched. An empty list does
            // nothing.
            for (int i = 0; i < points.Count; i++)
                if (!IsValid(points[i])) points[i] = Validate(points[i]);
        }
    }
}
