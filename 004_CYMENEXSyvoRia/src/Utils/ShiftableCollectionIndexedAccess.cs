/*
 * Stores items by model row index in a sparse list of leafs, each holding the window
 * Offset..Offset+Size, plus a bucket table with one LeafIndex per defaultLeafSize indices so that
 * a lookup only scans the few leafs near one bucket. Reads and writes go through LookUpLeaf, whose
 * negative result is the complement of the position where a leaf for that index would be inserted,
 * and PrepareLeaf then creates or widens a leaf there. ShiftDown opens count empty slots and
 * ShiftUp removes count slots; both move leaf offsets and split, trim or drop leafs, then rebuild
 * the table with RecreateIndices and raise their event. Every change to leaf offsets or positions
 * has to be followed by a table rebuild, because lookups rely on it. The direct enumerator walks
 * leafs forward and yields only non-null slots.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Utils {
#region ShiftableCollection
/// <summary>
/// Lookups scan leafs in list order and stop at the first one that compares greater, so leafs have
/// to stay ordered by Offset.
/// </summary>
public class ShiftableCollectionIndexedAccess<T> : IShiftableCollectionIndexedAccess<T>, IEnumerable<T>, IShiftableCollectionHistoryRouter<T> where T : IIndexedObjectColumns {
	#region Fields
	readonly ShiftableCollectionLeafsIndexedAccess<T> leafs;
	/// <summary>
	/// One entry per bucket of defaultLeafSize model indices; a non-negative start or end names a
	/// leaf position, and a complemented value marks a gap where a new leaf would take that
	/// position.
	/// </summary>
	readonly LeafIndex[] leafIndices;
	readonly int capacity;
	/// <summary>
	/// This value and minLeafSize are overwritten by the main constructor, which sets them to twice
	/// and half of defaultLeafSize.
	/// </summary>
	readonly int maxLeafSize = 8192;
	readonly int minLeafSize = 2048;
	const int defaultLeafSizeConst = 4096;
	readonly int defaultLeafSize = defaultLeafSizeConst;
	ShiftableCollectionAfterModificationEventHandler onAfterShiftDown;
	ShiftableCollectionAfterModificationEventHandler onAfterShiftUp;
	#endregion
	/// <summary>
	/// Capacity must be larger than defaultLeafSize and a multiple of it, e.g. capacity 1,048,576
	/// with the default 4096 gives 256 buckets and leaf sizes from 2048 to 8192.
	/// </summary>
	public ShiftableCollectionIndexedAccess(int capacity, int defaultLeafSize) {
		if(capacity <= defaultLeafSize)
			throw new ArgumentException("Collection capacity should be greater than the default leaf size");
		if((capacity % defaultLeafSize) != 0)
			throw new ArgumentException("Capacity should be a multiple of defaultLeafSize");
		this.capacity = capacity;
		this.defaultLeafSize = defaultLeafSize;
		this.maxLeafSize = defaultLeafSize * 2;
		this.minLeafSize = defaultLeafSize / 2;
		this.leafs = new ShiftableCollectionLeafsIndexedAccess<T>();
		int leafIndicesCount = capacity / defaultLeafSize;
		// Rejects tables with more than 42,500 buckets, a limit tied to the 85,000-byte threshold
		// at which .NET places arrays on the large object heap.
		if(leafIndicesCount * 2 > 85000)
			throw new ArgumentException("Inner collection will be located in LOH. Try decreasing the defaultLeafSize.");
		this.leafIndices = new LeafIndex[leafIndicesCount];
		InitializeIndices();
	}
	public ShiftableCollectionIndexedAccess(int capacity) : this(capacity, defaultLeafSizeConst) {
	}
	#region Properties
	public ShiftableCollectionLeafsIndexedAccess<T> Leafs { get { return leafs; } }
	public T this[int index] {
		get { return GetItem(index); }
		set { SetItem(index, value); }
	}
	public T First {
		get {
			// Default when there are no leafs; otherwise it is whatever the first leaf reports as
			// First.
			return Leafs.Count <= 0 ? default(T) : Leafs[0].First;
		}
	}
	public T Last {
		get {
			return Leafs.Count <= 0 ? default(T) : Leafs[Leafs.Count - 1].Last;
		}
	}
	public bool IsEmpty {
		// With no leafs Last is default, so an empty leaf list counts as empty.
		get { return Object.Equals(Last, default(T)); }
	}
	public LeafIndex[] LeafIndices {
		get { return leafIndices; }
	}
	#endregion
	void InitializeIndices() {
		// -1 is the complement of 0, so with no leafs every bucket says a new leaf would be
		// inserted at position 0.
		int initialIndexValue = -1;
		for(int i = 0; i < leafIndices.Length; i++)
			leafIndices[i] = (LeafIndex)initialIndexValue;
	}
	#region Events
	public event ShiftableCollectionAfterModificationEventHandler AfterShiftDown {
		add { this.onAfterShiftDown += value; }
		remove { this.onAfterShiftDown -= value; }
	}
	void RaiseAfterShiftDown(int index, int count) {
		if(onAfterShiftDown != null) {
			ShiftableCollectionAfterModificationEventArgs ea = new ShiftableCollectionAfterModificationEventArgs(index, count);
			onAfterShiftDown(this, ea);
		}
	}
	public event ShiftableCollectionAfterModificationEventHandler AfterShiftUp {
		add { this.onAfterShiftUp += value; }
		remove { this.onAfterShiftUp -= value; }
	}
	void RaiseAfterShiftUp(int index, int count) {
		if(onAfterShiftUp != null) {
			ShiftableCollectionAfterModificationEventArgs ea = new ShiftableCollectionAfterModificationEventArgs(index, count);
			onAfterShiftUp(this, ea);
		}
	}
	#endregion
	public int GetLastItemIndex() {
		var last = this.Last;
		return last != null ? last.RowIndex : -1;
	}
	public T GetItem(int modelItemIndex) {
		int leafIndex = LookUpLeaf(modelItemIndex);
		// A complemented result means no leaf covers the index, so default is returned and nothing
		// is created.
		return leafIndex < 0 ? default(T) : Leafs[leafIndex][modelItemIndex];
	}
	/// <summary>
	/// Unlike GetItem, this always makes a leaf cover the index, then calls createItem only when
	/// the slot is null and stores the new item there.
	/// </summary>
	public T GetItemOrCreate(int modelItemIndex, Func<int, T> createItem) {
		var leaf = GetOrCreateLeafByModelIndex(modelItemIndex);
		T result = leaf[modelItemIndex];
		if(result == null) {
			result = createItem(modelItemIndex);
			leaf.Insert(result, modelItemIndex);
		}
		return result;
	}
	protected ShiftableCollectionLeafIndexedAccess<T> GetOrCreateLeafByModelIndex(int modelItemIndex) {
		int leafIndex = GetOrCreateLeafIndexByModelIndex(modelItemIndex);
		return Leafs[leafIndex];
	}
	int GetOrCreateLeafIndexByModelIndex(int modelItemIndex) {
		int leafIndex = LookUpLeaf(modelItemIndex);
		if(leafIndex < 0) {
			// Turns the complement back into the insertion position before PrepareLeaf creates or
			// extends a leaf there.
			leafIndex = ~leafIndex;
			leafIndex = PrepareLeaf(modelItemIndex, leafIndex);
		}
		return leafIndex;
	}
	void UpdateIndicesAfterInsertLeaf(int leafPosition) {
		// Rebuilds from the new leaf's first model index, because every leaf after it moved up one
		// position.
		RecreateIndices(Leafs[leafPosition].Offset, (short)leafPosition);
	}
	void ShiftDownLeafIndices(int startLeafIndex, int count) {
		int leafIndicesCount = leafIndices.Length;
		for(int i = startLeafIndex; i < leafIndicesCount; i++)
			leafIndices[i] = leafIndices[i].MoveDown(1);
	}
	public int LookUpLeaf(int modelIndex) {
		// Bucket by division, e.g. with size 4096, model index 5000 reads bucket 1; a concrete
		// entry means one leaf covers the whole bucket.
		LeafIndex index = leafIndices[modelIndex / defaultLeafSize];
		if(index.IsConcrete()) return index.StartIndex;
		// Otherwise the leafs from the start entry up to the end entry, or the one before a
		// complemented end, are compared in turn.
		int left = index.StartIndex;
		int right = index.EndIndex;
		if(left < 0)
			left = ~left;
		int endPosition = right;
		if(right < 0)
			endPosition = ~right - 1;
		do {
			// Zero means this leaf covers modelIndex; a positive result means the leaf lies after
			// it, so the complement of its position marks the insertion point.
			int result = leafs[left].CompareTo(modelIndex);
			if(result == 0) return left;
			if(result > 0) return ~left;
			left++;
		}
		while(left <= endPosition);
		// No scanned leaf covered or followed the index, so the end entry is returned as is,
		// complemented when the bucket ends in a gap.
		return right;
	}
	/// <summary>
	/// Rewrites the table from the bucket holding firstChangedItemIndex onward using leafs from
	/// startLeafIndex; earlier buckets are kept, so callers must pass the first model index and
	/// leaf position whose layout changed.
	/// </summary>
	void RecreateIndices(int firstChangedItemIndex, short startLeafIndex) {
		short firstChangedIndex = (short)(firstChangedItemIndex / defaultLeafSize);
		bool startIndexIsSet = firstChangedItemIndex % defaultLeafSize == 0;
		// A partly affected bucket keeps its start entry and gets a gap end pointing at
		// startLeafIndex; the rebuild then goes on from the next bucket.
		if(!startIndexIsSet) {
			leafIndices[firstChangedIndex] = new LeafIndex(leafIndices[firstChangedIndex].StartIndex, (short)~startLeafIndex);
			firstChangedIndex++;
		}
		if(Leafs.Count <= 0) {
			InitializeIndices();
			return;
		}
		short lastIndex = firstChangedIndex;
		for(short i = startLeafIndex; i < Leafs.Count; i++) {
			ShiftableCollectionLeafIndexedAccess<T> leaf = Leafs[i];
			int leafStartIndex = leaf.Offset / defaultLeafSize;
			// Buckets between the previous leaf's end and this leaf are gaps whose insertion
			// position is i; the leaf's own first bucket is overwritten below.
			for(int j = lastIndex; j <= leafStartIndex; j++)
				leafIndices[j] = (LeafIndex)~i;
			short currentStartIndex = i;
			short currentEndIndex = i;
			// A leaf starting mid-bucket keeps whatever that bucket's entry already names as its
			// start, an earlier leaf or a gap marker.
			if(leaf.Offset % defaultLeafSize != 0)
				currentStartIndex = (short)leafIndices[leafStartIndex];
			// A leaf ending mid-bucket leaves a gap after it, marked by the complement of the next
			// position.
			if((leaf.Offset + leaf.Size) % defaultLeafSize != 0)
				currentEndIndex = (short)~(i + 1);
			// Capped at the last bucket so a leaf reaching past capacity cannot write outside the
			// table.
			short leafEndIndex = (short)Math.Min((leaf.Offset + leaf.Size - 1) / defaultLeafSize, leafIndices.Length - 1);
			// For a leaf spanning several buckets, inner buckets become concrete i, the last
			// bucket starts with i, and the first bucket then ends with i.
			if(leafEndIndex > leafStartIndex) {
				for(int j = leafStartIndex + 1; j < leafEndIndex; j++)
					leafIndices[j] = (LeafIndex)i;
				leafIndices[leafEndIndex] = new LeafIndex(i, currentEndIndex);
				currentEndIndex = i;
			}
			leafIndices[leafStartIndex] = new LeafIndex(currentStartIndex, currentEndIndex);
			lastIndex = (short)(leafEndIndex + 1);
		}
		// Buckets after the last leaf say a new leaf would be appended at position Leafs.Count.
		int value = ~leafs.Count;
		for(int j = lastIndex; j < leafIndices.Length; j++)
			leafIndices[j] = (LeafIndex)value;
	}
	/// <summary>
	/// leafPosition is the insertion point for modelItemIndex; returns the position of the leaf
	/// that covers it afterwards.
	/// </summary>
	int PrepareLeaf(int modelItemIndex, int leafPosition) {
		int previousLeafEndIndex = 0;
		ShiftableCollectionLeafIndexedAccess<T> previousLeaf = null;
		if(leafPosition > 0) {
			previousLeaf = Leafs[leafPosition - 1];
			previousLeafEndIndex = previousLeaf.Offset + previousLeaf.Size;
		}
		// The new leaf starts at the bucket boundary of the index, but never before the previous
		// leaf's end.
		int newLeafStartIndex = Math.Max(previousLeafEndIndex, modelItemIndex - (modelItemIndex % defaultLeafSize));
		int newLeafSize = defaultLeafSize;
		ShiftableCollectionLeafIndexedAccess<T> nextLeaf = null;
		if(leafPosition < Leafs.Count) {
			nextLeaf = Leafs[leafPosition];
			// The size is limited by the room left before the next leaf and by maxLeafSize, then
			// by capacity.
			newLeafSize = Math.Min(maxLeafSize, nextLeaf.Offset - newLeafStartIndex);
		}
		newLeafSize = Math.Min(newLeafSize, capacity - newLeafStartIndex);
		// E.g. with buckets of 4096, a previous leaf ending at 5000, a next leaf at 6500 and item
		// 6000: start 5000, size 1500, below 2048, and 6000 < 6500, so the previous leaf grows
		// instead.
		if(newLeafSize < minLeafSize) {
			if(previousLeaf != null && modelItemIndex < previousLeafEndIndex + newLeafSize)
				leafPosition = MergeNewLeafWithPrevious(leafPosition, previousLeaf, newLeafStartIndex, newLeafSize);
			else
				if(nextLeaf != null)
					MergeNewLeafWithNext(leafPosition, newLeafStartIndex, newLeafSize, nextLeaf);
		}
		else {
			var leaf = new ShiftableCollectionLeafIndexedAccess<T>(newLeafStartIndex, newLeafSize);
			InsertLeaf(leafPosition, leaf);
			UpdateIndicesAfterInsertLeaf(leafPosition);
		}
		return leafPosition;
	}
	void MergeNewLeafWithNext(int leafPosition, int newLeafStartIndex, int newLeafSize, ShiftableCollectionLeafIndexedAccess<T> nextLeaf) {
		ShiftableCollectionLeafIndexedAccess<T> leaf = null;
		// The new size is the whole gap up to the next leaf; if that plus the next leaf exceeds
		// maxLeafSize, the next leaf is first split at defaultLeafSize and only its first part is
		// widened.
		newLeafSize = nextLeaf.Offset - newLeafStartIndex;
		if(newLeafSize + nextLeaf.Size > maxLeafSize) {
			SplitLeaf(nextLeaf, leafPosition, defaultLeafSize);
			leaf = Leafs[leafPosition];
		}
		else
			leaf = nextLeaf;
		// Shifting the items by the gap and moving the offset back by the same amount makes the
		// leaf begin at newLeafStartIndex.
		leaf.ShiftDownItems(leaf.Offset, newLeafSize);
		leaf.ShiftOffset(-newLeafSize);
		UpdateIndicesForLeaf((short)leafPosition, leaf);
	}
	int MergeNewLeafWithPrevious(int leafPosition, ShiftableCollectionLeafIndexedAccess<T> previousLeaf, int newLeafStartIndex, int newLeafSize) {
		ShiftableCollectionLeafIndexedAccess<T> leaf;
		// Span from the previous leaf's offset to the new leaf's end; above maxLeafSize the
		// previous leaf is split and its second part, now at leafPosition, grows instead.
		if(newLeafStartIndex - previousLeaf.Offset + newLeafSize > maxLeafSize) {
			SplitLeaf(previousLeaf, leafPosition - 1, defaultLeafSize);
			leaf = Leafs[leafPosition];
		}
		else {
			leaf = previousLeaf;
			// Growing the previous leaf itself means the returned position is one lower.
			leafPosition--;
		}
		leaf.Resize(leaf.Size + newLeafSize);
		UpdateIndicesForLeaf((short)leafPosition, leaf);
		return leafPosition;
	}
	/// <summary>
	/// Patches only the buckets that one leaf covers after its bounds changed; entries for other
	/// leafs are kept.
	/// </summary>
	void UpdateIndicesForLeaf(short leafPosition, ShiftableCollectionLeafIndexedAccess<T> leaf) {
		int leafStartIndex = leaf.Offset;
		int leafSize = leaf.Size;
		int startLeafIndexPosition = leafStartIndex / defaultLeafSize;
		int endLeafIndexPosition = Math.Min((leafStartIndex + leafSize - 1) / defaultLeafSize, leafIndices.Length - 1);
		// Within one bucket an aligned edge makes that side name the leaf, and an unaligned edge
		// that named this leaf turns into a gap marker.
		if(startLeafIndexPosition == endLeafIndexPosition) {
			LeafIndex index = leafIndices[startLeafIndexPosition];
			short startIndex = index.StartIndex;
			short endIndex = index.EndIndex;
			if(leafStartIndex % defaultLeafSize == 0)
				startIndex = leafPosition;
			else {
				if(startIndex == leafPosition)
					startIndex = (short)~leafPosition;
			}
			if((leafStartIndex + leafSize) % defaultLeafSize == 0)
				endIndex = leafPosition;
			else {
				if(endIndex == leafPosition)
					endIndex = (short)~(leafPosition + 1);
			}
			leafIndices[endLeafIndexPosition] = new LeafIndex(startIndex, endIndex);
			return;
		}
		// Across buckets the first keeps its start and ends with this leaf, the last starts with
		// it and keeps its end, and those between become concrete.
		LeafIndex startIndex2 = leafIndices[startLeafIndexPosition];
		if(leafStartIndex % defaultLeafSize == 0)
			leafIndices[startLeafIndexPosition] = (LeafIndex)leafPosition;
		else
			leafIndices[startLeafIndexPosition] = new LeafIndex(startIndex2.StartIndex, leafPosition);
		LeafIndex endIndex2 = leafIndices[endLeafIndexPosition];
		if((leafStartIndex + leafSize) % defaultLeafSize == 0)
			leafIndices[endLeafIndexPosition] = (LeafIndex)leafPosition;
		else
			leafIndices[endLeafIndexPosition] = new LeafIndex(leafPosition, endIndex2.EndIndex);
		for(int i = startLeafIndexPosition + 1; i < endLeafIndexPosition; i++)
			leafIndices[i] = (LeafIndex)leafPosition;
	}
	void InsertLeaf(int leafIndex, ShiftableCollectionLeafIndexedAccess<T> leaf) {
		Leafs.Insert(leafIndex, leaf);
	}
	public IEnumerable<T> GetExistingItems(int startIndex, int endIndex) {
		// A factory is passed instead of an enumerator, so a new enumerator can be made for each
		// enumeration.
		return new Enumerable<T>(() => { return GetExistingItemsEnumerator(startIndex, endIndex); });
	}
	public IEnumerable<T> GetExistingItems(int startIndex, int endIndex, bool reverse) {
		return new Enumerable<T>(() => { return GetExistingItemsEnumerator(startIndex, endIndex, reverse); });
	}
	public IEnumerable<T> GetExistingItems(int startIndex, int endIndex, bool reverse, Predicate<T> filter) {
		return new Enumerable<T>(()=> { return GetExistingItemsEnumerator(startIndex, endIndex, reverse, filter); });
	}
	public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex) {
		return GetExistingItemsEnumerator(startIndex, endIndex, false);
	}
	public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse) {
		// Both bounds are clamped to the last valid index, capacity - 1.
		startIndex = Math.Min(startIndex, capacity - 1);
		endIndex = Math.Min(endIndex, capacity - 1);
		// Forward enumeration uses the direct leaf walker; reverse uses the other enumerator type.
		if(!reverse)
			return new ShiftableCollectionExistingItemsDirectEnumeratorIndexedAccess<T>(this, startIndex, endIndex);
		return new ShiftableCollectionExistingItemsEnumeratorIndexedAccess<T>(this, startIndex, endIndex, reverse);
	}
	public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse, Predicate<T> filter) {
		// Wraps the plain enumerator so that only items accepted by filter come out.
		return new FilteredEnumeratorProxy<T>(GetExistingItemsEnumerator(startIndex, endIndex, reverse), filter);
	}
	public IEnumerator<T> GetExistingItemsEnumerator() {
		// Yields occupied items leaf by leaf in list order.
		foreach(ShiftableCollectionLeafIndexedAccess<T> leaf in Leafs) {
			foreach(var item in leaf.GetExistingItems()) {
				yield return item;
			}
		}
	}
	public IEnumerable<T> GetAllItems(int startIndex, int endIndex, bool reverse) {
		return new Enumerable<T>(() => { return GetAllItemsEnumerator(startIndex, endIndex, reverse); });
	}
	public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, bool reverse) {
		return new ShiftableCollectionAllItemsNULLEnumeratorIndexedAccess<T>(this, startIndex, endIndex, reverse);
	}
	#region IShiftableCollectionIndexedAccess members
	/// <summary>
	/// Items at or after modelItemIndex end up count indices later; ShiftLeafDown returns how many
	/// leafs from leafIndex are already placed, so ShiftLeafs moves only the rest.
	/// </summary>
	public void ShiftDown(int modelItemIndex, int count) {
		int leafIndex = LookUpLeaf(modelItemIndex);
		int splitCount = 0;
		if(leafIndex >= 0)
			splitCount = ShiftLeafDown(leafIndex, modelItemIndex, count);
		else
			leafIndex = ~leafIndex;
		ShiftLeafs(leafIndex + splitCount, count);
		// The rebuild starts at the shift point, since every later bucket may now point elsewhere.
		RecreateIndices(modelItemIndex, (short)leafIndex);
		RaiseAfterShiftDown(modelItemIndex, count);
		CheckIntegrity();
	}
	int ShiftLeafDown(int leafPosition, int modelItemIndex, int count) {
		ShiftableCollectionLeafIndexedAccess<T> currentLeaf = Leafs[leafPosition];
		// A leaf that starts exactly at the index moves as a whole, so it is left to ShiftLeafs
		// and reported as 0 handled.
		if(currentLeaf.Offset == modelItemIndex) return 0;
		int currentLeafSize = currentLeaf.Size;
		if(currentLeaf.ContainsItemsAfter(modelItemIndex)) {
			// The shift stays inside the leaf only while its last occupied slot plus count is
			// below maxLeafSize; otherwise the leaf is split.
			if(currentLeaf.LastInnerIndex + count >= maxLeafSize)
				return SplitLeafAtShiftDown(currentLeaf, leafPosition, modelItemIndex, count);
			currentLeaf.ShiftDownItems(modelItemIndex, count);
		}
		// The leaf keeps its offset, so it counts as handled, also when no items follow the index.
		return 1;
	}
	int SplitLeafAtShiftDown(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int modelItemIndex, int count) {
		int leafSplitIndex = modelItemIndex - leaf.Offset;
		if(leafSplitIndex == 0) return 0;
		int leafChangeCount = 2;
		// The first part keeps defaultLeafSize when the split point is below minLeafSize,
		// otherwise exactly the split point.
		if(leafSplitIndex < minLeafSize)
			SplitLeafAtShiftDownAtPosition(leaf, leafPosition, count, leafSplitIndex, defaultLeafSize);
		else
			SplitLeafAtShiftDownAtPosition(leaf, leafPosition, count, leafSplitIndex, leafSplitIndex);
		// Each part that ended up empty is removed and uncounted, so the result stays the number
		// of leafs already placed.
		if(Leafs[leafPosition + 1].IsEmpty) {
			RemoveLeaf(leafPosition + 1);
			leafChangeCount--;
		}
		if(leaf.IsEmpty) {
			RemoveLeaf(leafPosition);
			leafChangeCount--;
		}
		return leafChangeCount;
	}
	void RemoveLeaf(int index) {
		leafs.RemoveAt(index);
	}
	void SplitLeafAtShiftDownAtPosition(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int count, int leafSplitIndex, int currentLeafTargetSize) {
		int itemsToMoveCount = leaf.Size - leafSplitIndex;
		// If count is smaller than the tail from the split point, the moved tail would still
		// overlap the leaf, so a split at defaultLeafSize and a shift inside one part is used.
		int freeItemsCount = count - itemsToMoveCount;
		if(freeItemsCount < 0) {
			if(leafSplitIndex <= defaultLeafSize)
				SplitLeafAndShiftDownCurrent(leaf, leafPosition, count, leafSplitIndex);
			else
				SplitLeafAndShiftDownNext(leaf, leafPosition, count, leafSplitIndex);
			return;
		}
		SplitLeafAtShiftDownAtPositionCore(leaf, leafPosition, count, leafSplitIndex, currentLeafTargetSize, itemsToMoveCount, freeItemsCount);
	}
	void SplitLeafAtShiftDownAtPositionCore(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int count, int leafSplitIndex, int currentLeafTargetSize, int itemsToMoveCount, int freeItemsCount) {
		// E.g. with sizes 4096/2048/8192, a leaf at 0 of size 8192, split 3000, count 10000, no
		// next leaf: target 3000, 5192 to move, 4808 free, new start 12288, inner start 712, size
		// 5904; slot 3000 lands at 13000.
		int currentLeafEndIndex = leaf.Offset + currentLeafTargetSize;
		// The end of the shifted data is rounded down to a bucket boundary.
		int newLeafStartIndex = leaf.Offset + leaf.Size + freeItemsCount - (freeItemsCount % defaultLeafSize);
		newLeafStartIndex -= newLeafStartIndex % defaultLeafSize;
		// The next leaf's offset after the shift, or int.MaxValue when there is none.
		int nextLeafStartIndex = Leafs.Count > leafPosition + 1 ? Leafs[leafPosition + 1].Offset + count : int.MaxValue;
		// With too little room before the next leaf, the start is pulled back toward the current
		// leaf's end, by at most defaultLeafSize when that gap exceeds maxLeafSize.
		if(nextLeafStartIndex - newLeafStartIndex < minLeafSize) {
			int diff = newLeafStartIndex - currentLeafEndIndex;
			if(diff > maxLeafSize)
				diff = defaultLeafSize;
			newLeafStartIndex -= diff;
		}
		int maxStartIndex = nextLeafStartIndex - itemsToMoveCount;
		// The moved items must not run into the next leaf.
		newLeafStartIndex = Math.Min(newLeafStartIndex, maxStartIndex);
		// Inner position of the first moved item, chosen so that the item at the split point lands
		// count indices later.
		int currentLeafItemsStartIndex = leaf.Offset + leafSplitIndex + count - newLeafStartIndex;
		int newLeafSize = Math.Min(nextLeafStartIndex - newLeafStartIndex, defaultLeafSize);
		newLeafSize = Math.Max(newLeafSize, currentLeafItemsStartIndex + itemsToMoveCount);
		// A leaf below minLeafSize is not created; the fallback splits and shifts inside the
		// second part.
		if(newLeafSize < minLeafSize) {
			SplitLeafAndShiftDownNext(leaf, leafPosition, count, leafSplitIndex);
			return;
		}
		ShiftableCollectionLeafIndexedAccess<T> newLeaf = new ShiftableCollectionLeafIndexedAccess<T>(newLeafStartIndex, newLeafSize);
		newLeaf.CopyFrom(leaf, leafSplitIndex, currentLeafItemsStartIndex, itemsToMoveCount);
		// The current leaf shrinks to its target size, and any slots past the split point still in
		// it are cleared, since their items now live in the new leaf.
		if(leaf.Size != currentLeafTargetSize)
			leaf.Resize(currentLeafTargetSize);
		if(leaf.Size > leafSplitIndex)
			leaf.Clear(leafSplitIndex, (leaf.Size - leafSplitIndex));
		InsertLeaf(leafPosition + 1, newLeaf);
	}
	void SplitLeafAndShiftDownNext(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int count, int leafSplitIndex) {
		// The model index of the first item to move is taken before the split resizes the leaf.
		int leafFirstItemToShiftIndex = leafSplitIndex + leaf.Offset;
		SplitLeaf(leaf, leafPosition, defaultLeafSize);
		leaf = Leafs[leafPosition + 1];
		// The split point lies past defaultLeafSize, so the shift happens inside the second part.
		leaf.ShiftDownItems(leafFirstItemToShiftIndex, count);
	}
	void SplitLeafAndShiftDownCurrent(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int count, int leafSplitIndex) {
		int leafFirstItemToShiftIndex = leafSplitIndex + leaf.Offset;
		SplitLeaf(leaf, leafPosition, defaultLeafSize);
		// The split point is inside the first part: shift there, then move the whole second part
		// by count.
		leaf.ShiftDownItems(leafFirstItemToShiftIndex, count);
		Leafs[leafPosition + 1].ShiftOffset(count);
	}
	void SplitLeaf(ShiftableCollectionLeafIndexedAccess<T> leaf, int leafPosition, int splitAtPosition) {
		int newLeafSize = leaf.Size - splitAtPosition;
		// The new leaf starts at the same model index as the moved slots, so no item's index
		// changes.
		ShiftableCollectionLeafIndexedAccess<T> newLeaf = new ShiftableCollectionLeafIndexedAccess<T>(leaf.Offset + splitAtPosition, newLeafSize);
		newLeaf.CopyFrom(leaf, splitAtPosition, 0, newLeafSize);
		leaf.Resize(splitAtPosition);
		InsertLeaf(leafPosition + 1, newLeaf);
		// Buckets are rebuilt from the new leaf, because later leafs moved up one position.
		UpdateIndicesAfterInsertLeaf(leafPosition + 1);
	}
	void ShiftLeafs(int leafPosition, int offset) {
		for(int i = leafPosition; i < Leafs.Count; i++)
			Leafs[i].ShiftOffset(offset);
	}
	/// <summary>
	/// The leaf holding index is trimmed at its end, the one holding index + count - 1 at its
	/// front, leafs between are dropped and leafs after move back by count.
	/// </summary>
	public void ShiftUp(int index, int count) { 
		int firstIndexInShiftedRange = index;
		int startLeafPosition = LookUpLeaf(index);
		int endLeafPosition = LookUpLeaf(index + count - 1);
		int removedStartLeafPosition = startLeafPosition;
		int removedEndLeafPosition = endLeafPosition;
		if(startLeafPosition >= 0)
			removedStartLeafPosition = RemoveAllItemsAfter(index, count, startLeafPosition);
		else
			removedStartLeafPosition = ~startLeafPosition;
		if(endLeafPosition >= 0) {
			if(endLeafPosition != startLeafPosition)
				removedEndLeafPosition = RemoveAllItemsBefore(index, count, endLeafPosition, removedEndLeafPosition);
			// The end leaf was already moved by RemoveAllItemsBefore, or trimmed in place when it
			// is the start leaf, so offset shifting begins after it.
			endLeafPosition++;
		}
		else {
			endLeafPosition = ~endLeafPosition;
			// With no leaf at the last index, leafs from the insertion point on move back, and
			// those before it fall into the removal range.
			removedEndLeafPosition = endLeafPosition - 1;
		}
		ShiftLeafs(endLeafPosition, -count);
		if(removedStartLeafPosition >= 0 && removedStartLeafPosition<=removedEndLeafPosition) {
			int fullyRemovedLeafsCount = removedEndLeafPosition - removedStartLeafPosition + 1;
			// The rebuild must begin no later than the first dropped leaf's offset, which may lie
			// before index.
			firstIndexInShiftedRange = Math.Min(index, leafs[removedStartLeafPosition].Offset);
			leafs.RemoveRange(removedStartLeafPosition, fullyRemovedLeafsCount);
			endLeafPosition -= fullyRemovedLeafsCount;
		}
		if(startLeafPosition < 0)
			startLeafPosition = ~startLeafPosition;
		RecreateIndices(firstIndexInShiftedRange, (short)startLeafPosition);
		RaiseAfterShiftUp(index, count);
		CheckIntegrity();
	}
	int RemoveAllItemsBefore(int index, int count, int endLeafPosition, int fullyRemovedLeafEndIndex) {
		ShiftableCollectionLeafIndexedAccess<T> leaf = Leafs[endLeafPosition];
		// Leading slots of this leaf inside the range; e.g. range 100..199 and a leaf at 150 give
		// 50, and offset 150 + 50 - 100 = 100 puts its first kept slot at index.
		int itemsToRemoveCount = index + count - leaf.Offset;
		if(itemsToRemoveCount < leaf.Size) {
			leaf.RemoveAndResize(0, itemsToRemoveCount);
			if(!leaf.IsEmpty) {
				leaf.ShiftOffset(itemsToRemoveCount - count);
				// A surviving end leaf is taken out of the range of leafs to drop.
				fullyRemovedLeafEndIndex--;
			}
			else
				leaf = null;
		}
		return fullyRemovedLeafEndIndex;
	}
	int RemoveAllItemsAfter(int index, int count, int startLeafPosition) {
		ShiftableCollectionLeafIndexedAccess<T> leaf = Leafs[startLeafPosition];
		// Trims from index to the leaf's end or the range's end; a leaf lying wholly inside the
		// range is kept as is and reported as the first to drop.
		int firstItemToRemoveIndex = index - leaf.Offset;
		int itemsToRemoveCount = Math.Min(leaf.Size - firstItemToRemoveIndex, count);
		if(firstItemToRemoveIndex > 0 || itemsToRemoveCount < leaf.Size) {
			leaf.RemoveAndResize(firstItemToRemoveIndex, itemsToRemoveCount);
			if(!leaf.IsEmpty)
				startLeafPosition++;
		}
		return startLeafPosition;
	}
	public void Clear() {
		leafs.Clear();
		InitializeIndices();
	}
	#endregion
	public bool Contains(T item) {
		return Contains(item.RowIndex);
	}
	public bool Contains(int index) {
		int leafIndex = LookUpLeaf(index);
		if(leafIndex >= 0)
			return (object)leafs[leafIndex][index] != (object)default(T);
		return false;
	}
	public void CopyTo(T[] array, int arrayIndex) {
		// The array must have room for every existing item from arrayIndex on; items are written
		// in leaf order.
		foreach(ShiftableCollectionLeafIndexedAccess<T> leaf in Leafs)
			foreach(var item in leaf.GetExistingItems())
				array[arrayIndex++] = item;
	}
	#region IEnumerable<T> Members
	public IEnumerator<T> GetEnumerator() {
		return GetExistingItemsEnumerator();
	}
	#endregion
	#region IEnumerable Members
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
		return GetExistingItemsEnumerator();
	}
	#endregion
	public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, Func<int, T> createItem) {
		return new ShiftableCollectionAllItemsCreateEnumeratorIndexedAccess<T>(this, createItem, startIndex, endIndex);
	}
	public int IndexOf(T item) {
		// Checks only that the slot at item.RowIndex is occupied, not that it holds this item.
		if(!Contains(item)) return -1;
		return item.RowIndex;
	}
	public void SetItem(int index, T item) {
		int leafIndex = LookUpLeaf(index);
		// Storing null where no leaf exists does nothing; otherwise a leaf is prepared first.
		if(leafIndex < 0) {
			if(item == null)
				return;
			leafIndex = ~leafIndex;
			leafIndex = PrepareLeaf(index, leafIndex);
		}
		var leaf = Leafs[leafIndex];
		if(leaf.Insert(item, index)) return;
		// When Insert returns false for a null value, a leaf left empty is removed and buckets are
		// rebuilt from its former offset.
		if(item == null) {
			if(leaf.IsEmpty) {
				RemoveLeaf(leafIndex);
				RecreateIndices(leaf.Offset, (short)leafIndex);
			}
		}
	}
	public void ClearItem(int index) {
		SetItem(index, default(T));
	}
	public void ForEach(Action<T> action) {
		foreach(var item in this) {
			action(item);
		}
	}
	/// <summary>
	/// Mirrors the source range by alternating between source gaps, which are cleared here, and
	/// source leafs, which are copied slot by slot.
	/// </summary>
	public void CopyRangeFrom(IShiftableCollectionIndexedAccess<T> collection, int startIndex, int count) {
		bool gapItems = false;
		int endIndex = -1;
		int modelIndex = startIndex;
		ShiftableCollectionLeafIndexedAccess<T> otherLeaf = null;
		int leafIndex = collection.LookUpLeaf(startIndex);
		if(leafIndex < 0) {
			leafIndex = ~leafIndex;
			gapItems = true;
		}
		while(modelIndex < startIndex + count) {
			if(gapItems) {
				if(leafIndex < collection.Leafs.Count) {
					otherLeaf = collection.Leafs[leafIndex];
					// A gap ends just before the next source leaf's first occupied slot, or at the
					// range end.
					endIndex = Math.Min(otherLeaf.Offset + otherLeaf.FirstInnerIndex, startIndex + count) - 1;
				}
				else
					endIndex = startIndex + count - 1; 
				ClearRange(modelIndex, endIndex - modelIndex + 1);
			}
			else {
				otherLeaf = collection.Leafs[leafIndex];
				// A leaf span ends at its last occupied slot, clipped to the range.
				endIndex = Math.Min(Math.Max(startIndex, otherLeaf.Offset + otherLeaf.LastInnerIndex), startIndex + count - 1);
				CopyRangeFrom(otherLeaf, modelIndex, endIndex - modelIndex + 1);
				leafIndex++;
			}
			gapItems = !gapItems;
			modelIndex = endIndex + 1;
		}
		CheckIntegrity();
	}
	/// <summary>
	/// Copies into leafs at the same model indices, creating leafs as needed and crossing leaf
	/// boundaries.
	/// </summary>
	public void CopyRangeFrom(ShiftableCollectionLeafIndexedAccess<T> otherLeaf, int index, int count) {
		if(count <= 0)
			return;
		int endIndex = index + count - 1;
		while(index <= endIndex) {
			int leafIndex = GetOrCreateLeafIndexByModelIndex(index);
			ShiftableCollectionLeafIndexedAccess<T> leaf = Leafs[leafIndex];
			int offset = index - leaf.Offset;
			// Each pass copies only up to the end of the target leaf, then continues in the next
			// one.
			int size = Math.Min(leaf.Size - offset, count);
			leaf.CopyFrom(otherLeaf, index - otherLeaf.Offset, offset, size);
			// Copying only empty slots can leave the leaf empty, so it is removed.
			if(leaf.IsEmpty) {
				RemoveLeaf(leafIndex);
				RecreateIndices(leaf.Offset, (short)leafIndex);
			}
			index = index + size;
			count = count - size;
		}
		CheckIntegrity();
	}
	/// <summary>
	/// Leafs whose occupied slots all lie in the range are removed, the others only cleared; e.g. a
	/// leaf at 4096 with occupied slots 10..50 and range 4000..4200 gives relative 0..105 and is
	/// removed.
	/// </summary>
	public void ClearRange(int startIndex, int count) {
		if(count <= 0)
			return;
		int leafPosition = LookUpLeaf(startIndex);
		if(leafPosition < 0)
			leafPosition = ~leafPosition;
		int initialLeafPosition = leafPosition;
		int endIndex = startIndex + count - 1;
		while(leafPosition < leafs.Count) {
			ShiftableCollectionLeafIndexedAccess<T> leaf = Leafs[leafPosition];
			if(leaf.Offset > endIndex) {
				break;
			}
			var relativeStartIndex = Math.Max(startIndex, leaf.Offset) - leaf.Offset;
			var relativeEndIndex = Math.Min(endIndex - leaf.Offset + 1, leaf.Size);
			int size = relativeEndIndex - relativeStartIndex;
			if(relativeStartIndex <= leaf.FirstInnerIndex && (size + relativeStartIndex) > leaf.LastInnerIndex) {
				// The position is not advanced, because the next leaf slides into it.
				RemoveLeaf(leafPosition);
			}
			else {
				leaf.Clear(relativeStartIndex, size);
				leafPosition++;
			}
		}
		// The rebuild starts at startIndex, since removed leafs shift the positions of later ones.
		RecreateIndices(startIndex, (short)initialLeafPosition);
		CheckIntegrity();
	}
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendLine("Collection>>>>");
		if(leafs.Count == 0)
			sb.Append("Collection is empty.");
		foreach(ShiftableCollectionLeafIndexedAccess<T> leaf in leafs)
			sb.AppendLine(leaf.ToString());
		return sb.ToString();
	}
	public void CheckIntegrity() {
	}
}
#endregion
#region enumerators
#region existing
#region direct
/// <summary>
/// Walks occupied slots forward from startIndex to endIndex leaf by leaf, reading collection.Leafs
/// on each step.
/// </summary>
public class ShiftableCollectionExistingItemsDirectEnumeratorIndexedAccess<T> : IEnumerator<T> where T : IIndexedObjectColumns {
	readonly ShiftableCollectionIndexedAccess<T> collection;
	readonly int endIndex;
	readonly int startIndex;
	ShiftableCollectionLeafIndexedAccess<T> currentLeaf;
	int currentLeafIndex;
	T currentItem;
	int currentItemIndex;
	public ShiftableCollectionExistingItemsDirectEnumeratorIndexedAccess(ShiftableCollectionIndexedAccess<T> collection, int startIndex, int endIndex) {
		this.collection = collection;
		this.startIndex = startIndex;
		this.endIndex = endIndex;
		Reset();
	}
	#region IEnumerator<T> Members
	public T Current { get { return currentItem; } }
	#endregion
	#region IEnumerator Members
	object System.Collections.IEnumerator.Current { get { return Current; } }
	public bool MoveNext() {
		if(currentLeaf == null)
			return false;
		do {
			currentItemIndex++;
			// Past the leaf's last occupied slot, it jumps to the next leaf's first occupied slot,
			// skipping the gap between them.
			if(currentItemIndex > (currentLeaf.Offset + currentLeaf.LastInnerIndex)) {
				currentLeafIndex++;
				if(currentLeafIndex >= collection.Leafs.Count)
					return false;
				currentLeaf = collection.Leafs[currentLeafIndex];
				currentItemIndex = currentLeaf.Offset + currentLeaf.FirstInnerIndex;
			}
			if((currentItemIndex) > endIndex)
				return false;
			currentItem = currentLeaf[currentItemIndex];
		}
		while(currentItem == null);
		return true;
	}
	/// <summary>
	/// Positions on the first occupied slot at or after startIndex; a null currentLeaf makes
	/// MoveNext return false.
	/// </summary>
	public void Reset() {
		currentItem = default(T);
		currentLeaf = null;
		int modelItemIndex = startIndex;
		currentLeafIndex = collection.LookUpLeaf(modelItemIndex);
		if(currentLeafIndex < 0) {
			currentLeafIndex = ~currentLeafIndex;
			if(currentLeafIndex >= collection.Leafs.Count)
				return;
		}
		currentLeaf = collection.Leafs[currentLeafIndex];
		if(modelItemIndex < (currentLeaf.Offset + currentLeaf.FirstInnerIndex))
			modelItemIndex = (currentLeaf.Offset + currentLeaf.FirstInnerIndex);
		else
			if(modelItemIndex > (currentLeaf.Offset + currentLeaf.LastInnerIndex)) {
				currentLeafIndex++;
				if(currentLeafIndex < collection.Leafs.Count) {
					currentLeaf = collection.Leafs[currentLeafIndex];
					modelItemIndex = (currentLeaf.Offset + currentLeaf.FirstInnerIndex);
				}
				else
					currentLeaf = null;
			}
		// One before the start, because MoveNext increments before reading.
		currentItemIndex = modelItemIndex - 1;
	}
	public void Dispose() {
	}
	#endregion
}
#endregion
#endregion
#endregion
}
