/*
 * Merges several lists of DoubleLimits into one list of disjoint intervals ordered by start, and
 * reports whether that result differs from the first input list. DoubleLimitsUnionInfo carries the
 * merged list and that flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public class DoubleLimitsUnionInfo {
        public List<DoubleLimits> UnionResult { get; set; }
        public bool FirstIntervalWasChanged { get; set; }
        public DoubleLimitsUnionInfo(List<DoubleLimits> union, bool firstIntervalWasChanged) {
            UnionResult = union;
            FirstIntervalWasChanged = firstIntervalWasChanged;
        }
    }

    public static class LimitsCalculator {
        /// <summary>
        /// Orders by Start only and ignores End, so intervals with equal starts may come out in any
        /// order after List.Sort.
        /// </summary>
        class LimitStartComparer : IComparer<DoubleLimits> {
            public int Compare(DoubleLimits x, DoubleLimits y) {
                if (x.Start < y.Start)
                    return -1;
                else if (x.Start > y.Start)
                    return 1;
                else
                    return 0;
            }
        }
        public static DoubleLimitsUnionInfo CalculateUnion(List<List<DoubleLimits>> globalIntervals) {
            // Null, no lists, or only empty lists all give an empty union with the flag set to
            // false.
            if (globalIntervals == null || globalIntervals.Count == 0)
                return new DoubleLimitsUnionInfo(new List<DoubleLimits>(), false);
            List<DoubleLimits> totalInterval = new List<DoubleLimits>();
            for (int rangeIndex = 0; rangeIndex < globalIntervals.Count; rangeIndex++) {
                for (int i = 0; i < globalIntervals[rangeIndex].Count; i++)
                    totalInterval.Add(globalIntervals[rangeIndex][i]);
            }
            if (totalInterval.Count == 0) {
                return new DoubleLimitsUnionInfo(new List<DoubleLimits>(), false);
            }
            // A single list is merged in its given order, without sorting.
            if (globalIntervals.Count > 1)
                totalInterval.Sort(new LimitStartComparer());
            List<DoubleLimits> union = new List<DoubleLimits>();
            double newLimitStart = totalInterval[0].Start;
            double newLimitEnd = totalInterval[0].End;
            // Sweep: an interval starting past the running end closes the current interval, and
            // otherwise the running end is extended. Touching ends merge because the test is
            // strict, so [0,2],[2,3],[5,6] gives [0,3],[5,6].
            for (int i = 1; i < totalInterval.Count; i++) {
                if (newLimitEnd < totalInterval[i].Start) {
                    union.Add(new DoubleLimits(newLimitStart, newLimitEnd));
                    newLimitStart = totalInterval[i].Start;
                    newLimitEnd = totalInterval[i].End;
                }
                else {
                    if (newLimitEnd < totalInterval[i].End)
                        newLimitEnd = totalInterval[i].End;
                }
            }
            union.Add(new DoubleLimits(newLimitStart, newLimitEnd));
            // Compared element by element with SequenceEqual. The flag is true when the first list
            // was not already the merged result, including when it was empty.
            bool firstIntervalChanged = !globalIntervals[0].SequenceEqual(union);
            return new DoubleLimitsUnionInfo(union, firstIntervalChanged);
        }
    }
}
