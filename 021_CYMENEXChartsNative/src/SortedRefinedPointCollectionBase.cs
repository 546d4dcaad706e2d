/*
 * Keeps the live slice of the Points array (from Offset, Count entries) sorted under a replaceable
 * comparer. BinarySearch translates between array positions and collection indices; Add, IndexOf,
 * Contains and Update build on it. Comparer must be set before any search or insert.
 * SortedRefinedPointCollection also lets the comparer be swapped later.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Utils;

namespace CYMENEX.Charts.Native
{
    public abstract class SortedRefinedPointCollectionBase : RefinedPointCollectionBase
    {
        protected RefinedPointComparerBase Comparer { get; set; }

        protected SortedRefinedPointCollectionBase(int capacity, RefinedPointComparerBase comparer)
            : base(capacity)
        {
            Comparer = comparer;
        }

        public int BinarySearch(RefinedPoint item)
        {
            return BinarySearch(item, Comparer);
        }

        public int BinarySearch(RefinedPoint item, Comparer<RefinedPoint> comparer)
        {
            // Array.BinarySearch returns absolute array positions. The result is shifted back by
            // Offset; a miss's complement is unwrapped, shifted and re-complemented.
            int index = Array.BinarySearch(Points, Offset, Count, item, comparer);
            if (index > 0)
                index -= Offset;
            else
                index = ~(~index - Offset);
            return index;
        }

        public void Sort()
        {
            Array.Sort(Points, Offset, Count, Comparer);
        }

        public void Initialize(RefinedPointCollectionBase pointsCollection, bool shouldSort)
        {
            // The source is copied to the start of the backing array, so Offset is reset to 0.
            Realloc(pointsCollection.Count);
            IBasePoint[] points = Points;
            pointsCollection.CopyTo(points, 0);
            Offset = 0;
            if (shouldSort)
                Sort();
        }

        public void Update(RefinedPoint oldItem, RefinedPoint newItem)
        {
            // The old item must be located before its slot is overwritten, because IndexOf
            // searches by its current key.
            var oldItemIndex = IndexOf(oldItem);
            var newItemIndex = BinarySearch(newItem);
            if (newItemIndex < 0)
            {
                newItemIndex = ~newItemIndex;
                // An insertion point past the end is clamped to the last index, since MovePoint
                // moves within existing slots.
                if (newItemIndex >= Count)
                    newItemIndex = Count - 1;
            }
            Points[oldItemIndex + Offset] = newItem;
            MovePoint(oldItemIndex, newItemIndex);
        }

        public override int IndexOf(RefinedPoint item)
        {
            int index = BinarySearch(item);
            if (index >= 0)
            {
                // Binary search lands somewhere in a run of equal keys. The scan goes right, then
                // left, within that run, comparing by == to find this exact instance.
                for (int i = index; i < Count && Comparer.Compare(Points[index + Offset], Points[i + Offset]) == 0; i++)
                    if (item == Points[i + Offset])
                        return i;
                for (int i = index - 1; i >= 0 && Comparer.Compare(Points[index + Offset], Points[i + Offset]) == 0; i--)
                    if (item == Points[i + Offset])
                        return i;
            }
            return -1;
        }

        public override bool Contains(RefinedPoint item)
        {
            // Tests for an equal key under Comparer, not for the same instance.
            return BinarySearch(item) >= 0;
        }

        public override void Add(RefinedPoint item)
        {
            if (!Comparer.IsSupportedPoint(item))
            {
                // Points the comparer does not support are appended at the end, outside the sorted
                // order.
                Realloc(Count + 1);
                Points[Count - 1 + Offset] = item;
            }
            else
            {
                // oldCount is kept because Realloc grows Count, and the shift must move only the
                // entries that existed before.
                int oldCount = Count;
                var nIndex = BinarySearch(item);
                Realloc(Count + 1);
                if (nIndex < 0)
                    nIndex = ~nIndex;
                Array.Copy(Points, nIndex + Offset, Points, nIndex + 1 + Offset, oldCount - nIndex);
                Points[nIndex + Offset] = item;
            }
        }

        public override void AddRange(IList<RefinedPoint> collection, bool shouldSort = true)
        {
            Guard.ArgumentNotNull(collection, "collection");
            if (collection.Count == 0)
                return;
            // An empty collection takes the whole list in one copy plus an optional sort.
            // Otherwise each item goes through Add, shifting the tail once per item.
            if (Count == 0)
            {
                Offset = 0;
                Realloc(collection.Count);
                collection.CopyTo(Points, 0);
                if (shouldSort)
                    Sort();
                return;
            }
            foreach (var item in collection)
                Add(item);
        }
    }

    public class SortedRefinedPointCollection : SortedRefinedPointCollectionBase
    {
        public SortedRefinedPointCollection(int capacity, SeriesPointSettingsComparer comparer)
            : base(capacity, comparer)
        {
        }

        public void SetComparer(RefinedPointComparerBase comparer)
        {
            // The existing order is left as it is; Sort re-orders the points by the new comparer.
            Comparer = comparer;
        }
    }
}
