/*
 * Keeps a table grid with the width limit and view mode it was built for, so it can be reused only
 * while both settings still match.
 */
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model
{
    public class TableLayoutInfo
    {
        readonly TableGrid tableGrid;
        readonly int maxTableWidth;
        readonly bool simpleView;
        public TableLayoutInfo(TableGrid tableGrid, int maxTableWidth, bool simpleView)
        {
            Guard.ArgumentNotNull(tableGrid, "tableGrid");
            this.tableGrid = tableGrid;
            this.maxTableWidth = maxTableWidth;
            this.simpleView = simpleView;
        }
        public TableGrid TableGrid { get { return tableGrid; } }
        /// <summary>
        /// True only when both arguments equal the stored values; for example, a width of 600
        /// against a stored 500 gives false.
        /// </summary>
        public bool CanUseTableGrid(int maxTableWidth, bool simpleView)
        {
            return this.maxTableWidth == maxTableWidth && this.simpleView == simpleView;
        }
    }
}
