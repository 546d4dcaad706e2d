/*
 * Models a closed range of doubles, with tests for overlap and containment, a merge of touching or
 * overlapping ranges, and comparers that order ranges by Start or by End.
 */
namespace CYMENEX.Charts.Native {
    using CYMENEX.Utils;
    using System.Collections.Generic;
    using System;

    public class DoubleLimits
    {
        public double Start;
        public double End;

        /// <summary>
        /// Arguments may come in either order: (5, 2) and (2, 5) both give [2, 5].
        /// </summary>
        public DoubleLimits(double start, double end)
        {
            Start = Math.Min(start, end);
            End = Math.Max(start, end);
        }

        public DoubleLimits(double limit) : this(limit, limit)
        {
        }

        /// <summary>
        /// Endpoints count as inside, so [1, 3] and [3, 6] intersect.
        /// </summary>
        public bool IntersectWith(DoubleLimits limits) => 
            ((Start <= limits.End) && (End >= limits.Start)) || ((Start == limits.End) || (End == limits.Start));

        /// <summary>
        /// Returns null when the ranges do not intersect; otherwise the smallest range covering
        /// both, e.g. [1, 3] and [2, 6] give [1, 6].
        /// </summary>
        public DoubleLimits Union(DoubleLimits limits) => 
            !this.IntersectWith(limits) ? null : new DoubleLimits(Math.Min(this.Start, limits.Start), Math.Max(this.End, limits.End));

        public bool Contains(DoubleLimits doubleLimits) => 
            (Start <= doubleLimits.Start) && (End >= doubleLimits.End);

        public override string ToString() => 
            $"[{Start}, {End}]";

        public override bool Equals(object obj) => 
            ((obj is DoubleLimits) && (ComparingUtils.CompareDoubles(Start, ((DoubleLimits) obj).Start, double.Epsilon) == 0)) && (ComparingUtils.CompareDoubles(End, ((DoubleLimits) obj).End, double.Epsilon) == 0);

        public override int GetHashCode() => 
            base.GetHashCode();
    }

    internal class DoubleLimitsStartComparer : IComparer<DoubleLimits>
    {
        public int Compare(DoubleLimits x, DoubleLimits y) => 
            x.Start.CompareTo(y.Start);
    }

    internal class DoubleLimitsEndComparer : IComparer<DoubleLimits>
    {
        public int Compare(DoubleLimits x, DoubleLimits y) => 
            x.End.CompareTo(y.End);
    }
}
