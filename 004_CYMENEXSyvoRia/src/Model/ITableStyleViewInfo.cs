/*
 * View-side table style info: row and column counts, owning worksheet, and text and four border
 * line styles and colors resolved per cell position.
 */
using System.Drawing;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model {
    #region ITableStyleViewInfo
    public interface ITableStyleViewInfo : ITableBase {
        /// <summary>
        /// Row and column counts describe the table's size; the per-cell getters take positions
        /// within it.
        /// </summary>
        int RowCount { get; }
        int ColumnCount { get; }
        Worksheet Worksheet { get; }
        /// <summary>
        /// Each border side has a line style getter and a color getter, both keyed by the same
        /// CellPosition.
        /// </summary>
        Color GetTextColor(CellPosition position);
        XlBorderLineStyle GetLeftBorderLineStyle(CellPosition position);
        Color GetLeftBorderColor(CellPosition position);
        XlBorderLineStyle GetRightBorderLineStyle(CellPosition position);
        Color GetRightBorderColor(CellPosition position);
        XlBorderLineStyle GetTopBorderLineStyle(CellPosition position);
        Color GetTopBorderColor(CellPosition position);
        XlBorderLineStyle GetBottomBorderLineStyle(CellPosition position);
        Color GetBottomBorderColor(CellPosition position);
    }
    #endregion
}
