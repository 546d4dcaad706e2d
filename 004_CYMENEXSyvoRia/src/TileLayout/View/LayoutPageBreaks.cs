/*
 * Holds the row and column page breaks computed for a worksheet layout and derives from them the
 * bottom-right cell that the pages cover.
 */
using System.Collections.Generic;

#region using
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Services.Implementation;

#endregion
namespace CYMENEX.SyvoRia.TileLayout.View {
    public class LayoutPageBreaks {
        readonly List<LayoutPageBreak> rowBreaks;
        readonly List<LayoutPageBreak> columnBreaks;
        public LayoutPageBreaks() {
            this.rowBreaks = new List<LayoutPageBreak>();
            this.columnBreaks = new List<LayoutPageBreak>();
        }
        /// <summary>
        /// Keeps the given lists themselves, so later changes the caller makes to them show in
        /// RowBreaks and ColumnBreaks.
        /// </summary>
        public LayoutPageBreaks(List<LayoutPageBreak> rowBreaks, List<LayoutPageBreak> columnBreaks) {
            this.rowBreaks = rowBreaks;
            this.columnBreaks = columnBreaks;
        }
        public List<LayoutPageBreak> RowBreaks { get { return rowBreaks; } }
        public List<LayoutPageBreak> ColumnBreaks { get { return columnBreaks; } }
        public bool IsValid { get { return rowBreaks.Count > 0 && columnBreaks.Count > 0; } }

        /// <summary>
        /// The last column break's Position gives the column and the last row break's Position
        /// gives the row; e.g. final breaks at column 7 and row 40 give (7, 40).
        /// </summary>
        public CellPosition CalculateBottomRightPosition() {
            if(IsValid)
                return new CellPosition(ColumnBreaks[ColumnBreaks.Count - 1].Position, RowBreaks[RowBreaks.Count - 1].Position);
            else
                return CellPosition.InvalidValue;
        }
    }
}
