using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model
{
    /// <summary>
    /// This collection (and trees inside it) contains information about 
    /// references to regions which contain CELLS with shared formula or array formula.
    /// It registers entire references inside trees;
    /// every time when shared formula dereferences it returns to collection (trees)
    /// to recalculate (send renew requests to) impacted cells
    /// </summary>
    public class SharedAndArrayFormulaReferencesCollection
    {
        /// <summary>
        /// One R-tree per sheet, keyed by sheet id. Each tree maps a referenced rectangle to the
        /// list of shared or array formulas that depend on it.
        /// </summary>
        readonly Dictionary<int, SharedAndArrayFormulaReferencesTree> trees;
        readonly ReferencesCollection referencesCollection;
        /// <summary>
        /// Counts registrations, not distinct rectangles. Several dependents merged into one entry
        /// each add one here, while EntriesCount counts the entries.
        /// </summary>
        int referencesCount;

        public SharedAndArrayFormulaReferencesCollection(ReferencesCollection referencesCollection)
        {
            this.referencesCollection = referencesCollection;
            this.trees = new Dictionary<int, SharedAndArrayFormulaReferencesTree>();
            this.referencesCount = 0;
        }

        public int TreesCount
        {
            get { return trees.Count; }
        }

        public int EntriesCount
        {
            get 
            {
                int result = 0;
                foreach (SharedAndArrayFormulaReferencesTree tree in trees.Values)
                    result += tree.Count;
                return result;
            }
        }

        public int ReferencesCount
        {
            get { return referencesCount; }
        }

        public Dictionary<int, SharedAndArrayFormulaReferencesTree> Trees
        {
            get { return trees; }
        }

        public DocumentModel Workbook
        {
            get { return referencesCollection.Workbook; }
        }

        /// <summary>
        /// Adds dependent reference to the region
        /// </summary>
        /// <param name="dependent">cell (shared formula) or shared formula bound with cell range (post processing at save) which depends on specified cell</param>
        /// <param name="range">Cell range</param>
        public void RegisterReference(IChainPrecedent dependent, CellRange range)
        {
            int sheetId = range.SheetId;
            Rectangle rectangle = new Rectangle(range);
            // Counted before the search, so registering into an existing entry also raises the
            // count.
            referencesCount++;

            SharedAndArrayFormulaReferencesTree tree;
            if (!trees.TryGetValue(sheetId, out tree))
            {
                tree = new SharedAndArrayFormulaReferencesTree();
                trees.Add(sheetId, tree);
                // A fresh tree cannot hold a matching entry, so the rectangle search is skipped.
                RegisterNewEntry(tree, dependent, rectangle, range);
                return;
            }

            // Only an exact rectangle match is reused. Overlapping but different ranges get their
            // own entries.
            Entry<ChainPrecedentList> entry = tree.SearchEntry(rectangle, IntersectionCheckResult.Match);
            if (entry == null)
            {
                RegisterNewEntry(tree, dependent, rectangle, range);
                return;
            }

            // Existing cells already hold this list in their formula info, so merging into it
            // reaches them without walking the range again.
            entry.Value.MergeWith(dependent);
        }

        /// <summary>
        /// Removes the reference from the collection
        /// </summary>
        /// <param name="dependent">cell (shared formula) or shared formula bound with cell range (post processing at save) whose reference should be removed</param>
        /// <param name="range">Cell range</param>
        /// <returns>Information about success of opreation</returns>
        public bool UnregisterReference(IChainPrecedent dependent, CellRange range)
        {
            int sheetId = range.SheetId;
            SharedAndArrayFormulaReferencesTree tree;
            if (!trees.TryGetValue(sheetId, out tree))
                return false;

            Rectangle rectangle = new Rectangle(range);
            Entry<ChainPrecedentList> entry = tree.SearchEntry(rectangle, IntersectionCheckResult.Match);
            // The count drops only when the dependent was actually found in the list. A failed
            // removal leaves it unchanged.
            if (entry != null && (entry.Value.Remove(dependent)))
            {
                referencesCount--;
                // An empty list is removed from the tree, but the sheet's tree stays even when it
                // becomes empty. RemoveEmptyTrees drops such trees.
                if (entry.Value.Count == 0)
                    tree.Delete(entry);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets dependents from the collection
        /// </summary>
        /// <param name="cellKey">The cell for which dependent should be obtained</param>
        /// <param name="dependents">The collection of dependents</param>
        public void GetDependents(CellKey cellKey, ICollection<ICell> dependents)
        {
            int sheetId = cellKey.SheetId;
            if (trees.ContainsKey(sheetId))
                trees[sheetId].GetDependents(cellKey, dependents);
        }

        /// <summary>
        /// Gets dependents from the collection
        /// </summary>
        /// <param name="range">The range for which dependent should be obtained</param>
        /// <param name="collection">The collection of dependents</param>
        public void GetDependents(CellRange range, ICollection<IChainPrecedent> collection)
        {
            int sheetId = range.SheetId;
            if (trees.ContainsKey(sheetId))
                trees[sheetId].GetDependents(range, collection);
        }

        /// <summary>
        /// For the specified cell: if cell contains array formula it tries to get dependents for this array from the collection
        /// of <see cref="ArrayFormula">array formulas</see>;
        /// if cell contains an element of the shared formula it upends the active-elements-collection of cell's formula info 
        /// with the pool of <see cref="SharedFormula">containers of the shared formula</see> than contain the specified cell.
        /// </summary>
        /// <param name="cell">The cell which dependents should be set in its formula info</param>
        public void AddDependents(ICell cell)
        {
            SharedAndArrayFormulaReferencesTree tree;
            if (trees.TryGetValue(((ISheetPosition)cell).SheetId, out tree))
            {
                Rectangle query = new Rectangle(((ICellBase)cell).Key);
                // MatchContains picks up every registered rectangle that covers this cell, so a
                // cell can get several dependent lists.
                foreach (ChainPrecedentList references in tree.SearchAllEnumerable(query, IntersectionCheckResult.MatchContains))
                    cell.FormulaInfo.AddDependents(references);
            }
        }

        /// <summary>
        /// Get a string list of references (for debug purposes only)
        /// </summary>
        /// <returns>String list of references</returns>
        public List<String> GetAllReferencesAsStringList()
        {
            if (trees.Count > 0)
            {
                List<String> result = new List<string>();
                foreach (int sheetId in trees.Keys)
                {
                    foreach (Entry<ChainPrecedentList> entry in trees[sheetId].GetAllEntriesEnumerable())
                    {
                        foreach (IChainPrecedent reference in entry.Value)
                        {
                            SharedFormula sharedFormula = reference as SharedFormula;
                            if (sharedFormula != null)
                                result.Add(String.Format("Entire cells shared reference in region {0} on sheet ID {1}, expression: {2}", sharedFormula.Range, sheetId, sharedFormula.Expression));

                            SharedFormulaEnlargedRangeChainPrecedent enlargedRangeChainPrecedent = reference as SharedFormulaEnlargedRangeChainPrecedent;
                            if (enlargedRangeChainPrecedent != null)
                                result.Add(String.Format("Cell per cell shared reference in region {0} on sheet ID {1} with reference at {2}", enlargedRangeChainPrecedent.HostSharedFormula.Range, sheetId, enlargedRangeChainPrecedent.SourceRange));

                            ArrayFormula arrayFormula = reference as ArrayFormula;
                            if (arrayFormula != null)
                                result.Add(String.Format("Cells from range {0} ({1}) has array reference on region {2} (SID {3})", arrayFormula.Range, arrayFormula.Range.SheetId, entry.GetRectangleAsString(), sheetId));
                        }
                    }
                }
                return result;
            }

            // Returns null rather than an empty list when there are no trees at all.
            return null;
        }

        public void RemoveEmptyTrees()
        {
            // The keys are copied first because removing from the dictionary while enumerating its
            // Keys would throw.
            int[] sheetsIdsList = new int[trees.Count];
            trees.Keys.CopyTo(sheetsIdsList, 0);

            foreach (int sheetId in sheetsIdsList)
                if (trees[sheetId].Count == 0)
                    trees.Remove(sheetId);
        }

        public void Clear()
        {
            trees.Clear();
            referencesCount = 0;
        }

        /// <summary>
        /// Gets the list of affected cells for this range
        /// </summary>
        /// <param name="extendedRange">The range for which affected cells list is calculated</param>
        /// <param name="cellsToRenew">The list of cells to renew</param>
        public void GetAffectedCells(CellRange extendedRange, HashSet<ICell> cellsToRenew)
        {
            int sheetId = extendedRange.SheetId;
            if (trees.ContainsKey(sheetId))
            {
                SharedAndArrayFormulaReferencesTree tree = trees[sheetId];
                // Contacts matches any rectangle touching the range. Every existing cell of each
                // dependent formula's own range is then renewed, not just the cells in the
                // overlap.
                foreach (ChainPrecedentList references in tree.SearchAllEnumerable(new Rectangle(extendedRange), IntersectionCheckResult.Contacts))
                {
                    foreach (IChainPrecedent sharedReference in references)
                        foreach (ICell c in GetFormulaRangeExistingCellsEnumerable(sharedReference))
                            cellsToRenew.Add(c);
                }
            }
        }

        protected void RegisterNewEntry(SharedAndArrayFormulaReferencesTree tree, IChainPrecedent dependent, Rectangle rectangle, CellRange range)
        {
            ChainPrecedentList newList = new ChainPrecedentList(dependent);
            tree.Insert(rectangle, newList);

            // Only cells that already exist and hold formula info are linked to the new list.
            // Cells created later get it through AddDependents.
            foreach (ICell c in range.GetExistingCellsEnumerable())
                if (c.FormulaInfo != null)
                    c.FormulaInfo.AddDependents(newList);
        }

        /// <summary>
        /// The name says "cells", but the method yields the cells of the dependent formula's range.
        /// An item of any other type is treated as corrupt state and throws.
        /// </summary>
        private IEnumerable<IChainPrecedent> GetFormulaRangeExistingCellsEnumerable(IChainPrecedent sharedReference)
        {
            CellRange formulaRange;
            SharedFormula referenceAsSharedFormula = sharedReference as SharedFormula;
            if (referenceAsSharedFormula != null)
                formulaRange = referenceAsSharedFormula.Range;
            else
            {
                SharedFormulaEnlargedRangeChainPrecedent referenceAsPrecedent = sharedReference as SharedFormulaEnlargedRangeChainPrecedent;
                if (referenceAsPrecedent != null)
                    formulaRange = referenceAsPrecedent.HostSharedFormula.Range;
                else
                {
                    ArrayFormula referenceAsArrayFormula = sharedReference as ArrayFormula;
                    if (referenceAsArrayFormula != null)
                        formulaRange = referenceAsArrayFormula.Range;
                    else
                        throw new InvalidOperationException("Error in ReferenceCollection: type of item of trees with shared formulas' references should be SharedFormula, SharedFormulaEnlargedRangeChainPrecedent or ArrayFormula, but is " + sharedReference.GetType());
                }
            }

            foreach (ICell cell in formulaRange.GetExistingCellsEnumerable())
                yield return cell;
        }
    }
}
