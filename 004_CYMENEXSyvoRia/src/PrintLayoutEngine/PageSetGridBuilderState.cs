/*
 * Mutable state for building one page grid at a time from a preliminary grid, optionally led by a
 * copy of a repeated area. Callers set the page client near edge and size, create the current grid
 * (and the repeated area grid if needed), then feed items in order. Each added item gets the next
 * index and a near edge advancing from the page client near. Clear resets everything between uses.
 */
#region Using Directives

using System;
using System.Linq;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageSetGridBuilderState {

        #region Fields
        PageGrid currentGrid;
        PageGridOffset currentGridOffset;

        PageGrid repeatedAreaGrid;
        PageGridOffset repeatedAreaGridOffset;

        /// <summary>
        /// Running near edges for the next current-grid item and the next repeated-area item.
        /// </summary>
        int currentNear;
        int currentRepeatedAreaNear;
        int currentPageClientNear;
        int currentPageClientSize;
        bool shouldProcessingRepeatedArea;
        #endregion

        #region Properties
        public PageGrid CurrentGrid { get { return this.currentGrid; } }
        public PageGridOffset CurrentGridOffset { get { return this.currentGridOffset; } }

        public PageGrid RepeatedAreaGrid { get { return this.repeatedAreaGrid; } }
        public PageGridOffset RepeatedAreaGridOffset { get { return this.repeatedAreaGridOffset; } }

        public int CurrentNear { get { return this.currentNear; } }
        public int CurrentRepeatedAreaNear { get { return this.currentRepeatedAreaNear; } }
        public int CurrentPageClientNear { get { return this.currentPageClientNear; } }
        public int CurrentPageClientSize { get { return this.currentPageClientSize; } }
        public bool ShouldProcessingRepeatedArea { get { return this.shouldProcessingRepeatedArea; } }
        #endregion

        public void InitCurrentPageClientSize(int clientSize) {
            this.currentPageClientSize = clientSize;
        }
        public void InitCurrentPageClientNear(int clientNear) {
            this.currentPageClientNear = clientNear;
        }
        public void InitCurrentGrid() {
            this.currentGrid = new PageGrid();
            this.currentGridOffset = new PageGridOffset();
            // Call this after InitCurrentPageClientNear, since the first item starts at that edge.
            currentNear = currentPageClientNear;
        }

        public void InitRepeatedAreaGrid() {
            this.repeatedAreaGrid = new PageGrid();
            this.repeatedAreaGridOffset = new PageGridOffset();
            this.currentRepeatedAreaNear = currentPageClientNear;
        }

        public void PopulateCurrentGrid(PageGridItem sourceItem) {
            int count = currentGrid.Count;
            if (count == 0) {
                currentGridOffset.FirstPreliminaryGridIndex = sourceItem.Index;
                currentGridOffset.FirstPreliminaryGridOffset = sourceItem.Near;
                // The first item fixes the offset, reduced by any repeated area extent: near 500
                // with a 60-unit repeated area gives 440.
                if (repeatedAreaGrid != null)
                    currentGridOffset.FirstPreliminaryGridOffset -= repeatedAreaGrid.Extent;
            }
            PopulateCurrentGridCore(sourceItem.ModelIndex, sourceItem.Extent);
        }
        void PopulateCurrentGridCore(int modelIndex, int extent) {
            // Items are re-indexed from 0 and laid end to end, so only the source extents are
            // kept.
            PageGridItem item = CreateGridItem(currentGrid.Count, modelIndex, currentNear, extent);
            currentGrid.Add(item);
            currentNear += extent;
        }
        void InitCurrentOffsetFromRepeatedAreaGrid(PageGrid sourceGrid) {
            // Points the offset at the preliminary item with the repeated area's first model
            // index. The offset becomes that item's near minus the repeated extent, for example
            // 300 - 60 = 240. A negative difference leaves the offset unchanged.
            currentGridOffset.FirstPreliminaryGridIndex = sourceGrid.TryCalculateIndex(repeatedAreaGrid.First.ModelIndex);
            int repeatedAreaGridExtent = repeatedAreaGrid.Extent;
            int firstPreliminaryGridIndexNear = sourceGrid[currentGridOffset.FirstPreliminaryGridIndex].Near;
            int dif = firstPreliminaryGridIndexNear - repeatedAreaGridExtent;
            if (dif >= 0)
                currentGridOffset.FirstPreliminaryGridOffset = dif;
        }

        public void PopulateRepeatedAreaGrid(PageGridItem sourceItem) {
            int count = repeatedAreaGrid.Count;
            // The first repeated item records where the repeated area starts in the preliminary
            // grid, without subtraction.
            if (count == 0) {
                repeatedAreaGridOffset.FirstPreliminaryGridIndex = sourceItem.Index;
                repeatedAreaGridOffset.FirstPreliminaryGridOffset = sourceItem.Near;
            }
            PageGridItem item = CreateGridItem(count, sourceItem.ModelIndex, currentRepeatedAreaNear, sourceItem.Extent);
            repeatedAreaGrid.Add(item);
            currentRepeatedAreaNear += sourceItem.Extent;
        }
        public void StartProcessingRepeatedArea() {
            shouldProcessingRepeatedArea = true;
        }
        public void EndProcessingRepeatedArea() {
            shouldProcessingRepeatedArea = false;
        }
        PageGridItem CreateGridItem(int index, int modelIndex, int near, int extent) {
            return new PageGridItem() { Index = index, ModelIndex = modelIndex, Near = near, Extent = extent };
        }
        public void CopyRepeatedAreaGridToCurrentGrid(PageGrid sourceGrid) {
            // Does nothing without a repeated grid. Calling it right after InitCurrentGrid places
            // the repeated items before the page's own items.
            if (repeatedAreaGrid == null)
                return;

            InitCurrentOffsetFromRepeatedAreaGrid(sourceGrid);
            for (int i = 0; i < repeatedAreaGrid.Count; i++) {
                PageGridItem item = repeatedAreaGrid[i];
                PopulateCurrentGridCore(item.ModelIndex, item.Extent);
            }
        }
        public void Clear() {
            // Both grids become null, so a fresh Init call is needed before populating again.
            this.currentGrid = null;
            this.currentGridOffset = null;
            this.repeatedAreaGrid = null;
            this.repeatedAreaGridOffset = null;
            this.currentNear = 0;
            this.currentRepeatedAreaNear = 0;
            this.currentPageClientNear = 0;
            this.currentPageClientSize = 0;
            this.shouldProcessingRepeatedArea = false;
        }
    }
}
