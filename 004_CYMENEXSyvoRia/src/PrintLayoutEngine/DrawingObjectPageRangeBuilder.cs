/*
 * Maps a drawing object's anchor cells onto a range of target page grids. Each anchor column and
 * row is first clamped into the preliminary grid's actual range, then turned into a first or last
 * target grid index by the base class, and the four indices form the page range.
 */
#region Using Directives

using System;
using System.Linq;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class DrawingObjectPageRangeBuilder : PageRangeBuilderBase<DrawingObjectActualInfo> {
        protected override PageRange BuildCore(DrawingObjectActualInfo obj, PreliminaryPageSetGrid preliminaryGridColumns, PreliminaryPageSetGrid preliminaryGridRows, PageSetGrid targetGridColumns, PageSetGrid targetGridRows) {

			AnchorPointPair anchorPoints = obj.AnchorPoints;
            AnchorPoint start = anchorPoints.From;
            AnchorPoint end = anchorPoints.To;

			PageGrid grid = preliminaryGridColumns.PreliminaryGrid;
            // Clamping keeps an anchor that lies outside the printed area from resolving beyond
            // the actual first or last item.
            int startColIndex = TryGetFirstTargetGridIndex(Math.Max(start.Col, grid.ActualFirst.ModelIndex), preliminaryGridColumns, targetGridColumns);
            int endColIndex = TryGetLastTargetGridIndex(Math.Min(end.Col, grid.ActualLast.ModelIndex), preliminaryGridColumns, targetGridColumns);

			grid = preliminaryGridRows.PreliminaryGrid;
            int startRowIndex = TryGetFirstTargetGridIndex(Math.Max(start.Row, grid.ActualFirst.ModelIndex), preliminaryGridRows, targetGridRows);
            int endRowIndex = TryGetLastTargetGridIndex(Math.Min(end.Row, grid.ActualLast.ModelIndex), preliminaryGridRows, targetGridRows);

            return PageRange.FromLTRB(startColIndex, startRowIndex, endColIndex, endRowIndex);
        }
        protected override int GetGridModelIndex(PageGrid grid, int index) {
            int lookup = grid.LookupFarItem(index);
            // A negative far lookup falls back to the actual last index.
            if (lookup < 0)
                lookup = grid.ActualLastIndex;
            return base.GetGridModelIndex(grid, lookup);
        }
    }
}
