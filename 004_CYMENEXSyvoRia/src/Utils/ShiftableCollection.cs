/*
 * Stores items by model index in a sparse list of leaves, where each leaf covers the slots from
 * its Offset for Size positions, and positions without an item read back as default. Every lookup
 * goes through LookUpLeafBinarySearch. It tries the cached leaf first and otherwise searches
 * Leafs. When no leaf covers the index it returns a negative value, and callers complement that
 * value to get the insertion position. Writes create leaves on demand through PrepareLeaf.
 * ShiftDown opens a range of indices and ShiftUp closes one. Both rewrite leaf contents and
 * offsets and then raise their event. The cachedLeaf/cachedLeafIndex pair is written under locker
 * and cleared whenever the leaf list changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils;

public class ShiftableCollection<T> : IShiftableCollection<T>, IEnumerable<T>, IEnumerable, IShiftableCollectionHistoryRouter<T> where T : IIndexedObject
{
    private readonly ShiftableCollectionLeafs<T> leafs;

    /// <summary>
    /// The size fields start with the same ratio the int constructor applies: the maximum is twice
    /// the default and the minimum is half of it.
    /// </summary>
    private readonly int defaultLeafSize = 4096;

    private readonly int maxLeafSize = 8192;

    private readonly int minLeafSize = 2048;

    /// <summary>
    /// Holds the last leaf found, paired with cachedLeafIndex; null with -1 means there is no
    /// cache. Both are read and written together under locker, so LookUpLeafBinarySearch sees a
    /// matching leaf and position.
    /// </summary>
    private ShiftableCollectionLeaf<T> cachedLeaf = null;

    private int cachedLeafIndex = -1;

    private readonly object locker = new object();

    private ShiftableCollectionAfterModificationEventHandler onAfterShiftDown;

    private ShiftableCollectionAfterModificationEventHandler onAfterShiftUp;

    public ShiftableCollectionLeafs<T> Leafs => leafs;

    public T this[int index]
    {
        get
        {
            return GetItem(index);
        }
        set
        {
            SetItem(index, value);
        }
    }

    public T First
    {
        get
        {
            if (Leafs.Count <= 0)
            {
                return default(T);
            }
            return Leafs[0].First;
        }
    }

    public T Last
    {
        get
        {
            if (Leafs.Count <= 0)
            {
                return default(T);
            }
            return Leafs[Leafs.Count - 1].Last;
        }
    }

    /// <summary>
    /// When there are no leaves, Last returns default and this is true; otherwise the result
    /// depends only on the Last of the final leaf.
    /// </summary>
    public bool IsEmpty => object.Equals(Last, default(T));

    public event ShiftableCollectionAfterModificationEventHandler AfterShiftDown
    {
        add
        {
            onAfterShiftDown = (ShiftableCollectionAfterModificationEventHandler)Delegate.Combine(onAfterShiftDown, value);
        }
        remove
        {
            onAfterShiftDown = (ShiftableCollectionAfterModificationEventHandler)Delegate.Remove(onAfterShiftDown, value);
        }
    }

    /// <summary>
    /// Handlers run synchronously, after every leaf offset has already been moved.
    /// </summary>
    private void RaiseAfterShiftDown(int index, int count)
    {
        if (onAfterShiftDown != null)
        {
            ShiftableCollectionAfterModificationEventArgs e = new ShiftableCollectionAfterModificationEventArgs(index, count);
            onAfterShiftDown(this, e);
        }
    }

    public event ShiftableCollectionAfterModificationEventHandler AfterShiftUp
    {
        add
        {
            onAfterShiftUp = (ShiftableCollectionAfterModificationEventHandler)Delegate.Combine(onAfterShiftUp, value);
        }
        remove
        {
            onAfterShiftUp = (ShiftableCollectionAfterModificationEventHandler)Delegate.Remove(onAfterShiftUp, value);
        }
    }

    private void RaiseAfterShiftUp(int index, int count)
    {
        if (onAfterShiftUp != null)
        {
            ShiftableCollectionAfterModificationEventArgs e = new ShiftableCollectionAfterModificationEventArgs(index, count);
            onAfterShiftUp(this, e);
        }
    }

    public ShiftableCollection()
    {
        leafs = new ShiftableCollectionLeafs<T>();
    }

    /// <summary>
    /// Derives both bounds from the given size; for example, 1000 gives a maximum of 2000 and a
    /// minimum of 500.
    /// </summary>
    public ShiftableCollection(int defaultLeafSize)
        : this()
    {
        this.defaultLeafSize = defaultLeafSize;
        maxLeafSize = defaultLeafSize * 2;
        minLeafSize = defaultLeafSize / 2;
    }

    /// <summary>
    /// Never creates a leaf, so a read of an uncovered index returns default without changing the
    /// structure.
    /// </summary>
    public T GetItem(int modelItemIndex)
    {
        ShiftableCollectionLeaf<T> leafByModelIndex = GetLeafByModelIndex(modelItemIndex);
        if (leafByModelIndex == null)
        {
            return default(T);
        }
        return leafByModelIndex[modelItemIndex];
    }

    /// <summary>
    /// The factory runs only when the slot is null, and its result is stored, so later calls return
    /// the same item.
    /// </summary>
    public T GetItemOrCreate(int modelItemIndex, Func<int, T> createItem)
    {
        ShiftableCollectionLeaf<T> orCreateLeafByModelIndex = GetOrCreateLeafByModelIndex(modelItemIndex);
        T val = orCreateLeafByModelIndex[modelItemIndex];
        if (val == null)
        {
            val = createItem(modelItemIndex);
            orCreateLeafByModelIndex.Insert(val, modelItemIndex);
        }
        return val;
    }

    /// <summary>
    /// The cache is updated only on a hit; a miss leaves the previous cache in place.
    /// </summary>
    private ShiftableCollectionLeaf<T> GetLeafByModelIndex(int modelItemIndex)
    {
        int num = LookUpLeafBinarySearch(modelItemIndex);
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = null;
        if (num >= 0)
        {
            shiftableCollectionLeaf = Leafs[num];
            if (num != cachedLeafIndex)
            {
                lock (locker)
                {
                    cachedLeaf = shiftableCollectionLeaf;
                    cachedLeafIndex = num;
                }
            }
        }
        return shiftableCollectionLeaf;
    }

    private ShiftableCollectionLeaf<T> GetOrCreateLeafByModelIndex(int modelItemIndex)
    {
        int num = LookUpLeafBinarySearch(modelItemIndex);
        if (num < 0)
        {
            // Converts the negative search result into the position where a new leaf must go.
            num = ~num;
            num = PrepareLeaf(modelItemIndex, num);
        }
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[num];
        if (cachedLeaf != shiftableCollectionLeaf)
        {
            lock (locker)
            {
                cachedLeaf = shiftableCollectionLeaf;
                cachedLeafIndex = num;
            }
        }
        return shiftableCollectionLeaf;
    }

    private int GetOrCreateLeafIndexByModelIndex(int modelItemIndex)
    {
        int num = LookUpLeafBinarySearch(modelItemIndex);
        if (num < 0)
        {
            num = ~num;
            num = PrepareLeaf(modelItemIndex, num);
        }
        if (cachedLeafIndex != num)
        {
            lock (locker)
            {
                cachedLeaf = Leafs[num];
                cachedLeafIndex = num;
            }
        }
        return num;
    }

    /// <summary>
    /// If the index lies inside the cached leaf, the cached position is returned without searching.
    /// Otherwise the search covers only the leaves after or before the cached position. For
    /// example, with the cached leaf at Offset 4096 and Size 4096, index 5000 returns the cached
    /// position, while index 9000 searches from that position to the end.
    /// </summary>
    public int LookUpLeafBinarySearch(int modelIndex)
    {
        ShiftableCollectionLeaf<T> cachedLeaf;
        int num;
        lock (locker)
        {
            num = cachedLeafIndex;
            cachedLeaf = this.cachedLeaf;
        }
        if (cachedLeaf != null)
        {
            if (modelIndex >= cachedLeaf.Offset)
            {
                if (modelIndex < cachedLeaf.Offset + cachedLeaf.Size)
                {
                    return num;
                }
                return Algorithms.BinarySearchReverseOrder<ShiftableCollectionLeaf<T>>(leafs, new ShiftableCollectionLeafComparable<T>(modelIndex), num, leafs.Count - 1);
            }
            return Algorithms.BinarySearchReverseOrder<ShiftableCollectionLeaf<T>>(leafs, new ShiftableCollectionLeafComparable<T>(modelIndex), 0, num);
        }
        // An empty list with no cache gives -1, whose complement 0 is the insertion position.
        if (leafs.Count == 0)
        {
            return -1;
        }
        return Algorithms.BinarySearchReverseOrder<ShiftableCollectionLeaf<T>>(leafs, new ShiftableCollectionLeafComparable<T>(modelIndex));
    }

    /// <summary>
    /// Places a new leaf that covers modelItemIndex at leafPosition and returns the position of the
    /// leaf that now covers it. The start is aligned to a multiple of defaultLeafSize, counted from
    /// the end of the previous leaf. The size is cut at the next leaf. Example with default 4096
    /// and min 2048: the previous leaf ends at 4096, the index is 10000 and the next leaf starts at
    /// 9000. The start is 10000 - 5904 % 4096 = 8192 and the size is min(4096, 808) = 808, which is
    /// below the minimum, so the new range is merged into a neighbour instead.
    /// </summary>
    private int PrepareLeaf(int modelItemIndex, int leafPosition)
    {
        int offset = 0;
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = null;
        if (leafPosition > 0)
        {
            shiftableCollectionLeaf = Leafs[leafPosition - 1];
            offset = shiftableCollectionLeaf.Offset + shiftableCollectionLeaf.Size;
        }
        int num = modelItemIndex - (modelItemIndex - offset) % defaultLeafSize;
        int num2 = defaultLeafSize;
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf2 = null;
        if (leafPosition < Leafs.Count)
        {
            shiftableCollectionLeaf2 = Leafs[leafPosition];
            num2 = Math.Min(defaultLeafSize, shiftableCollectionLeaf2.Offset - num);
        }
        if (num2 < minLeafSize)
        {
            // This test holds only when (modelItemIndex - offset) is less than defaultLeafSize, so
            // the aligned start equals the end of the previous leaf and growing that leaf covers
            // the range exactly.
            if (shiftableCollectionLeaf != null && modelItemIndex < offset + num2)
            {
                leafPosition = MergeNewLeafWithPrevious(leafPosition, shiftableCollectionLeaf, num, num2);
            }
            else if (shiftableCollectionLeaf2 != null)
            {
                MergeNewLeafWithNext(leafPosition, num, num2, shiftableCollectionLeaf2);
            }
        }
        else
        {
            ShiftableCollectionLeaf<T> leaf = new ShiftableCollectionLeaf<T>(num, num2);
            InsertLeaf(leafPosition, leaf);
        }
        return leafPosition;
    }

    /// <summary>
    /// Extends nextLeaf backward over the whole gap from the new start to its Offset. It shifts the
    /// items down by the gap and then moves the Offset back by the same amount, so existing items
    /// keep their model indices. If the result would exceed maxLeafSize, the leaf is split at
    /// defaultLeafSize first and only the front half is extended. Example: start 8192, next leaf at
    /// 9000 with Size 3000; the gap is 808 and 3808 is within the limit, so that leaf now starts at
    /// 8192.
    /// </summary>
    private void MergeNewLeafWithNext(int leafPosition, int newLeafStartIndex, int newLeafSize, ShiftableCollectionLeaf<T> nextLeaf)
    {
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = null;
        newLeafSize = nextLeaf.Offset - newLeafStartIndex;
        if (newLeafSize + nextLeaf.Size > maxLeafSize)
        {
            SplitLeaf(nextLeaf, leafPosition, defaultLeafSize);
            shiftableCollectionLeaf = Leafs[leafPosition];
        }
        else
        {
            shiftableCollectionLeaf = nextLeaf;
        }
        shiftableCollectionLeaf.ShiftDownItems(shiftableCollectionLeaf.Offset, newLeafSize);
        shiftableCollectionLeaf.ShiftOffset(-newLeafSize);
    }

    /// <summary>
    /// Grows the previous leaf by newLeafSize. If the span from its Offset to the end of the new
    /// range would exceed maxLeafSize, it splits that leaf at defaultLeafSize and grows the back
    /// half instead. Returns the position of the grown leaf. Example: the previous leaf is at 0
    /// with Size 4096 and the next leaf is at 5000. Index 4200 gives a size of 904, so the previous
    /// leaf grows to 5000.
    /// </summary>
    private int MergeNewLeafWithPrevious(int leafPosition, ShiftableCollectionLeaf<T> previousLeaf, int newLeafStartIndex, int newLeafSize)
    {
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf;
        if (newLeafStartIndex - previousLeaf.Offset + newLeafSize > maxLeafSize)
        {
            SplitLeaf(previousLeaf, leafPosition - 1, defaultLeafSize);
            shiftableCollectionLeaf = Leafs[leafPosition];
        }
        else
        {
            shiftableCollectionLeaf = previousLeaf;
            leafPosition--;
        }
        shiftableCollectionLeaf.Resize(shiftableCollectionLeaf.Size + newLeafSize);
        return leafPosition;
    }

    /// <summary>
    /// Inserting shifts the positions of all later leaves, so a cached position could point at the
    /// wrong leaf.
    /// </summary>
    private void InsertLeaf(int leafIndex, ShiftableCollectionLeaf<T> leaf)
    {
        Leafs.Insert(leafIndex, leaf);
        ResetCachedIndex();
    }

    public IEnumerable<T> GetExistingItems(int startIndex, int endIndex)
    {
        return new Enumerable<T>(() => GetExistingItemsEnumerator(startIndex, endIndex));
    }

    public IEnumerable<T> GetExistingItems(int startIndex, int endIndex, bool reverse, Predicate<T> filter)
    {
        return new Enumerable<T>(() => GetExistingItemsEnumerator(startIndex, endIndex, reverse, filter));
    }

    public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex)
    {
        return GetExistingItemsEnumerator(startIndex, endIndex, reverse: false);
    }

    public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse)
    {
        if (reverse)
        {
            return new ShiftableCollectionExistingItemsEnumerator<T>(this, startIndex, endIndex, reverse);
        }
        return new ShiftableCollectionExistingItemsDirectEnumerator<T>(this, startIndex, endIndex);
    }

    public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse, Predicate<T> filter)
    {
        return new FilteredEnumeratorProxy<T>(GetExistingItemsEnumerator(startIndex, endIndex, reverse), filter);
    }

    /// <summary>
    /// Walks the leaf list lazily in order, so if the leaf list is modified during enumeration, the
    /// List enumerator throws on the next step.
    /// </summary>
    public IEnumerator<T> GetExistingItemsEnumerator()
    {
        foreach (ShiftableCollectionLeaf<T> leaf in Leafs)
        {
            foreach (T existingItem in leaf.GetExistingItems())
            {
                yield return existingItem;
            }
        }
    }

    public IEnumerable<T> GetAllItems(int startIndex, int endIndex, bool reverse)
    {
        return new Enumerable<T>(() => GetAllItemsEnumerator(startIndex, endIndex, reverse));
    }

    public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, bool reverse)
    {
        return new ShiftableCollectionAllItemsNULLEnumerator<T>(this, startIndex, endIndex, reverse);
    }

    /// <summary>
    /// Opens count empty slots at modelItemIndex. ShiftLeafDown handles the leaf that contains the
    /// index and reports how many leaves it has already accounted for. Every later leaf then has
    /// its Offset moved up by count. Example: with leaves at 0 and 4096, ShiftDown(100, 10) shifts
    /// items inside leaf 0, returns 1, and the leaf at 4096 moves to 4106.
    /// </summary>
    public void ShiftDown(int modelItemIndex, int count)
    {
        int num = LookUpLeafBinarySearch(modelItemIndex);
        if (num >= 0)
        {
            num += ShiftLeafDown(num, modelItemIndex, count);
        }
        else
        {
            num = ~num;
        }
        ShiftLeafs(num, count);
        RaiseAfterShiftDown(modelItemIndex, count);
    }

    /// <summary>
    /// Returns 0 when the index is the leaf's start, so ShiftLeafs moves the whole leaf. It returns
    /// 1 when the leaf stays put and its items are shifted inside it, or when nothing lies after
    /// the index.
    /// </summary>
    private int ShiftLeafDown(int leafPosition, int modelItemIndex, int count)
    {
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[leafPosition];
        if (shiftableCollectionLeaf.Offset == modelItemIndex)
        {
            return 0;
        }
        int size = shiftableCollectionLeaf.Size;
        if (shiftableCollectionLeaf.ContainsItemsAfter(modelItemIndex))
        {
            // A shift that would push the last used inner index to maxLeafSize or beyond splits
            // the leaf instead of growing it.
            if (shiftableCollectionLeaf.LastInnerIndex + count >= maxLeafSize)
            {
                return SplitLeafAtShiftDown(shiftableCollectionLeaf, leafPosition, modelItemIndex, count);
            }
            shiftableCollectionLeaf.ShiftDownItems(modelItemIndex, count);
        }
        return 1;
    }

    /// <summary>
    /// Splits the leaf so the shifted tail ends up in a following leaf, then drops whichever of the
    /// two ended up empty. The return value counts the surviving leaves, which already carry the
    /// shift, so ShiftDown starts ShiftLeafs after them.
    /// </summary>
    private int SplitLeafAtShiftDown(ShiftableCollectionLeaf<T> leaf, int leafPosition, int modelItemIndex, int count)
    {
        int num = modelItemIndex - leaf.Offset;
        if (num == 0)
        {
            return 0;
        }
        int num2 = 2;
        // A short front part (below minLeafSize) keeps defaultLeafSize as the current leaf's
        // target size; otherwise the current leaf is cut at the split point.
        if (num < minLeafSize)
        {
            SplitLeafAtShiftDownAtPosition(leaf, leafPosition, count, num, defaultLeafSize);
        }
        else
        {
            SplitLeafAtShiftDownAtPosition(leaf, leafPosition, count, num, num);
        }
        // The later leaf is removed first so that leafPosition still refers to the original leaf.
        if (Leafs[leafPosition + 1].IsEmpty)
        {
            RemoveLeaf(leafPosition + 1);
            num2--;
        }
        if (leaf.IsEmpty)
        {
            RemoveLeaf(leafPosition);
            num2--;
        }
        return num2;
    }

    private void RemoveLeaf(int index)
    {
        leafs.RemoveAt(index);
        ResetCachedIndex();
    }

    /// <summary>
    /// num is the number of slots from the split point to the leaf end, and num2 is how far count
    /// exceeds it. When count is smaller than that tail, the leaf is split at defaultLeafSize and
    /// the shift happens inside the half that holds the split point. Example: Size 8000, split
    /// 3000, count 100 gives a tail of 5000 and num2 = -4900; since 3000 ≤ 4096, the current half
    /// is shifted.
    /// </summary>
    private void SplitLeafAtShiftDownAtPosition(ShiftableCollectionLeaf<T> leaf, int leafPosition, int count, int leafSplitIndex, int currentLeafTargetSize)
    {
        int num = leaf.Size - leafSplitIndex;
        int num2 = count - num;
        if (num2 < 0)
        {
            if (leafSplitIndex <= defaultLeafSize)
            {
                SplitLeafAndShiftDownCurrent(leaf, leafPosition, count, leafSplitIndex);
            }
            else
            {
                SplitLeafAndShiftDownNext(leaf, leafPosition, count, leafSplitIndex);
            }
        }
        else
        {
            SplitLeafAtShiftDownAtPositionCore(leaf, leafPosition, count, leafSplitIndex, currentLeafTargetSize, num, num2);
        }
    }

    /// <summary>
    /// Builds a new leaf after the current one, receiving the tail moved by count. Traced with
    /// default 4096: the leaf is at 0 with Size 8192, ShiftDown(6000, 3000), there is no next leaf,
    /// and itemsToMoveCount is 2192 with 808 free slots. The new start is 8192, srcIndex is 6000 +
    /// 3000 - 8192 = 808, and the size is max(4096, 808 + 2192) = 4096, so the moved items land at
    /// model index 9000. The current leaf is then resized to 6000.
    /// </summary>
    private void SplitLeafAtShiftDownAtPositionCore(ShiftableCollectionLeaf<T> leaf, int leafPosition, int count, int leafSplitIndex, int currentLeafTargetSize, int itemsToMoveCount, int freeItemsCount)
    {
        int num = leaf.Offset + currentLeafTargetSize;
        // The candidate start is the leaf end plus the free slots, less their remainder modulo
        // defaultLeafSize. It is then aligned to a multiple of defaultLeafSize, but only if that
        // stays past the split point.
        int num2 = leaf.Offset + leaf.Size + freeItemsCount - freeItemsCount % defaultLeafSize;
        int num3 = num2 - num2 % defaultLeafSize;
        if (num3 > leaf.Offset + leafSplitIndex)
        {
            num2 = num3;
        }
        // The next leaf's Offset plus count is where that leaf will sit once ShiftLeafs has run.
        int num4 = ((Leafs.Count > leafPosition + 1) ? (Leafs[leafPosition + 1].Offset + count) : int.MaxValue);
        // If the gap left before the next leaf would be smaller than minLeafSize, the new start is
        // pulled back toward the current leaf end, by at most defaultLeafSize when the distance
        // exceeds maxLeafSize.
        if (num4 - num2 < minLeafSize)
        {
            int val = num2 - num;
            if (val > maxLeafSize)
            {
                val = defaultLeafSize;
            }
            num2 -= val;
        }
        int val2 = num4 - itemsToMoveCount;
        num2 = Math.Min(num2, val2);
        int srcIndex = leaf.Offset + leafSplitIndex + count - num2;
        int num5 = Math.Min(num4 - num2, defaultLeafSize);
        num5 = Math.Max(num5, srcIndex + itemsToMoveCount);
        // A new leaf that would still fall below minLeafSize is not created; a plain split and
        // shift is used instead.
        if (num5 < minLeafSize)
        {
            SplitLeafAndShiftDownNext(leaf, leafPosition, count, leafSplitIndex);
            return;
        }
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = new ShiftableCollectionLeaf<T>(num2, num5);
        shiftableCollectionLeaf.CopyFrom(leaf, leafSplitIndex, srcIndex, itemsToMoveCount);
        if (leaf.Size != currentLeafTargetSize)
        {
            leaf.Resize(currentLeafTargetSize);
        }
        if (leaf.Size > leafSplitIndex)
        {
            leaf.Clear(leafSplitIndex, leaf.Size - leafSplitIndex);
        }
        InsertLeaf(leafPosition + 1, shiftableCollectionLeaf);
    }

    /// <summary>
    /// The model index is taken before the split, and the shift is applied to the back half, which
    /// holds the split point. The caller then counts both halves as done.
    /// </summary>
    private void SplitLeafAndShiftDownNext(ShiftableCollectionLeaf<T> leaf, int leafPosition, int count, int leafSplitIndex)
    {
        int modelItemIndex = leafSplitIndex + leaf.Offset;
        SplitLeaf(leaf, leafPosition, defaultLeafSize);
        leaf = Leafs[leafPosition + 1];
        leaf.ShiftDownItems(modelItemIndex, count);
    }

    /// <summary>
    /// After shifting inside the front half, the back half's Offset is moved here, because
    /// ShiftLeafs starts only after both halves.
    /// </summary>
    private void SplitLeafAndShiftDownCurrent(ShiftableCollectionLeaf<T> leaf, int leafPosition, int count, int leafSplitIndex)
    {
        int modelItemIndex = leafSplitIndex + leaf.Offset;
        SplitLeaf(leaf, leafPosition, defaultLeafSize);
        leaf.ShiftDownItems(modelItemIndex, count);
        Leafs[leafPosition + 1].ShiftOffset(count);
    }

    /// <summary>
    /// Copies the slots from splitAtPosition onward into a new leaf that starts at Offset +
    /// splitAtPosition, then truncates the original. For example, Size 8192 split at 4096 gives two
    /// leaves of 4096.
    /// </summary>
    private void SplitLeaf(ShiftableCollectionLeaf<T> leaf, int leafPosition, int splitAtPosition)
    {
        int num = leaf.Size - splitAtPosition;
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = new ShiftableCollectionLeaf<T>(leaf.Offset + splitAtPosition, num);
        shiftableCollectionLeaf.CopyFrom(leaf, splitAtPosition, 0, num);
        leaf.Resize(splitAtPosition);
        InsertLeaf(leafPosition + 1, shiftableCollectionLeaf);
        ResetCachedIndex();
    }

    private void ShiftLeafs(int leafPosition, int offset)
    {
        for (int i = leafPosition; i < Leafs.Count; i++)
        {
            Leafs[i].ShiftOffset(offset);
        }
        if (cachedLeafIndex >= leafPosition)
        {
            ResetCachedIndex();
        }
    }

    /// <summary>
    /// Removes the range [index, index + count). The first leaf is trimmed after index, and the
    /// last leaf is trimmed before the range end and moved down. Leaves after it are shifted by
    /// -count, and the fully covered positions between them are removed. Example with three leaves
    /// of 4096 at 0, 4096 and 8192, removing 3000..8999: leaf 0 loses 1096 slots, and leaf 2 loses
    /// 808 and moves to 3000. Later leaves shift by -6000, and leaf 1 is deleted.
    /// </summary>
    public void ShiftUp(int index, int count)
    {
        int num = count;
        int num2 = index;
        int num3 = LookUpLeafBinarySearch(index);
        int val = LookUpLeafBinarySearch(index + count - 1);
        int num4 = num3;
        int num5 = val;
        if (num3 >= 0)
        {
            num4 = RemoveAllItemsAfter(index, count, num3, num4);
        }
        else
        {
            num4 = ~num3;
        }
        if (val >= 0)
        {
            if (val != num3)
            {
                num5 = RemoveAllItemsBefore(index, count, val, num5);
            }
            // The end leaf has already been moved (or lies inside the removed range), so shifting
            // starts after it.
            val++;
        }
        else
        {
            val = ~val;
            num5 = val - 1;
        }
        ShiftLeafs(val, -count);
        // When the range lies inside a single leaf that survives, num4 exceeds num5 and nothing is
        // removed.
        if (num4 >= 0 && num4 <= num5)
        {
            int num6 = num5 - num4 + 1;
            leafs.RemoveRange(num4, num6);
            ResetCachedIndex();
            val -= num6;
        }
        RaiseAfterShiftUp(index, count);
    }

    private int RemoveAllItemsBefore(int index, int count, int endLeafPosition, int fullyRemovedLeafEndIndex)
    {
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[endLeafPosition];
        int num = index + count - shiftableCollectionLeaf.Offset;
        // When the range reaches the leaf's end, the leaf is left as is and stays counted as fully
        // removed. A leaf that empties after trimming also stays counted as removed.
        if (num < shiftableCollectionLeaf.Size)
        {
            shiftableCollectionLeaf.RemoveAndResize(0, num);
            if (!shiftableCollectionLeaf.IsEmpty)
            {
                // The leaf now starts at the range end minus count; for example, 8192 + 808 - 6000
                // = 3000.
                shiftableCollectionLeaf.ShiftOffset(num - count);
                fullyRemovedLeafEndIndex--;
            }
            else
            {
                shiftableCollectionLeaf = null;
            }
        }
        return fullyRemovedLeafEndIndex;
    }

    private int RemoveAllItemsAfter(int index, int count, int startLeafPosition, int fullyRemovedLeafStartIndex)
    {
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[startLeafPosition];
        int num = index - shiftableCollectionLeaf.Offset;
        int num2 = Math.Min(shiftableCollectionLeaf.Size - num, count);
        // The leaf is trimmed unless the range covers it from its first slot to its last, in which
        // case it stays marked for removal.
        if (num > 0 || num2 < shiftableCollectionLeaf.Size)
        {
            shiftableCollectionLeaf.RemoveAndResize(num, num2);
            if (!shiftableCollectionLeaf.IsEmpty)
            {
                fullyRemovedLeafStartIndex++;
            }
        }
        return fullyRemovedLeafStartIndex;
    }

    private void ResetCachedIndex()
    {
        lock (locker)
        {
            cachedLeaf = null;
            cachedLeafIndex = -1;
        }
    }

    public void Clear()
    {
        leafs.Clear();
        ResetCachedIndex();
    }

    /// <summary>
    /// Lookup is by the item's Index, so any item stored at that position counts, not only this
    /// instance.
    /// </summary>
    public bool Contains(T item)
    {
        return Contains(item.Index);
    }

    public bool Contains(int index)
    {
        int num = LookUpLeafBinarySearch(index);
        if (num >= 0)
        {
            return leafs[num][index] != null;
        }
        return false;
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        foreach (ShiftableCollectionLeaf<T> leaf in Leafs)
        {
            foreach (T existingItem in leaf.GetExistingItems())
            {
                array[arrayIndex++] = existingItem;
            }
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        return GetExistingItemsEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetExistingItemsEnumerator();
    }

    public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, Func<int, T> createItem)
    {
        return new ShiftableCollectionAllItemsCreateEnumerator<T>(this, createItem, startIndex, endIndex);
    }

    /// <summary>
    /// Returns the item's own Index whenever any item occupies that position.
    /// </summary>
    public int IndexOf(T item)
    {
        if (!Contains(item))
        {
            return -1;
        }
        return item.Index;
    }

    public void SetItem(int index, T item)
    {
        int num = LookUpLeafBinarySearch(index);
        if (num < 0)
        {
            // Clearing an index that no leaf covers is a no-op and creates no leaf.
            if (item == null)
            {
                return;
            }
            num = ~num;
            num = PrepareLeaf(index, num);
        }
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[num];
        if (cachedLeafIndex != num)
        {
            lock (locker)
            {
                cachedLeaf = shiftableCollectionLeaf;
                cachedLeafIndex = num;
            }
        }
        // A leaf that holds no items after a slot is cleared is dropped, which keeps cleared
        // ranges from leaving empty leaves behind.
        if (!shiftableCollectionLeaf.Insert(item, index) && item == null && shiftableCollectionLeaf.IsEmpty)
        {
            RemoveLeaf(num);
        }
    }

    public void ClearItem(int index)
    {
        SetItem(index, default(T));
    }

    public void ForEach(Action<T> action)
    {
        foreach (T item in this)
        {
            action(item);
        }
    }

    /// <summary>
    /// Mirrors a range of another collection by walking alternately through gaps and leaves. In a
    /// gap (flag true), it clears up to the next source leaf's first used index. In a leaf, it
    /// copies up to that leaf's last used index, clamped to the range. Example: a source leaf at 0
    /// holds items at 100..200, and the range is 0..299. Slots 0..200 are copied, and since no
    /// leaves follow, 201..299 are cleared.
    /// </summary>
    public void CopyRangeFrom(IShiftableCollection<T> collection, int startIndex, int count)
    {
        bool flag = false;
        int num = -1;
        int num2 = startIndex;
        ShiftableCollectionLeaf<T> shiftableCollectionLeaf = null;
        int num3 = collection.LookUpLeafBinarySearch(startIndex);
        if (num3 < 0)
        {
            num3 = ~num3;
            flag = true;
        }
        while (num2 < startIndex + count)
        {
            if (flag)
            {
                if (num3 < collection.Leafs.Count)
                {
                    shiftableCollectionLeaf = collection.Leafs[num3];
                    num = Math.Min(shiftableCollectionLeaf.Offset + shiftableCollectionLeaf.FirstInnerIndex, startIndex + count) - 1;
                }
                else
                {
                    num = startIndex + count - 1;
                }
                ClearRange(num2, num - num2 + 1);
            }
            else
            {
                shiftableCollectionLeaf = collection.Leafs[num3];
                num = Math.Min(Math.Max(startIndex, shiftableCollectionLeaf.Offset + shiftableCollectionLeaf.LastInnerIndex), startIndex + count - 1);
                CopyRangeFrom(shiftableCollectionLeaf, num2, num - num2 + 1);
                num3++;
            }
            flag = !flag;
            num2 = num + 1;
        }
    }

    /// <summary>
    /// Fills the target leaf by leaf, creating leaves where needed. Each pass copies as many slots
    /// as fit before the current leaf ends. A target leaf that is left empty is removed.
    /// </summary>
    public void CopyRangeFrom(ShiftableCollectionLeaf<T> otherLeaf, int index, int count)
    {
        if (count <= 0)
        {
            return;
        }
        int num = index + count - 1;
        while (index <= num)
        {
            int orCreateLeafIndexByModelIndex = GetOrCreateLeafIndexByModelIndex(index);
            ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[orCreateLeafIndexByModelIndex];
            int modelIndex = index - shiftableCollectionLeaf.Offset;
            int num2 = Math.Min(shiftableCollectionLeaf.Size - modelIndex, count);
            shiftableCollectionLeaf.CopyFrom(otherLeaf, index - otherLeaf.Offset, modelIndex, num2);
            if (shiftableCollectionLeaf.IsEmpty)
            {
                RemoveLeaf(orCreateLeafIndexByModelIndex);
            }
            index += num2;
            count -= num2;
        }
    }

    /// <summary>
    /// Leaves that start past the end stop the loop. When every used slot of a leaf lies inside the
    /// range, the leaf is removed and num stays the same, because the next leaf moves into that
    /// position. Otherwise only the overlap is cleared. For example, a leaf at 4096 with range
    /// 5000..5999 clears 1000 slots from inner index 904.
    /// </summary>
    public void ClearRange(int startIndex, int count)
    {
        if (count <= 0)
        {
            return;
        }
        int num = LookUpLeafBinarySearch(startIndex);
        if (num < 0)
        {
            num = ~num;
        }
        int num2 = startIndex + count - 1;
        while (num < leafs.Count)
        {
            ShiftableCollectionLeaf<T> shiftableCollectionLeaf = Leafs[num];
            if (shiftableCollectionLeaf.Offset > num2)
            {
                break;
            }
            int num3 = Math.Max(startIndex, shiftableCollectionLeaf.Offset) - shiftableCollectionLeaf.Offset;
            int num4 = Math.Min(num2 - shiftableCollectionLeaf.Offset + 1, shiftableCollectionLeaf.Size) - num3;
            if (num3 <= shiftableCollectionLeaf.FirstInnerIndex && num4 + num3 > shiftableCollectionLeaf.LastInnerIndex)
            {
                RemoveLeaf(num);
                continue;
            }
            shiftableCollectionLeaf.Clear(num3, num4);
            num++;
        }
    }

    /// <summary>
    /// Produces a debug dump: a header followed by one line per leaf.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("Collection>>>>");
        if (leafs.Count == 0)
        {
            stringBuilder.Append("Collection is empty.");
        }
        foreach (ShiftableCollectionLeaf<T> leaf in leafs)
        {
            stringBuilder.AppendLine(leaf.ToString());
        }
        return stringBuilder.ToString();
    }
}
