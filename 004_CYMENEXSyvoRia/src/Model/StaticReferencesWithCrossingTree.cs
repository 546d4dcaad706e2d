/*
 * Narrows the dependents queries for crossing references. Only entries whose region is a single
 * row or a single column count. Within those, a dependent is kept when the region is one cell or
 * ReferencesCollection.HasCrossing accepts it for the queried cell or region.
 */
using System.Collections;
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
    public class StaticReferencesWithCrossingTree : StaticReferencesTree {
        public override void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
            foreach (ValueWithRegion<ChainPrecedentList> entryValues in SearchAllValuesWithRegionsEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1), IntersectionCheckResult.MatchContains)) {
                RegionBounds region = entryValues.Region;
                bool area1 = region.Area == 1;
                // Example: a region 1 column wide and 5 rows tall passes this test, while a 2 by 2
                // region is skipped even when it contains the cell.
                if (region.Width == 1 || region.Height == 1) {
                    foreach (ICell cell in entryValues.Value) {
                        if (area1 || ReferencesCollection.HasCrossing(cellKey, cell.Key, entryValues.Region))
                            dependents.Add(cell);
                    }
                }
            }
        }
        public override void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
            foreach (ValueWithRegion<ChainPrecedentList> entryValues in SearchAllValuesWithRegionsEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts)) {
                RegionBounds region = entryValues.Region;
                bool area1 = region.Area == 1;
                if (region.Width == 1 || region.Height == 1) {
                    // A new list is built for each entry with only the qualifying cells on the
                    // range's sheet, and empty lists are not added; the single-cell query makes no
                    // sheet check.
                    ChainPrecedentList precedentList = new ChainPrecedentList();
                    foreach (ICell cell in entryValues.Value) {
                        if (range.SheetId == cell.SheetId)
                            if (area1 || ReferencesCollection.HasCrossing(cell.Key, region))
                                precedentList.MergeWith(cell);
                    }
                    if (precedentList.Count > 0)
                        dependents.Add(precedentList);
                }

            }
        }
    }
}
