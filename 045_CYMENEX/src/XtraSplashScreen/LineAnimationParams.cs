/*
 * Immutable description of a dot row: the number of dots, each dot's diameter, and the gap between
 * dots. LineAnimationHelper reads these on Start to place and fade the dots. The type can also
 * report the row's total size and make a copy scaled by a factor. Equality compares all three
 * fields.
 */
using CYMENEX.Utils.Layout;
using System;
using System.Diagnostics;
using System.Drawing;

namespace CYMENEX.XtraSplashScreen
{
    [DebuggerDisplay("LineAnimationParams(PointCount={PointCount}")]
    public struct LineAnimationParams : IEquatable<LineAnimationParams>
    {
        public LineAnimationParams(int pointCount, int pointSize, int indent)
        {
            PointCount = pointCount;
            PointSize = pointSize;
            Indent = indent;
        }

        public int PointCount { get; }
        public int PointSize { get; }
        public int Indent { get; }

        public bool Equals(LineAnimationParams other)
        {
            return PointCount == other.PointCount
                && PointSize == other.PointSize
                && Indent == other.Indent;
        }

        public override bool Equals(object obj)
        {
            return Equals((LineAnimationParams)obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// The point count is kept, and the pixel sizes are rounded through MathHelper.RoundToInt.
        /// A factor of 1.5 turns size 8 and indent 4 into 12 and 6.
        /// </summary>
        internal LineAnimationParams Scale(float factor)
        {
            return new LineAnimationParams(PointCount,
                                           MathHelper.RoundToInt(PointSize * factor),
                                           MathHelper.RoundToInt(Indent * factor));
        }
        internal Size GetPointSize()
        {
            return new Size(PointSize, PointSize);
        }

        internal Size GetSize()
        {
            // The width is N dots plus N−1 gaps. For example, 5 dots of size 8 with indent 4 give
            // 40 + 16 = 56 pixels, and the height is one dot.
            return new Size(PointSize * PointCount + Indent * (PointCount - 1), PointSize);
        }
    }
}
