/*
 * Maps a group's model indices onto a list of page grids to find where its dots, button and start
 * and end line items are drawn, each grid covering a range of model indices. Start and end indices
 * outside the visible range are clamped to the first grid's first or the last grid's last visible
 * item. Otherwise the grids are searched in order. Items outside a grid's visible range are either
 * skipped or given zero extent so they draw nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Layout;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
    public class DrawingGroupProcessorOld : DrawingGroupProcessor {

        /// <summary>
        /// Grids in order. The first and last bound the visible model range used by the clamping
        /// below.
        /// </summary>
        readonly List<PageGrid> grids;

        public DrawingGroupProcessorOld(Worksheet sheet, List<int> dotIndices, PageGrid levelGrid, int buttonSize, int groupLineWidth, int groupTailLenght, IDrawingGroupHelper helper, List<PageGrid> grids)
            : base(sheet, dotIndices, levelGrid, buttonSize, groupLineWidth, groupTailLenght, helper) {
                this.grids = grids;
        }

        protected override int FirstModelIndex {
            get { return grids[0].ActualFirst.ModelIndex; }
        }

        protected override int LastModelIndex {
            get { return grids[grids.Count - 1].ActualLast.ModelIndex; }
        }

        protected PageGrid FirstGrid {
            get { return grids[0]; }
        }

        protected PageGrid LastGrid {
            get { return grids[grids.Count - 1]; }
        }

        public override List<Point> GetDots() {
            List<Point> result = new List<Point>();

            // With no dot indices the grids are not scanned at all.
            if (DotIndices.Count == 0)
                return result;

            foreach (PageGrid grid in grids) {
                for (int index = grid.ActualFirstIndex; index <= grid.ActualLastIndex; index++) {
                    PageGridItem item = grid[index];
                    int modelIndex = item.ModelIndex;
                    if (DotIndices.Contains(modelIndex)) {
                        // The level grid is indexed by the row's outline level. The dot is centred
                        // on the item, e.g. Near 100 and Extent 20 give 110.
                        PageGridItem levelItem = LevelGrid[Helper.GetOutlineLevel(Sheet, modelIndex)];
                        result.Add(Helper.GetDotPoint(item.Near + item.Extent / 2, levelItem));
                    }
                }
            }
            return result;
        }

        protected override PageGridItem GetButtonGridItem() {
            foreach (PageGrid grid in grids) {
                int index = grid.LookupFarItemInsideBounds(Group.ButtonPosition);
                if (index < 0)
                    continue;

                PageGridItem item = grid[index];
                if (item.Index > grid.ActualLastIndex)
                    continue;
                int modelIndex = item.ModelIndex;
                // A far item that is not the button's own index and is not collapsed is replaced
                // by the grid's first visible item with zero extent.
                if (modelIndex != Group.ButtonPosition && !Helper.IsCollapsed(Sheet, modelIndex)) {
                    item = grid.ActualFirst;
                    item.Extent = 0;
                }
                if (item.Index < grid.ActualFirstIndex)
                    item.Extent = 0;    // don't draw it
                return item;
            }
            // When no grid holds the button, the first visible item is used, or an empty item if
            // there are no grids.
            return grids.Count > 0 ? grids[0].ActualFirst : new PageGridItem();
        }

        protected override PageGridItem GetStartLineGridItem() {
            if (grids.Count <= 0)
                return new PageGridItem();

            int modelIndex = Group.Start;
            // A start before the visible range clamps to the first visible item.
            if (modelIndex <= FirstModelIndex)
                return FirstGrid.ActualFirst;

            for (int i = 0; i < grids.Count; i++) {
                PageGrid grid = grids[i];
                int index = grid.CalculateExactOrFarItem(modelIndex);
                if (index < 0)
                    continue;

                PageGridItem item = grid[index];
                if (!IsGridItemVisible(grid, item))
                    continue;
                // An item past the group's end means the group does not reach this grid, so the
                // search moves on.
                if (item.ModelIndex <= Group.End)
                    return item;
            }
            return LastGrid.ActualFirst;
        }

        protected override PageGridItem GetEndLineGridItem() {
            if (grids.Count <= 0)
                return new PageGridItem();

            int modelIndex = Group.End;
            // An end beyond the visible range clamps to the last visible item.
            if (modelIndex >= LastModelIndex)
                return LastGrid.ActualLast;

            for (int i = 0; i < grids.Count; i++) {
                PageGrid grid = grids[i];
                int index = grid.CalculateExactOrNearItem(modelIndex);
                if (index < 0)
                    continue;

                PageGridItem item = grid[index];
                if (!IsGridItemVisible(grid, item))
                    continue;
                // An item before the group's start is rejected in the same way as on the start
                // side.
                if (item.ModelIndex >= Group.Start)
                    return item;
            }
            return FirstGrid.ActualLast;
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        private bool IsGridItemVisible(PageGrid grid, PageGridItem item) {
            int index = item.Index;
            return (index >= grid.ActualFirstIndex) && (index <= grid.ActualLastIndex);
        }
    }
}
