/*
 * Gets the pivot tables that GetUniqueItems returns for the area, keeps those that apply a table
 * style, and gives each a provider holding the table's index in the whole collection. Each table's
 * whole range is split into plain rectangles, recursing through union ranges. Every rectangle,
 * clipped to the area, is merged into the cache through the updater, with UpdateProvider copying
 * only the pivot table index.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CYMENEX.Office;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Model;

    public class PivotTablesRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, PivotTableCollection collection, CellPosition topLeft, CellPosition bottomRight) {
            List<PivotTable> pivotTables = collection.GetUniqueItems(topLeft, bottomRight, true);
            VisiblePivotTablesEnumerator enumerator = new VisiblePivotTablesEnumerator(pivotTables);
            while (enumerator.MoveNext()) {
                PivotTable pivotTable = enumerator.Current;
                // The index is looked up in the full collection, not in the filtered list from
                // GetUniqueItems.
                int pivotTableIndex = ((SimpleCollection<PivotTable>)collection).IndexOf(pivotTable);
                FormatProvider provider = new FormatProvider();
                provider.UpdatePivotTableIndex(pivotTableIndex);
                // The same provider instance is passed for every rectangle of one pivot table.
                Update(cache, updater, pivotTable.WholeRange, provider, topLeft, bottomRight);
            }
        }
        void Update(RangeFormatCache cache, RangeFormatCacheUpdater updater, CellRangeBase rangeBase, FormatProvider provider, CellPosition topLeft, CellPosition bottomRight) {
            if (rangeBase.RangeType == CellRangeType.UnionRange) {
                List<CellRangeBase> innerRanges = ((CellUnion)rangeBase).InnerCellRanges;
                int count = innerRanges.Count;
                for (int i = 0; i < count; i++)
                    Update(cache, updater, innerRanges[i], provider, topLeft, bottomRight);
            } else
                UpdateCore(cache, updater, ((CellRange)rangeBase), topLeft, bottomRight, provider);
        }
        void UpdateCore(RangeFormatCache cache, RangeFormatCacheUpdater updater, CellRange pivotRange, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider) {
            CellPosition start = pivotRange.TopLeft;
            CellPosition end = pivotRange.BottomRight;
            int left = Math.Max(start.Column, topLeft.Column);
            int right = Math.Min(end.Column, bottomRight.Column);
            int top = Math.Max(start.Row, topLeft.Row);
            int bottom = Math.Min(end.Row, bottomRight.Row);
            // A rectangle outside the area is dropped, e.g. a pivot range on rows 10..20 against
            // area rows 0..5 gives top 10 and bottom 5.
            if (left > right || top > bottom)
                return;
            CellPosition tPos = new CellPosition(left, top);
            CellPosition bPos = new CellPosition(right, bottom);
            RangeFormat range = new RangeFormat(tPos, bPos, provider);
            updater.Update(cache, range, UpdateProvider);
        }
        void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdatePivotTableIndex(updating.TableIndex);
        }
    }
}
