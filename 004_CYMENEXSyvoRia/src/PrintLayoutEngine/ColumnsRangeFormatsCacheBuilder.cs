/*
 * For each column that VisibleColumnsEnumerator yields between the area's left and right columns,
 * builds one range over that column's part of the span and every row of the area. The range's
 * provider carries the column's format index with HasCell false. Each range goes to the updater,
 * with UpdateProvider as the callback that copies the cell format index and HasCell flag between
 * providers.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.Utils;

    public class ColumnsRangeFormatsCacheBuilder {
        public void Build(RangeFormatCache cache, RangeFormatCacheUpdater updater, ColumnCollection columns, CellPosition topLeft, CellPosition bottomRight) {
            VisibleColumnsEnumerator enumerator = new VisibleColumnsEnumerator(columns, topLeft.Column, bottomRight.Column);
            while (enumerator.MoveNext()) {
                Column current = enumerator.Current;
                // Clips the column span to the area, e.g. a column spanning 2..8 in an area of
                // columns 4..10 gives 4..8.
                int left = System.Math.Max(current.StartIndex, topLeft.Column);
                int right = System.Math.Min(current.EndIndex, bottomRight.Column);
                CellPosition tPos = new CellPosition(left, topLeft.Row);
                CellPosition bPos = new CellPosition(right, bottomRight.Row);
                FormatProvider provider = new FormatProvider();
                provider.UpdateCellFormatIndex(current.FormatIndex, false);
                RangeFormat range = new RangeFormat(tPos, bPos, provider);
                updater.Update(cache, range, UpdateProvider);
            }
        }
        void UpdateProvider(FormatProvider updatable, FormatProvider updating) {
            updatable.UpdateCellFormatIndex(updating.CellFormatIndex, updating.HasCell);
        }
    }
}
