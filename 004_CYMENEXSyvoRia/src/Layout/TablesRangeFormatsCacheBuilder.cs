/*
 * Puts table ranges into the range format cache for a region. It passes the tables returned for
 * the region through VisibleTablesEnumerator, clips each table's range to the region on both axes,
 * and gives it a provider with the table's collection index. UpdateProvider is the merge callback,
 * and it writes that table index into the target provider.
 */
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.Layout {
    public class TablesRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, TableCollection collection, CellPosition topLeft, CellPosition bottomRight) {
            VisibleTablesEnumerator tables = new VisibleTablesEnumerator(collection.GetItems(topLeft, bottomRight, true));
            while (tables.MoveNext()) {
                Table table = tables.Current;
                CellRange tableRange = table.Range;
                CellPosition tableTopLeft = tableRange.TopLeft;
                CellPosition tableBottomRight = tableRange.BottomRight;
                // Clips on both axes. For example, table columns 1..6 and rows 0..9 in region
                // columns 4..8 and rows 2..5 give columns 4..6 and rows 2..5.
                int tableCellTopLeftX = Math.Max(tableTopLeft.Column, topLeft.Column);
                int tableCellBottomRightX = Math.Min(tableBottomRight.Column, bottomRight.Column);
                int tableCellTopLeftY = Math.Max(tableTopLeft.Row, topLeft.Row);
                int tableCellBottomRightY = Math.Min(tableBottomRight.Row, bottomRight.Row);
                CellPosition cellTopLeft = new CellPosition(tableCellTopLeftX, tableCellTopLeftY);
                CellPosition cellBottomRight = new CellPosition(tableCellBottomRightX, tableCellBottomRightY);
                FormatProvider provider = new FormatProvider();
                // The collection index is stored, not the position in the filtered enumeration, so
                // TryGetTable can find the table again in sheet.Tables.
                int tableIndex = collection.IndexOf(table);
                provider.UpdateTableIndex(tableIndex);
                RangeFormat format = new RangeFormat(cellTopLeft, cellBottomRight, provider);
                updater.Update(cache, format, UpdateProvider);
            }
        }
        /// <summary>
        /// Sets HasTable and overwrites the table index, which FormatProvider shares with pivot
        /// tables.
        /// </summary>
        private void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdateTableIndex(updating.TableIndex);
        }
    }
}
