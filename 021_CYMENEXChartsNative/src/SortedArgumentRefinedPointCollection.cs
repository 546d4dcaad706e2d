/*
 * Keeps refined points ordered by argument and exposes them as a list of IPointInteraction.
 * Lookups rely on BinarySearch from the base class over the live slice of the Points array, which
 * starts at Offset and holds Count entries. GetIndexByArgument then moves across runs of equal
 * arguments to their left or right end. InsertRangeWithoutTesting splices a whole block in at one
 * position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class SortedArgumentRefinedPointCollection : SortedRefinedPointCollectionBase, IList<IPointInteraction>
    {
        #region Properties

        public int MinPointIndex
        {
            // Returns the first index whose Argument passes IsValidDouble. If no entry passes, it
            // returns 0 for a non-empty collection and -1 for an empty one.
            get
            {
                for (int i = 0; i < Count; i++)
                    if (GeometricUtils.IsValidDouble(Points[i + Offset].Argument))
                        return i;
                return Count > 0 ? 0 : -1;
            }
        }

        public int MaxPointIndex
        {
            // Mirror of MinPointIndex, scanning from the end. With no valid argument it falls back
            // to Count - 1, or to -1 when empty.
            get
            {
                for (int i = Count - 1; i >= 0; i--)
                    if (GeometricUtils.IsValidDouble(Points[i + Offset].Argument))
                        return i;
                return Count > 0 ? Count - 1 : -1;
            }
        }

        #endregion //Properties

        #region SortedArgumentRefinedPointCollection

        public SortedArgumentRefinedPointCollection(int capacity, RefinedPointsArgumentComparer comparer)
            : base(capacity, comparer)
        {

        }

        #endregion

        #region IList<IPointInteraction> methods and properties

        int ICollection<IPointInteraction>.Count => Count;
        /// <summary>
        /// Reported as read-only, yet Add, Remove and Clear below still forward to the sorted base
        /// methods.
        /// </summary>
        bool ICollection<IPointInteraction>.IsReadOnly => true;

        IPointInteraction IList<IPointInteraction>.this[int index]
        {
            get
            {
                return this[index];
            }
            // The setter, Insert and RemoveAt do no work here and only call ChartDebug.Fail.
            // Positional writes would bypass the sort order.
            set
            {
                ChartDebug.Fail();
            }
        }

        int IList<IPointInteraction>.IndexOf(IPointInteraction item)
        {
            // The cast throws InvalidCastException for any IPointInteraction that is not a
            // RefinedPoint; the same holds for Add, Contains and Remove.
            return IndexOf((RefinedPoint)item);
        }

        void IList<IPointInteraction>.Insert(int index, IPointInteraction item)
        {
            ChartDebug.Fail();
        }

        void IList<IPointInteraction>.RemoveAt(int index)
        {
            ChartDebug.Fail();
        }

        void ICollection<IPointInteraction>.Add(IPointInteraction item)
        {
            Add((RefinedPoint)item);
        }

        void ICollection<IPointInteraction>.Clear()
        {
            Clear();
        }

        bool ICollection<IPointInteraction>.Contains(IPointInteraction item)
        {
            return Contains((RefinedPoint)item);
        }

        void ICollection<IPointInteraction>.CopyTo(IPointInteraction[] array, int arrayIndex)
        {
            // Copies only the Count live entries, starting at Offset in the backing array.
            Array.Copy(Points, Offset, array, arrayIndex, Count);
        }

        bool ICollection<IPointInteraction>.Remove(IPointInteraction item)
        {
            return Remove((RefinedPoint)item);
        }

        IEnumerator<IPointInteraction> IEnumerable<IPointInteraction>.GetEnumerator()
        {
            return new RefinedPointCollectionBase.Enumerator(Points, Count, Offset);
        }

        #endregion

        public int GetIndexByArgument(double argument, bool fromRight, out bool pointIsFound)
        {
            // Builds a probe point with value 0, so only its argument matters to the argument
            // comparer.
            var p = ObjectsFactory.Default.Create(argument, 0d);
            var comparer = new RefinedPointsArgumentComparer();
            var index = BinarySearch(p, comparer);
            pointIsFound = true;
            if (index < 0)
            {
                // On a miss, ~index is the insertion point. For example, arguments [1,3] with a
                // search for 2 give 1.
                index = ~index;
                pointIsFound = false;
            }
            // Binary search may land anywhere inside a run of equal arguments. For [1,2,2,2,3]
            // searching 2 might hit index 2; fromRight then walks to 3, otherwise to 1. An index
            // of Count - 1 or beyond is returned unchanged.
            if (index >= 0 && index < Count - 1)
            {
                if (fromRight)
                {
                    for (int i = index + 1; i < Count; i++)
                        if (comparer.Compare(Points[index + Offset], Points[i + Offset]) == 0)
                            index++;
                        else
                            break;
                }
                else
                {
                    for (int i = index - 1; i >= 0; i--)
                        if (comparer.Compare(Points[index + Offset], Points[i + Offset]) == 0)
                            index--;
                        else
                            break;
                }
            }
            return index;
        }

        public void InsertRangeWithoutTesting(IList<RefinedPoint> newPoints)
        {
            if (newPoints.Count > 0)
            {
                // On an exact hit, the index advances past every following point with the same
                // Argument, so the new block lands after the existing equal ones.
                var index = BinarySearch(newPoints[0]);
                if (index < 0)
                    index = ~index;
                else
                {
                    for (; index < Count; index++)
                    {
                        if (this[index].Argument != newPoints[0].Argument)
                        {
                            break;
                        }
                    }
                }

                var curLength = Count;
                // Realloc makes room for the block and enlarges the live range, as Add in the base
                // class shows. The tail is then shifted right by the block size. The new points
                // are written in their given order, with no check that they are sorted or fit
                // their neighbours.
                Realloc(Count + newPoints.Count);
                Array.Copy(Points, index + Offset, Points, index + newPoints.Count + Offset, curLength - index);
                for (int i = 0; i < newPoints.Count; i++)
                    Points[index + Offset + i] = newPoints[i];
            }
        }
    }
}
