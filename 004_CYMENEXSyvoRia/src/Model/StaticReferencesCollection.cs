/*
 * Indexes the static references from formula cells to cell ranges, with one spatial tree per sheet
 * id. Each tree entry maps a referenced rectangle to the list of cells that refer to it.
 * Registering a reference either merges the cell into an entry found for the rectangle or creates
 * a new entry and links it to the formula info of existing cells in the range. Unregistering
 * removes the cell and deletes the entry once its list is empty. Range insertion and removal go to
 * the sheet's tree with a modifier, and after a removal, BeginRestoreModifiedRegions and
 * EndRestoreModifiedRegion work as a pair to put shrunk entries back at their earlier bounds. The
 * crossing flag picks the tree and list types throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CYMENEX.Drawing;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.Trees;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model {
    public class StaticReferencesCollection {
        readonly ReferencesCollection referencesCollection;

        /// <summary>
        /// Keyed by sheet id; a tree is created on the first reference into a sheet and removed
        /// only by RemoveEmptyTrees or Clear.
        /// </summary>
        readonly Dictionary<int, StaticReferencesTree> trees;
        readonly bool crossing;
        /// <summary>
        /// This field and treeToRestoreId carry state from BeginRestoreModifiedRegions to
        /// EndRestoreModifiedRegion, and -1 means no restore is pending.
        /// </summary>
        ValueWithRegionList<ChainPrecedentList> entriesToRestore;
        int treeToRestoreId;
        /// <summary>
        /// Rises on every RegisterReference call, repeats included, and falls by one per successful
        /// unregistration; it is kept separately and not counted from the trees.
        /// </summary>
        int referencesCount;
        public StaticReferencesCollection(ReferencesCollection referencesCollection, bool crossing) {
            this.referencesCollection = referencesCollection;
            this.crossing = crossing;
            this.treeToRestoreId = -1;
            this.referencesCount = 0;
            trees = new Dictionary<int, StaticReferencesTree>();
        }
        public int TreesCount {
            get { return trees.Count; }
        }
        /// <summary>
        /// Walks every tree on each read, so the cost grows with the number of sheets.
        /// </summary>
        public int EntriesCount {
            get {
                int count = 0;
                foreach (StaticReferencesTree tree in trees.Values)
                    count += tree.Count;
                return count;
            }
        }
        public int ReferencesCount {
            get { return referencesCount; }
        }
        public Dictionary<int, StaticReferencesTree> Trees {
            get { return trees; }
        }
        public DocumentModel Workbook {
            get { return referencesCollection.Workbook; }
        }
        public ValueWithRegionList<ChainPrecedentList> EntriesToRestore {
            get { return entriesToRestore; }
            set { entriesToRestore = value; }
        }
        protected int TreeToRestoreId {
            get { return treeToRestoreId; }
        }
        #region Reference registration
        public void RegisterReference(ICell cell, CellRange range) {
            // Passing the range itself lets RegisterNewEntry link existing cells without
            // rebuilding a range from the rectangle.
            RegisterReference(cell, range.SheetId, new Rectangle(range), range, null);
        }
        public void RegisterReference(ICell cell, int sheetId, Rectangle rectangle, CellRange range, DocumentModel workbook) {
            // register reference in target collection
            referencesCount++;
            StaticReferencesTree tree;
            if (!trees.TryGetValue(sheetId, out tree)) {
                tree = CreateTree(sheetId);
                RegisterNewEntry(tree, cell, sheetId, rectangle, range);
            }
            else {
                // When the sheet's tree already yields an entry for this rectangle, the cell joins
                // that entry's list rather than getting a second entry.
                OffsetEntry<ChainPrecedentList> entry = tree.SearchEntry(rectangle);
                if (entry == null)
                    RegisterNewEntry(tree, cell, sheetId, rectangle, range);
                else
                    entry.Value.MergeWith(cell);
            }
        }
        public void RegisterReferences(ICell cell, List<CellRange> ranges) {
            foreach (CellRange range in ranges)
                RegisterReference(cell, range);
        }
        #endregion
        #region Reference unregistration
        /// <summary>
        /// Returns false when the sheet has no tree, no entry is found for the range, or the cell
        /// is not in the entry's list; the counter drops only on success.
        /// </summary>
        public bool UnregisterReference(ICell cell, CellRange range) {
            int sheetId = range.SheetId;
            StaticReferencesTree tree;
            if (!trees.TryGetValue(sheetId, out tree))
                return false;
            OffsetEntry<ChainPrecedentList> entry = tree.SearchEntry(new Rectangle(range));
            if (entry != null && entry.Value.Remove(cell)) {
                referencesCount--;
                // An emptied entry is deleted, but its tree stays even if it becomes empty, until
                // RemoveEmptyTrees runs.
                if (entry.Value.Count == 0)
                    tree.Delete(entry);
                return true;
            }
            return false;
        }
        public bool UnregisterReferences(ICell cell, List<CellRange> ranges) {
            // result becomes false as soon as any range is not found, so true means every range
            // was unregistered, as with the single-range method.
            bool result = true;
            foreach (CellRange range in ranges)
                if (!UnregisterReference(cell, range))
                    result = false;
            return result;
        }
        #endregion
        #region Getting of dependents
        /// <summary>
        /// Sheets without a tree add nothing, and results are appended to the caller's collection
        /// without clearing it.
        /// </summary>
        public void GetDependents(CellKey cell, ICollection<ICell> dependents) {
            int sheetId = cell.SheetId;
            if (trees.ContainsKey(sheetId))
                trees[sheetId].GetDependents(cell, dependents);
        }
        public void GetDependents(CellRange range, ICollection<IChainPrecedent> collection) {
            int sheetId = range.SheetId;
            if (trees.ContainsKey(sheetId))
                trees[sheetId].GetDependents(range, collection);
        }
        #endregion
        #region Adding dependents to FormulaInfo
        /// <summary>
        /// Finds all entries in the Static Reference List whose region
        /// contains <paramref name="cell"/> and adds these entries to the list of dependent-entries 
        /// in the <paramref name="cell"/> formula info
        /// </summary>
        public void AddDependents(ICell cell) {
            StaticReferencesTree tree;
            if (trees.TryGetValue(cell.SheetId, out tree)) {
                // The cell's key becomes a one-cell rectangle for the containment search.
                Rectangle cellRectangle = new Rectangle(cell.Key);
                foreach (ChainPrecedentList entryValue in tree.SearchAllEnumerable(cellRectangle, IntersectionCheckResult.MatchContains))
                    cell.FormulaInfo.AddDependents(entryValue);
            }
        }
        #endregion
        #region Update on range insertion/removal
        public void OnRangeInsert(int sheetId, RegionBounds region, Axis axis, RangeInsertModifierForStaticReferences modifier) {
            if (trees.ContainsKey(sheetId))
                trees[sheetId].OnRangeInsert(region, axis, modifier);
        }
        public void OnRangeRemove(int sheetId, RegionBounds region, Axis axis, RangeRemoveModifierForStaticReferences modifier) {
            if (trees.ContainsKey(sheetId)) {
                // The modifier takes this collection's crossing mode before the walk, so
                // BeginRestoreModifiedRegions can later pick out the regions this collection
                // logged.
                modifier.Crossing = crossing;
                trees[sheetId].OnRangeRemoving(region, axis, modifier);
            }
        }
        public void OnHorizontalRangeInsertionIntoTable(Table table, CellRange range) {
        }
        #endregion
        #region FullIntegrityCheck
        public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
            List<string> errors = new List<string>();
            // Each tree's own integrity errors come first, then one message for every list item
            // that is not an ICell.
            foreach (int sheetId in trees.Keys) {
                errors.AddRange(trees[sheetId].FullIntegrityCheck(checkFlags));
                foreach (OffsetEntry<ChainPrecedentList> entry in trees[sheetId].GetAllEntriesEnumerable()) {
                    foreach (IChainPrecedent precedent in entry.Value) {
                        if (!(precedent is ICell))
                            errors.Add($"In References Collection, in Static References Collection in tree with SID {sheetId} entry with region {entry.GetRegionAsString()} has in its list an item of type { precedent.GetType() } ({precedent.ToString()}.");
                    }
                }
            }
            return errors;
        }
        #endregion
        #region Some registration details
        protected StaticReferencesTree CreateTree(int sheetId) {
            StaticReferencesTree tree;
            if (crossing)
                tree = new StaticReferencesWithCrossingTree();
            else
                tree = new StaticReferencesTree();
            trees.Add(sheetId, tree);
            return tree;
        }
        #endregion
        #region Store and restoring removed/modified references
        /// <summary>
        /// For each area of the range, every entry lying inside it gives one wrapper per dependent
        /// cell, holding the entry's region, the cell's key and the crossing flag. The tree itself
        /// is not changed.
        /// </summary>
        public void StoreRemovedReferences(int sheetId, CellRangeBase rangeBase, List<RemovedReferenceWrapper> store) {
            StaticReferencesTree tree;
            if (trees.TryGetValue(sheetId, out tree)) {
                foreach (CellRange range in rangeBase.GetAreasEnumerable()) {
                    foreach (ValueWithRegion<ChainPrecedentList> entryValues in tree.SearchAllValuesWithRegionsEnumerable(new Rectangle(range), IntersectionCheckResult.MatchInside))
                        foreach (ICell cell in entryValues.Value)
                            store.Add(new RemovedReferenceWrapper(entryValues.Region, cell.Key, crossing, new Corners(null, null)));
                }
            }
        }
        public void BeginRestoreModifiedRegions(int sheetId, List<ModifiedRegionWrapper> modifiedRegions) {
            // The list is replaced on every call, even when the sheet has no tree; in that case
            // treeToRestoreId keeps its old value.
            entriesToRestore = new ValueWithRegionList<ChainPrecedentList>(modifiedRegions.Count);
            if (trees.ContainsKey(sheetId)) {
                treeToRestoreId = sheetId;
                StaticReferencesTree tree = trees[sheetId];
                foreach (ModifiedRegionWrapper modifiedRegion in modifiedRegions)
                    if (modifiedRegion.Crossing == crossing) {
                        bool found = false;
                        Rectangle regionAfter = new Rectangle(modifiedRegion.RegionAfter);
                        foreach (OffsetEntry<ChainPrecedentList> entry in tree.SearchAllEntriesEnumerable(regionAfter, IntersectionCheckResult.Match)) {
                            // Among the entries matching the after-region, the one with the logged
                            // hash code is the changed entry. It leaves the tree and is queued
                            // with its list and its before-region.
                            if (entry.GetHashCode() == modifiedRegion.EntryAfterHashcode) {
                                tree.Delete(entry);
                                entriesToRestore.Add(new ValueWithRegion<ChainPrecedentList>(entry.Value, modifiedRegion.RegionBefore, IntersectionCheckResult.None));
                                found = true;
                                break;
                            }
                        }
                        // Throws InvalidOperationException when no entry matches; entries already
                        // taken out in this call stay out of the tree and remain queued in
                        // entriesToRestore.
                        if (!found)
                            throw new System.InvalidOperationException("Error restoring modified static reference entry in tree of ReferencesCollection - no entry with modified region found.");
                    }
            }
        }
        /// <summary>
        /// Reinserts the queued entries at their before-regions and resets both fields, so a second
        /// call does nothing.
        /// </summary>
        public void EndRestoreModifiedRegion() {
            if (entriesToRestore != null && treeToRestoreId != -1) {
                StaticReferencesTree tree = trees[treeToRestoreId];
                foreach (ValueWithRegion<ChainPrecedentList> valWithRegion in entriesToRestore)
                    tree.Insert(valWithRegion);
                entriesToRestore = null;
                treeToRestoreId = -1;
            }
        }
        #endregion
        public void RemoveEmptyTrees() {
            // Keys are copied first because removing from a Dictionary while enumerating its Keys
            // throws InvalidOperationException.
            int[] keys = new int[trees.Count];
            trees.Keys.CopyTo(keys, 0);
            foreach (int key in keys)
                if (trees[key].Count == 0)
                    trees.Remove(key);
        }
        /// <summary>
        /// Drops the trees and the counter; formula infos that were given dependents lists are not
        /// touched.
        /// </summary>
        public void Clear() {
            trees.Clear();
            referencesCount = 0;
        }
        public List<string> GetAllReferencesAsStringList() {
            List<string> result = new List<string>();
            if (trees.Count > 0) {
                string crossingAsString = crossing ? ", crossing" : "";
                foreach (int id in trees.Keys) {
                    foreach (OffsetEntry<ChainPrecedentList> entry in trees[id].GetAllEntriesEnumerable()) {
                        RegionBounds region = entry.GetRegionBounds();
                        foreach (ICell cell in entry.Value)
                            result.Add($"{cell.Position} (SID {cell.SheetId}) statically refs {region.ToCellrangeString()} (SID {id}){crossingAsString}, absolute, ({region})");
                    }
                }
            }
            return result;
        }
        public override string ToString() {
            string result = "Static references collection";
            if (crossing) result += " with crossing";
            result += $", trees: {TreesCount}, entries: {EntriesCount}, references: {referencesCount}";
            return result;
        }
        /// <summary>
        /// The list type follows the crossing flag. After insertion, the new list is added as
        /// dependents to each existing cell in the range that has formula info; cells without
        /// formula info are skipped.
        /// </summary>
        protected void RegisterNewEntry(StaticReferencesTree tree, ICell cell, int sheetId, Rectangle rectangle, CellRange range) {
            ChainPrecedentList dependentsList;
            if (!crossing)
                dependentsList = new ChainPrecedentList(cell);
            else
                dependentsList = new ChainPrecedentListWithCrossing(cell);
            tree.Insert(rectangle, dependentsList);
            // A null range comes through the five-argument overload and is rebuilt from the
            // rectangle on the sheet looked up by id.
            if (range == null)
                range = rectangle.ToCellRange(this.Workbook.GetSheetById(sheetId));
            foreach (ICell targetReferencedCell in range.GetExistingCellsEnumerable())
                if (targetReferencedCell.FormulaInfo != null)
                    targetReferencedCell.FormulaInfo.AddDependents(dependentsList);
        }
    }
}
