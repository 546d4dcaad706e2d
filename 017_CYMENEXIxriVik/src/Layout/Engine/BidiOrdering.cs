/*
 * Computes the left-to-right display order of a range of boxes from their bidirectional embedding
 * levels. BidiOrdering starts from the natural order of box indices and scans it once, reversing
 * runs in place whenever the level falls. BidiOrderingExt supplies each box's level from a
 * BoxCollection and wraps the result for callers.
 */
using System;
namespace CYMENEX.IxriVik.Layout.Engine
{
    public struct BidiOrdering
    {
        readonly int spanStart;
        readonly int spanCount;
        /// <summary>
        /// Holds absolute box indices (spanStart + i), not offsets. Produce reorders this array in
        /// place and returns it.
        /// </summary>
        readonly int[] spanIndices;
        readonly Func<int, int> indexToBidiLevel;
        public BidiOrdering(int spanStart, int spanCount, Func<int, int> indexToBidiLevel)
        {
            this.spanStart = spanStart;
            this.spanCount = spanCount;
            this.indexToBidiLevel = indexToBidiLevel;
            this.spanIndices = new int[spanCount];
            for (int i = 0; i < spanCount; i++)
            {
                spanIndices[i] = spanStart + i;
            }
        }
        public int[] Produce()
        {
            // With zero or one span there is nothing to reorder, so the natural order is returned
            // unchanged.
            if (spanCount <= 1)
                return spanIndices;
            int runStart = 0;
            int currentLevel = indexToBidiLevel(spanStart);
            for (int spanSortedIndex = 0; spanSortedIndex < spanCount; spanSortedIndex++)
            {
                int nextSpanSortedIndex = spanSortedIndex + 1;
                // Past the last span the next level counts as 0, so every run still open is closed
                // at the end. For example, levels [0,1,1,0] give the order [0,2,1,3].
                int nextLevel = nextSpanSortedIndex < spanCount ? indexToBidiLevel(spanIndices[nextSpanSortedIndex]) : 0;
                if (currentLevel > nextLevel)
                {
                    do
                    {
                        int previousRunLevel = GetPreviousLevel(ref runStart, currentLevel);
                        // A run is reversed when the smaller of its two level drops is odd.
                        // Because runs close from the innermost outwards, the reversals of nested
                        // runs combine.
                        if ((Math.Min(currentLevel - nextLevel, currentLevel - previousRunLevel) & 1) != 0)
                            Array.Reverse(spanIndices, runStart, nextSpanSortedIndex - runStart);
                        // The closed run joins the enclosing level, and the loop keeps closing
                        // outer runs until the level falls to nextLevel.
                        currentLevel = Math.Max(previousRunLevel, nextLevel);
                    } while (currentLevel > nextLevel);
                }
                else if (currentLevel < nextLevel)
                {
                    currentLevel = nextLevel;
                    // A rise in level opens a new run at the next position.
                    runStart = spanSortedIndex + 1;
                }
            }
            return spanIndices;
        }
        /// <summary>
        /// Moves runStart back to the first element of the run at currentLevel or higher, then
        /// returns the level just before that run. It returns 0 when the run reaches the array
        /// start.
        /// </summary>
        private int GetPreviousLevel(ref int runStart, int currentLevel)
        {
            while (runStart > 0)
            {
                if (indexToBidiLevel(spanIndices[--runStart]) < currentLevel)
                    return indexToBidiLevel(spanIndices[runStart++]);
            }
            return 0;
        }
    }
    public static class BidiOrderingExt
    {
        public static IBoxCollectionVisualOrder CreateBoxCollectionVisualOrder(this BoxCollection boxes)
        {
            // With one box or none the order is trivial, so a wrapper without a computed order is
            // returned.
            if (boxes.Count <= 1)
                return new BoxCollectionFakeVisualOrder(boxes);
            int[] visualOrder = CreateBoxCollectionVisualOrder(boxes, 0, boxes.Count);
            return new BoxCollectionVisualOrder(boxes, visualOrder);
        }
        public static int[] CreateBoxCollectionVisualOrder(this BoxCollection boxes, RowBoxRange range)
        {
            return CreateBoxCollectionVisualOrder(boxes, range.FirstBoxIndex, range.BoxCount);
        }
        public static int[] CreateBoxCollectionVisualOrder(this BoxCollection boxes, int start, int count)
        {
            int[] visualOrder = new BidiOrdering(start, count, delegate (int index)
            {
                // The delegate receives absolute box indices and reads each box's level through
                // IHasBidiLevel.
                IHasBidiLevel spanElement = boxes[index] as IHasBidiLevel;
                return spanElement.BidiLevel;
            }).Produce();
            return visualOrder;
        }
    }
}
