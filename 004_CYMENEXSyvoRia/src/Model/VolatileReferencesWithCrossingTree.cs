/*
 * Finds the cells that depend on a queried cell or range by searching the tree's stored regions,
 * using only regions one column wide or one row tall. A stored cell is kept when its region is a
 * single cell or when ReferencesCollection.HasCrossing accepts it; range queries also require a
 * matching sheet and group each region's hits into one list.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Utils.Trees;

    public class VolatileReferencesWithCrossingTree : VolatileReferencesTree {
        public override void GetDependents(CellKey cellKey, ICollection<ICell> dependents) {
            // The query is a 1-by-1 rectangle built column first, then row.
            foreach(ValueWithRegion<ChainPrecedentHashSet> valueWithRange in SearchAllValuesWithRegionsEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1), IntersectionCheckResult.MatchContains)) {
                RegionBounds region = valueWithRange.Region;
                bool areaIsOne = region.Area == 1;
                // A region such as 2 by 3 fails both tests and contributes nothing.
                if(region.Width == 1 || region.Height == 1) {
                    foreach(ICell item in valueWithRange.Value) {
                        if(areaIsOne || ReferencesCollection.HasCrossing(cellKey, ((ICellBase)item).Key, valueWithRange.Region))
                            dependents.Add(item);
                    }
                }
            }
        }
        public override void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents) {
            foreach(ValueWithRegion<ChainPrecedentHashSet> valueWithRange in SearchAllValuesWithRegionsEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts)) {
                RegionBounds region = valueWithRange.Region;
                bool areaIsOne = region.Area == 1;
                if(region.Width == 1 || region.Height == 1) {
                    ChainPrecedentList chainPrecedents = new ChainPrecedentList();
                    foreach(ICell item in valueWithRange.Value) {
                        // Cells from another sheet are dropped, and single-cell regions skip the
                        // crossing check.
                        if(range.SheetId == ((ISheetPosition)item).SheetId && (areaIsOne || ReferencesCollection.HasCrossing(((ICellBase)item).Key, region)))
                            chainPrecedents.MergeWith(item);
                    }
                    // One list per region, added only when it holds a match.
                    if(chainPrecedents.Count > 0)
                        dependents.Add(chainPrecedents);
                }
            }
        }
    }
}
