/*
 * Reads and writes table border formatting per style element; every member takes an elementIndex
 * choosing which element is affected.
 */
using System.Drawing;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model {
    #region ITableBorderFormatPropertyChanger
    public interface ITableBorderFormatPropertyChanger {
        /// <summary>
        /// Line styles come as get/set pairs for left, right, top and bottom, diagonal up and down,
        /// and horizontal and vertical borders, all typed XlBorderLineStyle.
        /// </summary>
        XlBorderLineStyle GetTableBorderLeftLineStyle(int elementIndex);
        void SetTableBorderLeftLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderRightLineStyle(int elementIndex);
        void SetTableBorderRightLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderTopLineStyle(int elementIndex);
        void SetTableBorderTopLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderBottomLineStyle(int elementIndex);
        void SetTableBorderBottomLineStyle(int elementIndex, XlBorderLineStyle value);
        /// <summary>
        /// Diagonal up and diagonal down keep separate line styles, but one diagonal color pair
        /// below serves both.
        /// </summary>
        XlBorderLineStyle GetTableBorderDiagonalUpLineStyle(int elementIndex);
        void SetTableBorderDiagonalUpLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderDiagonalDownLineStyle(int elementIndex);
        void SetTableBorderDiagonalDownLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderHorizontalLineStyle(int elementIndex);
        void SetTableBorderHorizontalLineStyle(int elementIndex, XlBorderLineStyle value);
        XlBorderLineStyle GetTableBorderVerticalLineStyle(int elementIndex);
        void SetTableBorderVerticalLineStyle(int elementIndex, XlBorderLineStyle value);
        /// <summary>
        /// Outline is a bool per element, separate from the line-style and color pairs.
        /// </summary>
        bool GetTableBorderOutline(int elementIndex);
        void SetTableBorderOutline(int elementIndex, bool value);
        /// <summary>
        /// Each border color has two accessor pairs, one taking a Color and one taking an int color
        /// index, so a caller setting a color must choose which form to write.
        /// </summary>
        Color GetTableBorderLeftColor(int elementIndex);
        void SetTableBorderLeftColor(int elementIndex, Color value);
        int GetTableBorderLeftColorIndex(int elementIndex);
        void SetTableBorderLeftColorIndex(int elementIndex, int value);
        Color GetTableBorderRightColor(int elementIndex);
        void SetTableBorderRightColor(int elementIndex, Color value);
        int GetTableBorderRightColorIndex(int elementIndex);
        void SetTableBorderRightColorIndex(int elementIndex, int value);
        Color GetTableBorderTopColor(int elementIndex);
        void SetTableBorderTopColor(int elementIndex, Color value);
        int GetTableBorderTopColorIndex(int elementIndex);
        void SetTableBorderTopColorIndex(int elementIndex, int value);
        Color GetTableBorderBottomColor(int elementIndex);
        void SetTableBorderBottomColor(int elementIndex, Color value);
        int GetTableBorderBottomColorIndex(int elementIndex);
        void SetTableBorderBottomColorIndex(int elementIndex, int value);
        /// <summary>
        /// There is only one diagonal color and color index, shared by the two diagonal line styles
        /// above.
        /// </summary>
        Color GetTableBorderDiagonalColor(int elementIndex);
        void SetTableBorderDiagonalColor(int elementIndex, Color value);
        int GetTableBorderDiagonalColorIndex(int elementIndex);
        void SetTableBorderDiagonalColorIndex(int elementIndex, int value);
        /// <summary>
        /// Horizontal and vertical colors follow the same Color and index pattern as the outer
        /// edges.
        /// </summary>
        Color GetTableBorderHorizontalColor(int elementIndex);
        void SetTableBorderHorizontalColor(int elementIndex, Color value);
        int GetTableBorderHorizontalColorIndex(int elementIndex);
        void SetTableBorderHorizontalColorIndex(int elementIndex, int value);
        Color GetTableBorderVerticalColor(int elementIndex);
        void SetTableBorderVerticalColor(int elementIndex, Color value);
        int GetTableBorderVerticalColorIndex(int elementIndex);
        void SetTableBorderVerticalColorIndex(int elementIndex, int value);
     }
    #endregion
}
