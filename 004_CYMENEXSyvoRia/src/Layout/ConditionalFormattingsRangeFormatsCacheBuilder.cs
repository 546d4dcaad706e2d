/*
 * Puts conditional formatting ranges into the range format cache for a rectangular region. Each
 * conditional formatting returned for the region gets its own provider, holding only that
 * formatting's index within the collection. Update breaks union ranges into their inner ranges by
 * recursion. UpdateCore clips each plain range to the region, drops it if nothing is left, and
 * hands the rest to the updater. UpdateProvider is the merge callback: it appends the incoming
 * provider's indexes to the target's list, so several formattings can pile up on one cell.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    public class ConditionalFormattingsRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, ConditionalFormattingCollection collection, CellPosition topLeft, CellPosition bottomRight) {
            List<ConditionalFormatting> tables = collection.GetConditionalFormattings(topLeft, bottomRight);
            int conditionalFormattingCount = tables.Count;
            for (int i = 0; i < conditionalFormattingCount; i++) {
                ConditionalFormatting conditionalFormatting = tables[i];
                // The position in the full collection is stored, not i, because i only counts
                // within the filtered list.
                int conditionalFormattingIndex = collection.IndexOf(conditionalFormatting);
                FormatProvider provider = new FormatProvider();
                provider.UpdateConditionalFormattingIndexes(conditionalFormattingIndex);
                Update(cache, updater, conditionalFormatting.CellRange, provider, topLeft, bottomRight);
            }
        }
        /// <summary>
        /// Every inner range of a union is given the same provider instance, so all resulting range
        /// formats share one object.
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
        void UpdateCore(RangeFormatCache cache, RangeFormatCacheUpdater updater, CellRange cfRange, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider) {
            CellPosition cfRangeTopLeft = cfRange.TopLeft;
            CellPosition cfRangeBottomRight = cfRange.BottomRight;
            // cfRangeTopLeftX and cfRangeTopLeftY hold the first and last column of the
            // intersection. cfRangeCellTopLeftX and cfRangeCellTopLeftY hold the first and last
            // row. For example, a range over columns 2..6 and rows 1..4 in a region over columns
            // 4..9 and rows 3..10 gives columns 4..6 and rows 3..4.
            int cfRangeTopLeftX = Math.Max(cfRangeTopLeft.Column, topLeft.Column);
            int cfRangeTopLeftY = Math.Min(cfRangeBottomRight.Column, bottomRight.Column);
            int cfRangeCellTopLeftX = Math.Max(cfRangeTopLeft.Row, topLeft.Row);
            int cfRangeCellTopLeftY = Math.Min(cfRangeBottomRight.Row, bottomRight.Row);
            // The range is empty when the clipped start passes the clipped end on either axis, for
            // example range columns 2..3 against region columns 4..9, where 4 > 3. In that case
            // nothing is added.
            if (cfRangeTopLeftX > cfRangeTopLeftY || cfRangeCellTopLeftX > cfRangeCellTopLeftY)
                return;
            CellPosition cellTopLeft = new CellPosition(cfRangeTopLeftX, cfRangeCellTopLeftX);
            CellPosition cellBottomRight = new CellPosition(cfRangeTopLeftY, cfRangeCellTopLeftY);
            RangeFormat format = new RangeFormat(cellTopLeft, cellBottomRight, provider);
            updater.Update(cache, format, UpdateProvider);
        }
        /// <summary>
        /// Appends the incoming indexes without removing duplicates. The target's existing indexes
        /// are kept.
        /// </summary>
        private void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdateConditionalFormattingIndexes(updating);
        }
    }
}
