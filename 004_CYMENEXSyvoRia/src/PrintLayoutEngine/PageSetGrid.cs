/*
 * Holds the ordered page grids of one direction and finds the grid that contains a model index.
 * One grid can be registered as the repeated area grid. Lookups search the ordinary grids on
 * either side of it and consult it separately. Near-side lookups binary search over grids ordered
 * by model range, while far-side lookups scan backwards.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Utils.Algorithms;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageSetGrid : IPageSetGrid {
        #region Fields
        readonly List<PageGrid> innerList;
        /// <summary>
        /// -1 means there is no repeated area grid; otherwise the value is that grid's list
        /// position.
        /// </summary>
        int repeatedAreaGridIndex = -1;
        #endregion
        public PageSetGrid() {
            this.innerList = new List<PageGrid>();
        }
        #region Properties
        public PageGrid RepeatedAreaGrid { get { return HasRepeatedAreaGrid ? InnerRepeatedAreaGrid : null; } }
        public int RepeatedAreaGridIndex { get { return this.repeatedAreaGridIndex; } }
        public bool HasRepeatedAreaGrid { get { return this.repeatedAreaGridIndex > -1; } }
        PageGrid InnerRepeatedAreaGrid { get { return this.innerList[this.repeatedAreaGridIndex]; } }
        public int Count { get { return this.innerList.Count; } }
        public PageGrid this[int index] { get { return this.innerList[index]; } }
        #endregion
        public void RegisterSimpleAreaGrid(PageGrid grid) {
            Guard.ArgumentNotNull(grid, "grid");
            this.innerList.Add(grid);
        }
        public void RegisterRepeatedAreaGrid(PageGrid grid) {
            // Registering another repeated grid moves the remembered index, but the earlier grid
            // stays in the list as an ordinary one.
            this.repeatedAreaGridIndex = this.innerList.Count;
            this.innerList.Add(grid);
        }
        public int TryGetGridIndexByModelIndexFromNear(int modelIndex) {
            if (!HasRepeatedAreaGrid)
                return TryGetGridIndexByModelIndexFromNear(modelIndex, 0, this.innerList.Count - 1);
            else {
                // Grids before the repeated one are searched first, then grids after it. The near
                // side never returns the repeated grid.
                int result = TryGetGridIndexByModelIndexFromNear(modelIndex, 0, this.repeatedAreaGridIndex - 1);
                if (result > -1)
                    return result;
                else
                    return TryGetGridIndexByModelIndexFromNear(modelIndex, this.repeatedAreaGridIndex + 1, this.innerList.Count - 1);
            }
        }
        public int TryGetGridIndexByModelIndexFromFar(int modelIndex) {
            if (!this.HasRepeatedAreaGrid)
                return TryGetGridIndexByModelIndexFromFar(modelIndex, 0, this.innerList.Count - 1);
            else {
                // The far side reverses the order: later grids first, then the repeated grid if
                // its First..Last range holds the index, then earlier grids.
                int result = TryGetGridIndexByModelIndexFromFar(modelIndex, this.repeatedAreaGridIndex + 1, this.innerList.Count - 1);
                if (result > -1)
                    return result;
                else if (modelIndex >= this.InnerRepeatedAreaGrid.First.ModelIndex && modelIndex <= this.InnerRepeatedAreaGrid.Last.ModelIndex)
                    return this.repeatedAreaGridIndex;
                else
                    return TryGetGridIndexByModelIndexFromFar(modelIndex, 0, this.repeatedAreaGridIndex - 1);
            }
        }
        int TryGetGridIndexByModelIndexFromFar(int modelIndex, int startIndex, int endIndex) {
            // Scanning backwards makes the last containing grid win.
            for (int i = endIndex; i >= startIndex; i--) {
                PageGrid item = this.innerList[i];
                if (ContainsModelIndex(item, modelIndex))
                    return i;
            }
            return -1;
        }
        public int TryGetRepeatedAreaGridIndex(int nearModelIndex, int farModelIndex) {
            // Range overlap test: near 3 and far 8 against a repeated grid covering 5..10 overlap.
            if (this.HasRepeatedAreaGrid && farModelIndex >= this.InnerRepeatedAreaGrid.First.ModelIndex && nearModelIndex <= this.InnerRepeatedAreaGrid.Last.ModelIndex)
                return this.repeatedAreaGridIndex;
            else
                return -1;
        }
        int TryGetGridIndexByModelIndexFromNear(int modelIndex, int startIndex, int endIndex) {
            PageGridModelIndexComparable comparable = new PageGridModelIndexComparable(modelIndex);
            // Requires the grids in startIndex..endIndex to be ordered by model range. Any
            // negative search result becomes -1.
            int result = Algorithms.BinarySearch<PageGrid, PageGridModelIndexComparable>(this.innerList, comparable, startIndex, endIndex);
            return result >= 0 ? result : -1;
        }
        bool ContainsModelIndex(PageGrid grid, int modelIndex) {
            return grid.First.ModelIndex <= modelIndex && modelIndex <= grid.Last.ModelIndex;
        }
        class PageGridModelIndexComparable : IComparable<PageGrid> {
            readonly int modelIndex;
            public PageGridModelIndexComparable(int modelIndex) {
                this.modelIndex = modelIndex;
            }
            public int CompareTo(PageGrid other) {
                // Returns 1 if the index lies above the grid's First..Last range, -1 if below, and
                // 0 if inside.
                if (modelIndex > other.Last.ModelIndex)
                    return 1;
                else if (modelIndex < other.First.ModelIndex)
                    return -1;
                else
                    return 0;
            }
        }
    }
}
