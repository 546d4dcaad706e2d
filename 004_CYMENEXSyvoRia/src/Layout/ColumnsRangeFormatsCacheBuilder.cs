/*
 * Turns each column that is visible and has a visible format into a range format: the column's
 * span is clipped to the requested columns, the range covers every requested row, and the provider
 * carries the column's format index with HasCell false. Each range format goes to the updater, and
 * UpdateProvider is passed along as the callback that combines two providers.
 */
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.Layout {
    public class ColumnsRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, ColumnCollection columns, CellPosition topLeft, CellPosition bottomRight) {
            VisibleColumnsEnumerator e = new VisibleColumnsEnumerator(columns, topLeft.Column, bottomRight.Column);
            while (e.MoveNext()) {
                Column column = e.Current;
                // Clips the column span to the request. For example, a column spanning 3..10 with
                // requested columns 5..8 gives 5..8.
                int tableCellTopLeftX = Math.Max(column.StartIndex, topLeft.Column);
                int tableCellBottomRightX = Math.Min(column.EndIndex, bottomRight.Column);
                CellPosition cellTopLeft = new CellPosition(tableCellTopLeftX, topLeft.Row);
                CellPosition cellBottomRight = new CellPosition(tableCellBottomRightX, bottomRight.Row);
                FormatProvider provider = new FormatProvider();
                provider.UpdateCellFormatIndex(column.FormatIndex, false);
                RangeFormat format = new RangeFormat(cellTopLeft, cellBottomRight, provider);
                updater.Update(cache, format, UpdateProvider);
            }
        }
        /// <summary>
        /// Overwrites both the cell format index and HasCell on the target, so the values in the
        /// incoming provider replace the old ones.
        /// </summary>
        private void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdateCellFormatIndex(updating.CellFormatIndex,updating.HasCell);
        }
    }
}
