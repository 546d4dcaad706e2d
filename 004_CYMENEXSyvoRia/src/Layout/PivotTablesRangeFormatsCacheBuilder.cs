/*
 * Puts pivot table ranges into the range format cache for a region. The pivot tables returned for
 * the region pass through VisiblePivotTablesEnumerator. Each one gets a provider marked with its
 * index in the collection. Update splits union ranges into their inner ranges by recursion, and
 * UpdateCore clips each plain range to the region and skips it if nothing is left. The
 * UpdateProvider callback writes the pivot index into the target provider, and this replaces any
 * table index already stored there.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    public class PivotTablesRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, PivotTableCollection collection, CellPosition topLeft, CellPosition bottomRight) {
            List<PivotTable> tables = collection.GetUniqueItems(topLeft, bottomRight, true);
            VisiblePivotTablesEnumerator pivotTables = new VisiblePivotTablesEnumerator(tables);
            while (pivotTables.MoveNext()) {
                PivotTable pivotTable = pivotTables.Current;
                // The index comes from the full collection, not from the filtered list, so
                // TryGetTable can later find it in sheet.PivotTables.
                int pivotTableIndex = collection.IndexOf(pivotTable);
                FormatProvider provider = new FormatProvider();
                provider.UpdatePivotTableIndex(pivotTableIndex);
                Update(cache, updater, pivotTable.WholeRange, provider, topLeft, bottomRight);
            }
        }
        /// <summary>
        /// All inner ranges of a union share the one provider instance.
        /// </summary>
        void Update(RangeFormatCache cache, RangeFormatCacheUpdater updater, CellRangeBase rangeBase, FormatProvider provider, CellPosition topLeft, CellPosition bottomRight) {
            if (rangeBase.RangeType == CellRangeType.UnionRange) {
                List<CellRangeBase> ranges = ((CellUnion)rangeBase).InnerCellRanges;
                int count = ranges.Count;
                for (int i = 0; i < count; i++)
                    Update(cache, updater, ranges[i], provider, topLeft, bottomRight);
                return;
            }
            UpdateCore(cache, updater, (CellRange)rangeBase, topLeft, bottomRight, provider);
        }
        void UpdateCore(RangeFormatCache cache, RangeFormatCacheUpdater updater, CellRange pivotRange, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider) {
            CellPosition pivotTopLeft = pivotRange.TopLeft;
            CellPosition pivotBottomRight = pivotRange.BottomRight;
            // pivotTopLeftX and pivotTopLeftY are the first and last clipped column, and the two
            // pivotCell values are the first and last clipped row. For example, pivot columns 1..5
            // and rows 2..8 in region columns 3..9 and rows 0..4 give columns 3..5 and rows 2..4.
            int pivotTopLeftX = Math.Max(pivotTopLeft.Column, topLeft.Column);
            int pivotTopLeftY = Math.Min(pivotBottomRight.Column, bottomRight.Column);
            int pivotCellTopLeftX = Math.Max(pivotTopLeft.Row, topLeft.Row);
            int pivotCellTopLeftY = Math.Min(pivotBottomRight.Row, bottomRight.Row);
            // A start past its end on either axis means the pivot does not touch the region.
            if (pivotTopLeftX > pivotTopLeftY || pivotCellTopLeftX > pivotCellTopLeftY)
                return;
            CellPosition cellTopLeft = new CellPosition(pivotTopLeftX, pivotCellTopLeftX);
            CellPosition cellBottomRight = new CellPosition(pivotTopLeftY, pivotCellTopLeftY);
            RangeFormat format = new RangeFormat(cellTopLeft, cellBottomRight, provider);
            updater.Update(cache, format, UpdateProvider);
        }
        /// <summary>
        /// Sets HasPivot and the shared table index, and leaves HasTable as it was.
        /// </summary>
        void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdatePivotTableIndex(updating.TableIndex);
        }
    }
}
