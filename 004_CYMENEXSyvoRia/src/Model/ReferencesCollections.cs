/*
 * Stores relative static references per worksheet, keyed by sheet id, with each sheet in its own
 * R-tree. Each entry pairs a region with its corners and the list of formula cells that refer to
 * it. Registering either merges a cell into an entry with the same rectangle and corners, or
 * inserts a new entry and hands its list to every existing formula cell inside the region.
 * Lookups, range insert and remove handling, and removed-reference capture all go through the
 * sheet's tree. With crossing on, trees and lists are the crossing variants, which filter
 * dependents to single-row or single-column regions.
 */
#region USINGS
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model.Utils;
using CYMENEX.SyvoRia.Model.Internal;
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region StaticRelativeReferencesCollection
	public class StaticRelativeReferencesCollection {
		readonly Dictionary<int, DefinedNameRelativeReferencesTree> trees;
		readonly ReferencesCollection referencesCollection;
		readonly bool crossing;
		/// <summary>
		/// Rises on every register call, including ones merged into an existing entry. It falls on
		/// successful unregisters and by the count the range-remove modifier reports, so it can
		/// exceed EntriesCount.
		/// </summary>
		int referencesCount;
		public int TreesCount { get { return this.trees.Count; } }
        /// <summary>
        /// Sums the entries of all trees on each read, so its cost grows with the number of trees.
        /// </summary>
        public int EntriesCount {
            get {
                int ret = 0;
                foreach (DefinedNameRelativeReferencesTree tree in trees.Values)
                    ret += tree.Count;
                return ret;
            }
        }
        public int ReferencesCount { get { return this.referencesCount; } }
		public Dictionary<int, DefinedNameRelativeReferencesTree> Trees { get { return this.trees; } }
		protected bool Crossing { get { return this.crossing; } }
		public DocumentModel Workbook { get { return this.referencesCollection.Workbook; } }
        public StaticRelativeReferencesCollection(ReferencesCollection referencesCollection, bool crossing) {
			this.referencesCollection = referencesCollection;
			this.crossing = crossing;
			trees = new Dictionary<int, DefinedNameRelativeReferencesTree>();
			referencesCount = 0;
		}
		public void RegisterReference(ICell cell, CellRange range, Corners corners, DocumentModel workbook) {
			RegisterReference(cell, range.SheetId, new Rectangle(range), corners, range, workbook);
		}
		public void RegisterReference(ICell cell, int sheetId, Rectangle rectangle, Corners corners, CellRange range, DocumentModel workbook) {
			// The count rises even when the cell ends up merged into an existing entry. A sheet id
			// seen for the first time gets a new tree before its first entry.
			referencesCount++;
			DefinedNameRelativeReferencesTree tree;
			if (!this.trees.TryGetValue(sheetId, out tree)) {
				tree = CreateTree(sheetId);
				RegisterNewEntry(tree, cell, sheetId, rectangle, corners, range);
			}
			else {
				// An entry is reused only when its rectangle matches exactly and its corners are
				// equal. The same rectangle with different corners gets a separate entry.
				Entry<RelativeReferenceValue> entry = tree.SearchEntry(rectangle, corners, IntersectionCheckResult.Match);
				if (entry == null)
					RegisterNewEntry(tree, cell, sheetId, rectangle, corners, range);
				else
					entry.Value.DependentsList.MergeWith(cell);
			}
		}
		/// <summary>
		/// Returns true only when the sheet has a tree, an exact-match entry with equal corners
		/// exists, and the cell was in its list. The entry is deleted once its list is empty, but
		/// an empty tree stays until RemoveEmptyTrees.
		/// </summary>
		public bool UnregisterReference(ICell cell, CellRange range, Corners corners) {
			int sheetId = range.SheetId;
			DefinedNameRelativeReferencesTree tree;
			if (!this.trees.TryGetValue(sheetId, out tree))
				return false;
			Entry<RelativeReferenceValue> entry = tree.SearchEntry(new Rectangle(range), corners, IntersectionCheckResult.Match);
			if (entry != null && entry.Value.DependentsList.Remove(cell)) {
				this.referencesCount--;
				if (entry.Value.DependentsList.Count == 0)
					tree.Delete(entry);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Sheets without a tree add nothing; the tree decides which cells count, and the crossing
		/// tree filters differently.
		/// </summary>
		public void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
			int sheetId = cellKey.SheetId;
			if (trees.ContainsKey(sheetId))
				trees[sheetId].GetDependents(cellKey, dependents);
		}
		public void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
			int sheetId = range.SheetId;
			if (trees.ContainsKey(sheetId))
				trees[sheetId].GetDependents(range, dependents);
		}
		/// <summary>
		/// Links the cell's formula info to every stored list whose region matches or contains the
		/// cell's position. These are the same lists RegisterNewEntry hands to cells already inside
		/// a region.
		/// </summary>
		public void AddDependents(ICell cell) {
			DefinedNameRelativeReferencesTree tree;
			if (trees.TryGetValue(cell.SheetId, out tree)) {
				Rectangle searchedKey = new Rectangle(cell.Key);
				foreach (RelativeReferenceValue dependentsList in tree.SearchAllEnumerable(searchedKey, IntersectionCheckResult.MatchContains))
					cell.FormulaInfo.AddDependents(dependentsList.DependentsList);
			}
		}
		public void OnRangeInsert(int sheetId, RangeInsertModifierForRelativeReferences modifier) {
			if (trees.ContainsKey(sheetId))
				modifier.OnRangeInsert(trees[sheetId]);
		}
		/// <summary>
		/// The modifier is told the crossing mode before it edits the tree. Its count of removed
		/// references is then subtracted from referencesCount.
		/// </summary>
		public void OnRangeRemove(int sheetId, RangeRemoveModifierForRelativeReferences modifier) {
			if (trees.ContainsKey(sheetId)) {
				modifier.Crossing = this.crossing;
				modifier.OnRangeRemove(trees[sheetId]);
				referencesCount -= modifier.RemovedReferencesCount;
			}
		}
		public void OnHorizontalRangeInsertionIntoTable(Table table, CellRange range) {
		}
		/// <summary>
		/// Combines the tree's own check messages with two checks per entry: corners must not be
		/// null, and every item in the dependents list must be an ICell. An empty result means
		/// nothing was found.
		/// </summary>
		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			List<string> ret = new List<string>();
			foreach (int sheetId in trees.Keys) {
				ret.AddRange(trees[sheetId].FullIntegrityCheck(checkFlags));
				foreach(Entry<RelativeReferenceValue> entry in trees[sheetId].GetAllEntriesEnumerable()) {
					if (entry.Value.Corners == null)
						ret.Add($"In References Collection, in Static Relative References Collection in tree with SID {sheetId} entry with region {entry.GetRectangleAsString()} has Null corners.");
					foreach(IChainPrecedent chainPrecedent in entry.Value.DependentsList) {
						if (!(chainPrecedent is ICell))
							ret.Add($"In References Collection, in Static Relative References Collection in tree with SID {sheetId} entry with region {entry.GetRectangleAsString()} has in its list an item of type {chainPrecedent.GetType()} ({chainPrecedent.ToString()}.");
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Adds the new tree to the dictionary. Callers must first make sure the sheet id is
		/// absent, since Dictionary.Add throws on a duplicate key.
		/// </summary>
		protected DefinedNameRelativeReferencesTree CreateTree(int sheetId) {
			DefinedNameRelativeReferencesTree tree;
			if (this.crossing)
				tree = new DefinedNameRelativeReferencesWithCrossingTree();
			else
				tree = new DefinedNameRelativeReferencesTree();
			trees.Add(sheetId, tree);
			return tree;
		}
		/// <summary>
		/// Each area of rangeBase is searched for entries touching it. Matching dependent cells go
		/// into store together with the entry's region, the cell key, this collection's crossing
		/// flag and the corners.
		/// </summary>
		public void StoreRemovedReferences(int sheetId, CellRangeBase rangeBase, List<RemovedReferenceWrapper> store) {
			DefinedNameRelativeReferencesTree tree;
			if (trees.TryGetValue(sheetId, out tree)) {
				foreach (CellRange range in rangeBase.GetAreasEnumerable()) {
					foreach (ValueWithRegionRelative wrapper in tree.SearchAllValuesWithRegionsEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts))
						switch (wrapper.Relationship) {
							case IntersectionCheckResult.Contains:
							case IntersectionCheckResult.MatchContains:
								foreach (ICell cell in wrapper.Value)
									if (!wrapper.IsFullyRelative)
										store.Add(new RemovedReferenceWrapper(wrapper.Region, ((ICellBase)cell).Key, this.crossing, wrapper.Corners));
								break;
							default:
								if (wrapper.Corners.IsAnyAbsoluteInside(range))
									foreach (ICell cell in wrapper.Value)
										store.Add(new RemovedReferenceWrapper(wrapper.Region, ((ICellBase)cell).Key, this.crossing, wrapper.Corners));
								break;
						}
				}
			}
		}
		/// <summary>
		/// Produces one line per dependent cell per entry; an empty collection yields an empty
		/// list.
		/// </summary>
		public List<string> GetAllReferencesAsStringList() {
			List<string> list = new List<string>();
			if (trees.Count > 0) {
				string crossingString = this.crossing ? ", crossing" : "";
				foreach (int sheetId in trees.Keys) {
					foreach (Entry<RelativeReferenceValue> entry in trees[sheetId].GetAllEntriesEnumerable()) {
						RegionBounds range = new RegionBounds(entry);
						foreach (ICell cell in entry.Value.DependentsList)
							list.Add($"{cell.Position} (SID {cell.SheetId}) staticaly depends on {range.ToCellrangeString()} (SID {sheetId}){crossingString}, relative,  ({range})");
                    }
				}
			}
			return list;
		}
		public void RemoveEmptyTrees() {
			// Keys are copied to an array first because removing from a Dictionary while
			// enumerating its Keys throws InvalidOperationException.
			int[] keys = new int[this.trees.Count];
			this.trees.Keys.CopyTo(keys, 0);
			foreach (int key in keys)
				if (trees[key].Count == 0)
					trees.Remove(key);
		}
		/// <summary>
		/// Drops all trees and resets the count, but leaves untouched the dependents lists already
		/// handed to cells' formula info.
		/// </summary>
		public void Clear() {
			this.trees.Clear();
			this.referencesCount = 0;
		}
		public override string ToString() {
			string ret = "Static references collection";
			if (crossing)
				ret += " with crossing";
			ret += $", trees: {TreesCount}, entries: {EntriesCount}, references: {this.referencesCount}";
			return ret;
		}
		/// <summary>
		/// The first cell seeds the list, which is of the crossing kind when crossing is on.
		/// </summary>
		protected void RegisterNewEntry(DefinedNameRelativeReferencesTree tree, ICell cell, int sheetId, Rectangle rectangle, Corners corners, CellRange range) {
			ChainPrecedentList dependentList;
			if (!this.crossing)
				dependentList = new ChainPrecedentList(cell);
			else
				dependentList = new ChainPrecedentListWithCrossing(cell);
			// Cells inside the range get dependentList, which carries the crossing marking when
			// crossing is on. The value stored in the tree holds the same list.
			tree.Insert(rectangle, new RelativeReferenceValue(dependentList, corners));
			// The six-argument RegisterReference may pass a null range. In that case the range is
			// rebuilt from the rectangle, on the sheet looked up by id in this collection's
			// workbook.
			if (range == null)
				range = rectangle.ToCellRange(this.Workbook.GetSheetById(sheetId));
			// Only cells that exist and have formula info get the list; other cells in the region
			// stay unlinked.
			foreach (ICell innerCell in range.GetExistingCellsEnumerable())
				if (innerCell.FormulaInfo != null)
					innerCell.FormulaInfo.AddDependents(dependentList);
		}

	}
	#endregion

	#region DefinedNameRelativeReferencesTree
	public class DefinedNameRelativeReferencesTree : RTree2DWithCondenseRR {
		/// <summary>
		/// Returns the first entry meeting the region condition whose corners equal the given ones,
		/// or null. With Match this finds the entry that RegisterReference reuses.
		/// </summary>
		public Entry<RelativeReferenceValue> SearchEntry(Rectangle region, Corners corners, IntersectionCheckResult conditions) {
			foreach (Entry<RelativeReferenceValue> entry in SearchAllEntriesEnumerable(region, conditions))
				if (entry.Value.Corners.Equals(corners))
					return entry;
			return null;
		}
		/// <summary>
		/// Flattens each stored value into a ValueWithRegionRelative that carries the dependents
		/// list, region, relationship and corners.
		/// </summary>
		public IEnumerable<ValueWithRegionRelative> SearchAllValuesWithRegionsEnumerable(Rectangle region, IntersectionCheckResult conditions) {
			foreach (ValueWithRegion<RelativeReferenceValue> wrappedValue in base.SearchAllValuesWithRegionsEnumerable(region, conditions))
				yield return new ValueWithRegionRelative(wrappedValue.Value.DependentsList, wrappedValue.Region, wrappedValue.Relationship, wrappedValue.Value.Corners);
		}
		public void Insert(Rectangle region, RelativeReferenceValue value) {
			Insert(region.ColumnIndex, region.RowIndex, region.Width, region.Height, value);
		}
		/// <summary>
		/// Get all dependents (references) of the cellKey
		/// </summary>
		public virtual void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
			// Searches with a 1×1 rectangle at the cell, so only regions that match or contain
			// that cell are found. A list that allows merging is expanded into its cells;
			// otherwise the precedent itself is taken as one cell.
			foreach (Entry<RelativeReferenceValue> range in SearchAllEntriesEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1), IntersectionCheckResult.MatchContains)) {
				IChainPrecedent precedentsList = range.Value.DependentsList;
				if (precedentsList.AllowsMerging) {
					foreach (ICell cell in (ChainPrecedentList)precedentsList)
						dependents.Add(cell);
				}
				else
					dependents.Add((ICell)precedentsList);
			}
		}
		/// <summary>
		/// Get all dependents (references) of the cellRange
		/// </summary>
		public virtual void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
			// Adds whole lists, not single cells, for every entry touching the range.
			foreach (Entry<RelativeReferenceValue> list in this.SearchAllEntriesEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts))
				dependents.Add(list.Value.DependentsList);
		}

	}
	#endregion
	#region DefinedNameRelativeReferencesWithCrossingTree
	/// <summary>
	/// Only regions one column wide or one row tall give dependents, such as A1:A10 or B2:F2; a 2×2
	/// region such as A1:B2 gives none.
	/// </summary>
	public class DefinedNameRelativeReferencesWithCrossingTree : DefinedNameRelativeReferencesTree {
		public override void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
			foreach(ValueWithRegionRelative valueWithRegion in SearchAllValuesWithRegionsEnumerable(new Rectangle(cellKey), IntersectionCheckResult.MatchContains)) {
				if (valueWithRegion.Region.Width == 1 || valueWithRegion.Region.Height == 1) {
					// A one-cell region (Area 1) takes every dependent without a test. Longer
					// strips test each dependent with ReferencesCollection.HasCrossing against the
					// looked-up cell.
					bool oneCellPartOfSheet = valueWithRegion.Region.Area == 1;
					foreach (ICell cell in valueWithRegion.Value)
						if (oneCellPartOfSheet || ReferencesCollection.HasCrossing(cellKey, cell.Key, valueWithRegion.Region))
							dependents.Add(cell);
				}
			}
		}
		public override void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
			foreach(ValueWithRegionRelative valueWithRegion in SearchAllValuesWithRegionsEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts)) {
				RegionBounds region = valueWithRegion.Region;
				bool oneCellPartOfSheet = region.Area == 1;
				// A fresh list per region collects only dependents on the range's sheet that pass
				// the test. It is added only when non-empty.
				ChainPrecedentList cellList = new ChainPrecedentList();
				if (region.Width == 1 || region.Height == 1) {
					foreach (ICell cell in valueWithRegion.Value)
						if (range.SheetId == cell.SheetId && (oneCellPartOfSheet || ReferencesCollection.HasCrossing(cell.Key, region)))
							cellList.MergeWith(cell);
					if (cellList.Count > 0)
						dependents.Add(cellList);
				}
			}
		}
	}
	#endregion
}
