/*
 * Keeps a set of CellRange objects in an offset R-tree, where each node stores its anchor as an
 * offset from its parent, so absolute positions are found by summing offsets down from the root,
 * starting at (0,0). Inserting or removing rows or columns shifts nodes, so the corners held
 * inside the stored CellRange objects can go stale. Lookups and ToList rewrite those corners from
 * the tree's bounds, and RefreshEntriesOfShiftedNodes follows the Changed flags to do this in
 * bulk. Search(RegionBounds) remembers the last entry it found, and Remove,
 * RemoveAllContactedItems, Clear, OnInsertRange and OnRemoveRange drop that remembered entry.
 */
using System.Collections.Generic;
using System.Collections;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
	public class CellRangeCachedOffsetRTree : IEnumerable<CellRange> {
		readonly OffsetRTree2D<CellRange> tree;
		/// <summary>
		/// Last entry returned by Search(RegionBounds); null means nothing is cached. The next
		/// field holds the absolute anchor of that entry's parent, because the entry's own bounds
		/// are only offsets from it.
		/// </summary>
		OffsetEntry<CellRange> cachedEntryIncludingRegionResult;
		ColumnRowIndexes cachedEntryParentAnchorPosition;
		public CellRangeCachedOffsetRTree() {
			this.tree = new OffsetRTree2D<CellRange>();
		}
		public int Count { get { return tree.Count; } }
		internal OffsetRTree2D<CellRange> InnerTree { get { return tree; } }
		public OffsetNode Root { get { return InnerTree.Root; } }
		public void Insert(CellRange range) {
			tree.Insert(range.TopLeft.Column, range.TopLeft.Row, range.Width, range.Height, range);
		}
		public void Remove(CellRange range) {
			this.tree.Delete(new Rectangle(range), range, false);
			ClearCachedResult();
		}
		public List<RegionBounds> RemoveAllContactedItems(CellRange range) {
			ClearCachedResult();
			return tree.RemoveAllContactedItems(range);
		}
		public bool HasItem(Rectangle region, IntersectionCheckResult conditions) {
			return tree.HasItem(region, conditions);
		}
		public bool HasItem(CellRange cellrange, IntersectionCheckResult conditions) {
			Rectangle r = new Rectangle(cellrange);
			return tree.HasItem(r, conditions);
		}
		public CellRange Search(Rectangle region, IntersectionCheckResult conditions) {
			ValueWithRegion<CellRange> result = tree.SearchValueWithRegion(region, conditions);
			if (result == null)
				return null;
			// The tree returns the region it computed from the offsets, and CorrectRangeByRegion
			// writes it into the stored CellRange itself, so the caller gets the same object with
			// current corners.
			return CorrectRangeByRegion(result.Value, result.Region);
		}
		public List<CellRange> SearchAll(Rectangle region, IntersectionCheckResult conditions) {
			ValueWithRegionList<CellRange> result = tree.SearchAllValuesWithRegions(region, conditions);
			List<CellRange> resultList = new List<CellRange>(result.Count);
			// Each value is corrected in place from its own region, so the list holds the stored
			// objects with their corners updated.
			foreach (ValueWithRegion<CellRange> current in result)
				resultList.Add(CorrectRangeByRegion(current.Value, current.Region));
			return resultList;
		}
		/// <summary>
		/// Depth-first search for the first entry that contains or matches the region. Each node is
		/// tested against its parent's absolute anchor, and a subtree whose node has no
		/// relationship (the default value) is skipped. Example: a parent anchor of (5,0) and a
		/// node AnchorOffset of (1,2) give (6,2) as the anchor passed down to that node's children.
		/// </summary>
		OffsetEntry<CellRange> InternalSearch(RegionBounds region, OffsetNode startNode, ColumnRowIndexes startNodeParentAnchorPosition) {
			IntersectionCheckResult ras = startNode.RelationshipWithRegion(region, startNodeParentAnchorPosition);
			if (ras != default(IntersectionCheckResult)) {
				ColumnRowIndexes startNodeArp = startNodeParentAnchorPosition + startNode.AnchorOffset;
				if (startNode.IsLeaf) {
					foreach (OffsetNode child in startNode.Children) {
						ras = child.RelationshipWithRegion(region, startNodeArp);
						// Only Contains or Match end the search; plain overlap moves on to the
						// next child. The found entry's CellRange is refreshed before it is
						// returned, so its corners are current.
						if (ras == IntersectionCheckResult.Contains || ras == IntersectionCheckResult.Match) {
							OffsetEntry<CellRange> entry = child as OffsetEntry<CellRange>;
							RefreshEntryValue(entry, startNodeArp);
							return entry;
						}
					}
				} else {
					foreach (OffsetNode child in startNode.Children) {
						// The first non-null result from the children, in order, wins, and later
						// siblings are not visited.
						OffsetEntry<CellRange> entry = InternalSearch(region, child, startNodeArp);
						if (entry != null)
							return entry;
					}
				}
			}
			return null;
		}
		public CellRange Search(RegionBounds region) {
			// The cached entry is tested with the parent anchor saved when it was found. If it
			// still contains the region, its Value is returned without a tree walk and without
			// refreshing its corners.
			if (cachedEntryIncludingRegionResult != null) {
				IntersectionCheckResult ras = cachedEntryIncludingRegionResult.RelationshipWithRegion(region, cachedEntryParentAnchorPosition);
				if (ras == IntersectionCheckResult.Contains || ras == IntersectionCheckResult.Match)
					return cachedEntryIncludingRegionResult.Value;
			}
			OffsetEntry<CellRange> entry = this.InternalSearch(region, Root, new ColumnRowIndexes(0, 0));
			if (entry == null)
				return null;
			cachedEntryIncludingRegionResult = entry;
			// The parent anchor is saved now, so the next cache check does not have to walk the
			// tree.
			cachedEntryParentAnchorPosition = entry.GetParentAnchorPosition();
			return cachedEntryIncludingRegionResult.Value;
		}
		public List<CellRange> ToList() {
			// Refreshing first makes every CellRange collected below carry up-to-date corners.
			RefreshEntriesOfShiftedNodes();
			List<CellRange> ranges = new List<CellRange>();
			foreach (CellRange range in this)
				ranges.Add(range);
			return ranges;
		}
		/// <summary>
		/// Recomputes the entry's absolute bounds from its parent anchor and writes them into the
		/// stored CellRange in place. It also clears Changed, so later bulk refreshes skip this
		/// entry.
		/// </summary>
		CellRange RefreshEntryValue(OffsetEntry<CellRange> entry, ColumnRowIndexes parentAnchorPosition) {
			RegionBounds bounds = entry.GetRegionBounds(parentAnchorPosition);
			entry.Value.TopLeft = new CellPosition(bounds.Left, bounds.Top);
			entry.Value.BottomRight = new CellPosition(bounds.Right, bounds.Bottom);
			entry.Changed = false;
			return entry.Value;
		}
		/// <summary>
		/// Unlike RefreshEntryValue, this leaves the entry's Changed flag as it is.
		/// </summary>
		CellRange CorrectRangeByRegion(CellRange range, RegionBounds region) {
			range.TopLeft = new CellPosition(region.Left, region.Top);
			range.BottomRight = new CellPosition(region.Right, region.Bottom);
			return range;
		}
		public void RefreshEntriesOfShiftedNodes() {
			RefreshEntriesOfShiftedNodes(Root, new ColumnRowIndexes(0, 0), false);
		}
		/// <summary>
		/// Only nodes marked Changed, or reached with allChildrenRefresh set, are processed; an
		/// unmarked subtree is skipped entirely. At a leaf, every entry is rewritten.
		/// </summary>
		private void RefreshEntriesOfShiftedNodes(OffsetNode startNode, ColumnRowIndexes startNodeParentAnchorPosition, bool allChildrenRefresh) {
			ColumnRowIndexes startNodeArp = startNodeParentAnchorPosition  + startNode.AnchorOffset;
			if (startNode.Changed || allChildrenRefresh) {
				if (startNode.IsLeaf) {
					foreach (OffsetNode child in startNode.Children)
						RefreshEntryValue(child as OffsetEntry<CellRange>, startNodeArp);
				} else {
					// If no child is marked Changed, the change was recorded at this node only, so
					// every descendant is forced to refresh. If at least one child is marked, only
					// marked children and their marked descendants are refreshed.
					allChildrenRefresh = true;
					foreach (OffsetNode child in startNode.Children)
						if (child.Changed)
							allChildrenRefresh = false;
					foreach (OffsetNode child in startNode.Children) {
						RefreshEntriesOfShiftedNodes(child, startNodeArp, allChildrenRefresh);
					}
				}
				// The flag is cleared after the subtree is handled, so the next refresh skips this
				// node.
				startNode.Changed = false;
			}
		}
		public void Clear() {
			tree.Clear();
			ClearCachedResult();
		}
		public void ClearCachedResult() {
			cachedEntryIncludingRegionResult = null;
		}
		/// <summary>
		/// For each modified range, finds the entry whose rectangle matches it exactly and pairs
		/// that entry with the range's shift, resize and undo-resize data. A null list gives an
		/// empty result.
		/// </summary>
		public List<OffsetNodeOnDelWrapper> GetWrappedEntriesToUnmodify(List<CellRangeOnDelWrapper> modifiedRanges) {
			List<OffsetNodeOnDelWrapper> wrappedEntriesToUnmodify = new List<OffsetNodeOnDelWrapper>();
			if (modifiedRanges != null) {
				foreach (CellRangeOnDelWrapper wrapper in modifiedRanges) {
					Rectangle region = new Rectangle(wrapper.Cellrange);
					OffsetEntry<CellRange> node = this.tree.SearchEntry(region, IntersectionCheckResult.Match);
					wrappedEntriesToUnmodify.Add(new OffsetNodeOnDelWrapper(node, wrapper.Shift, wrapper.Resize, wrapper.NeedResizeOnUndo));
				}
			}
			return wrappedEntriesToUnmodify;
		}
		/// <summary>
		/// Adds each wrapper's Resize back onto its entry's margins: the horizontal margins for
		/// ShiftCellsRight, the vertical ones for any other mode. Parents are collected without
		/// duplicates and renewed only after all margins have changed, so each parent's region is
		/// recomputed once from its final children.
		/// </summary>
		public void RestoreModifiedNodes(List<OffsetNodeOnDelWrapper> wrappedEntriesToUnmodify, InsertCellMode inversedMode) {
			List<OffsetNode> parentsToRenew = new List<OffsetNode>();
			foreach (OffsetNodeOnDelWrapper unmodify in wrappedEntriesToUnmodify) {
				OffsetEntry<CellRange> node = unmodify.Node as OffsetEntry<CellRange>;
				if (node.Parent != null && !parentsToRenew.Contains(node.Parent))
					parentsToRenew.Add(node.Parent);
				if (inversedMode == InsertCellMode.ShiftCellsRight) {
					node.LeftMargin += unmodify.Resize.Left;
					node.RightMargin += unmodify.Resize.Right;
				} else {
					node.TopMargin += unmodify.Resize.Top;
					node.BottomMargin += unmodify.Resize.Bottom;
				}
			}
			foreach (OffsetNode node in parentsToRenew)
				node.RenewRegionWithParents();
		}
		public void OnInsertRange(RegionBounds region, Axis axis, IOffsetRTreeRangeInsertModifier<CellRange> modifier) {
			// The cache is dropped before the shift, because moved entries may no longer match the
			// saved parent anchor.
			ClearCachedResult();
			InnerTree.OnRangeInsert(region, axis, modifier);
		}
		public void OnRemoveRange(RegionBounds removedRegion, Axis axis, IOffsetRTreeRangeRemoveModifier<CellRange> modifier) {
			// Here the cache is cleared after the tree update rather than before it; no search
			// runs in between either way.
			InnerTree.OnRangeRemoving(removedRegion, axis, modifier);
			ClearCachedResult();
		}
		#region IEnumerable<CellRange> Members
		/// <summary>
		/// Delegates to the inner tree; ToList refreshes shifted entries before it enumerates.
		/// </summary>
		public IEnumerator<CellRange> GetEnumerator() {
			return InnerTree.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
	}
}
