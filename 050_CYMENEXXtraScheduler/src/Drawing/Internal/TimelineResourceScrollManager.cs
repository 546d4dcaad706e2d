/*
 * Scrolls timeline resources vertically in pixels when every resource row has the same height: one
 * container is ResourceHeight plus a group separator, and the last row has no separator.
 * ResourceScrollOffset is the pixel offset into that stacked content, and FirstVisibleIndex and
 * LastVisibleIndex are fractional row positions derived from it. Maximum, LargeChange and
 * SmallChange are recomputed lazily whenever Valid is false. A SchedulerLocker stops state updates
 * and write-backs of the first visible index to the view while a pixel-first operation runs.
 * Painting uses CalculatePaintOffset, the pixel offset inside the first visible row, through a
 * translation matrix and the IPerPixelScrollInfo point conversions.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Painters;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
    #region TimelineResourceScrollManager
    internal class TimelineResourceScrollManager : IResourceScrollManager, IPerPixelScrollInfo {
        int maximum;
        int largeChange;
        int smallChange;

        internal int VerticalOverlap => View?.ViewInfo?.Painter.HorizontalHeaderPainter.VerticalOverlap ?? 0;

        public TimelineResourceScrollManager(TimelineView view) {
            View = view;
        }

        #region IResourceScrollManager Members
        public IDxMatrix ScrollMatrix { get; set; }
        public double FirstVisibleIndex { get; private set; }
        public double LastVisibleIndex { get; private set; }
        /// <summary>
        /// Counts the rows the visible range touches; for example, first 1.9 and last 4.9 give 5 -
        /// 1 = 4.
        /// </summary>
        public int VisibleResourceCount => (int)(Math.Ceiling(LastVisibleIndex) - Math.Floor(FirstVisibleIndex));
        public int ResourceScrollOffset { get; set; }
        /// <summary>
        /// While this locker holds an action, UpdateState and the write-back in
        /// UpdateVisibleResourceIndices are skipped, so a scroll driven by pixels is not overridden
        /// by the view's integer index.
        /// </summary>
        SchedulerLocker SetFirstVisibleResourceIndexLocker { get; set; } = new SchedulerLocker();
        public int Maximum {
            get {
                if(!Valid)
                    UpdateState(ResourceScrollOffset);
                return maximum;
            }
            private set {
                this.maximum = value;
            }
        }
        public int LargeChange {
            get {
                if(!Valid)
                    UpdateState(ResourceScrollOffset);
                return largeChange;
            }
            private set {
                largeChange = value;
            }
        }
        public int SmallChange {
            get {
                if(!Valid)
                    UpdateState(ResourceScrollOffset);
                return smallChange;
            }
            private set {
                smallChange = value;
            }
        }

        bool Valid { get; set; }
        TimelineView View { get; set; }
        IntersectClipper Clipper { get; set; }
        Rectangle ViewPortBounds { get; set; }

        /// <summary>
        /// Recomputes directly through UpdateStateCore, bypassing the locker, so the scroll bar is
        /// always fed fresh values; Valid is then true, so the getters below do not recompute
        /// again. BeginUpdate and EndUpdate group the three assignments.
        /// </summary>
        public void EnsureScrollBarValid(ScrollBarBase scrollBar) {
            UpdateStateCore(ResourceScrollOffset);
            if(scrollBar != null) {
                scrollBar.BeginUpdate();
                scrollBar.Maximum = Maximum;
                scrollBar.LargeChange = LargeChange;
                scrollBar.Value = ResourceScrollOffset;
                scrollBar.EndUpdate();
            }
        }
        public void DoPixelFirstOperation(Action action) {
            SetFirstVisibleResourceIndexLocker.DoLockedAction(action);
        }
        /// <summary>
        /// Marks the lazy scroll-bar values stale, refreshes the fractional indices, and then
        /// reports the truncated first index back to the caller unless a locked operation is
        /// running.
        /// </summary>
        public void UpdateVisibleResourceIndices(Action<int> setFirstVisibleResourceIndex) {
            Valid = false;
            UpdateFirstLastVisibleIndices();
            SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => {
                setFirstVisibleResourceIndex((int)FirstVisibleIndex);
            });
        }
        public void UpdateState(int scrollOffset) {
            SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => {
                UpdateStateCore(scrollOffset);
            });
        }
        /// <summary>
        /// Gives the pixel offset inside the first visible row; for example, offset 250 with
        /// 100-pixel containers gives index 2 and 250 - 200 = 50.
        /// </summary>
        public int CalculatePaintOffset() {
            int index = (int)FirstVisibleIndex;
            return ResourceScrollOffset - index * GetDefaultContainerHeight();
        }
        /// <summary>
        /// Rebuilds state from the view's FirstVisibleResourceIndex rather than from the argument;
        /// for example, index 3 with 100-pixel containers gives offset 300.
        /// </summary>
        public void SetFirstVisibleResourceIndex(int firstVisibleResourceIndex) {
            UpdateState(View.FirstVisibleResourceIndex * GetDefaultContainerHeight());
        }
        /// <summary>
        /// The matrix shifts drawing up by the paint offset. It and the viewport bounds must be set
        /// here before ApplyScrollModifier runs, and EndResourceScroll disposes the matrix.
        /// </summary>
        public void BeginResourceScroll(GraphicsCache cache) {
            ScrollMatrix = cache.CreateMatrix(1, 0, 0, 1, 0, -CalculatePaintOffset());
            ViewPortBounds = GetViewInfo().CalculateResourceScrollAreaBounds();
        }
        public ScrollContainerModifier ApplyScrollModifier(GraphicsCache cache) {
            return new ScrollContainerModifier(cache, ScrollMatrix, ViewPortBounds);
        }
        public void EndResourceScroll() {
            Clipper?.Dispose();
            Clipper = null;
            ScrollMatrix?.Dispose();
            ScrollMatrix = null;
        }
        /// <summary>
        /// Maps bounds into scroll coordinates by measuring from the top of the first visible
        /// container and adding the rows above it. For example, index 2, a container top of 40, and
        /// bounds Y 160 with height 90 give a top of 320 and a bottom of 400 minus a 10-pixel
        /// separator. With a 300-pixel viewport at offset 50, the offset moves to 100 so the bottom
        /// fits. It returns true only when it changed ResourceScrollOffset.
        /// </summary>
        public bool EnsureBoundsVisible(Rectangle bounds) {
            int index = (int)FirstVisibleIndex;
            int firstContainerBoundsTop = ((GraphicsInfoArgs)GetViewInfo().GetContainerByIndex(index))?.Bounds.Top ?? 0;
            int bTop = bounds.Y - firstContainerBoundsTop + index * GetDefaultContainerHeight();
            int bBottom = bounds.Bottom - firstContainerBoundsTop + index * GetDefaultContainerHeight() - GetGroupSeparatorWidth();
            int viewPortHeight = GetViewPortHeight();
            if(bTop < ResourceScrollOffset) {
                ResourceScrollOffset = bTop;
                return true;
            }
            else if(bBottom > ResourceScrollOffset + viewPortHeight) {
                ResourceScrollOffset = bBottom - viewPortHeight;
                return true;
            }
            return false;
        }
        public void Initialize() {
            UpdateState(View.FirstVisibleResourceIndex * GetDefaultContainerHeight());
        }

        #endregion
        /// <summary>
        /// Clamps the offset so the viewport does not run past the content, then divides by the
        /// container height; for example, 5 rows of 100 pixels minus a 10-pixel separator give 490,
        /// and a 300-pixel viewport at offset 250 gives 190 / 100 = 1.9.
        /// </summary>
        public float CalcExactlyFirstVisibleIndex() {
            var viewPortHeight = GetViewPortHeight();
            var containerHeight = GetDefaultContainerHeight();
            var totalSize = CalculateTotalContainerHeight();
            var firstValidOffset = ResourceScrollOffset;
            if (firstValidOffset + viewPortHeight > totalSize)
                firstValidOffset = Math.Max(0, totalSize - viewPortHeight);
            var firstVisibleIndex = (float)firstValidOffset / (float)containerHeight;
            return firstVisibleIndex;
        }
        /// <summary>
        /// This value is negative when all rows fit inside the viewport.
        /// </summary>
        public int CalcExactlyMaxResourceScrollOffset() {
            return CalculateTotalContainerHeight() - GetViewPortHeight();
        }

        void UpdateFirstLastVisibleIndices(int delta = 0) {
            // Without a valid final layout, the indices keep their previous values unless a
            // nonzero delta is passed.
            if (GetViewInfo()?.IsFinalLayoutValid != true && delta == 0)
                return; 
            var viewPortHeight = GetViewPortHeight();
            var containerHeight = GetDefaultContainerHeight();
            var totalSize = CalculateTotalContainerHeight();
           
            var firstValidOffset = ResourceScrollOffset - delta;
            if (firstValidOffset + viewPortHeight > totalSize)
                firstValidOffset = Math.Max(0, totalSize - viewPortHeight);
            double firstVisibleIndexDbl = (double)firstValidOffset / (double)containerHeight;
            FirstVisibleIndex = firstVisibleIndexDbl;
            // The last index is capped at the row count, so near the bottom it can be smaller than
            // first plus the viewport's row span.
            LastVisibleIndex = Math.Min(FirstVisibleIndex + (double)viewPortHeight / (double)containerHeight, GetTotalItemCount());
        }
        /// <summary>
        /// Clamps the offset to the bottom before deriving anything else. For example, a 490-pixel
        /// extent with a 300-pixel viewport turns offset 250 into 190, and the result is Maximum
        /// 489 and LargeChange 300. SmallChange is a DPI-scaled step.
        /// </summary>
        void UpdateStateCore(int scrollOffset) {
            ResourceScrollOffset = scrollOffset;
            Valid = true;
            var viewPortHeight = GetViewPortHeight();
            var extent = CalculateTotalContainerHeight();
            if (scrollOffset + viewPortHeight > extent)
                this.ResourceScrollOffset = scrollOffset = Math.Max(0, extent - viewPortHeight);
            var delta = 0;
            var actualItemsViewPortHeight = viewPortHeight;
            if (scrollOffset > extent - actualItemsViewPortHeight && extent > actualItemsViewPortHeight) {
                delta = scrollOffset - (extent - actualItemsViewPortHeight);
            }
            UpdateFirstLastVisibleIndices(delta);
            Maximum = extent - 1;
            SmallChange = View.ScaleDPI.ScaleHorizontal(10);
            LargeChange = Math.Min(viewPortHeight, Maximum + 1);
            Valid = true;
        }

        int CalculateTotalContainerHeight() {
            // The last row carries no separator, so one separator is subtracted from count times
            // container height.
            return GetTotalItemCount() * GetDefaultContainerHeight() - GetGroupSeparatorWidth();
        }
        internal int GetActualContainerHeight(Resource resource) {
            int filteredResourcesCount = View.FilteredResources.Count;
            // The last filtered resource gets no separator; every other resource adds one.
            int resourceSeparatorHeigth = filteredResourcesCount != 0 && View.FilteredResources[filteredResourcesCount - 1] == resource ? 0 : GetGroupSeparatorWidth();
            return View.ResourceHeight + resourceSeparatorHeigth;
        }
        internal int GetDefaultContainerHeight()
        {
            return View.ResourceHeight + GetGroupSeparatorWidth();
        }
        int GetGroupSeparatorWidth() {
            // Prefers the UI cache's separator height and falls back to the view's
            // GroupSeparatorWidth when there is no cache.
            return View.ViewInfoUICache?.GetHorizontalGroupSeparatorHeight(View) ?? View.GroupSeparatorWidth;
        }
        /// <summary>
        /// Before the final layout is valid, the control's whole view bounds serve as the viewport;
        /// afterwards the resource scroll area is used.
        /// </summary>
        int GetViewPortHeight() {
            var viewInfo = GetViewInfo();
            if(viewInfo?.IsFinalLayoutValid != true)
                return View.Control.ViewBounds.Height;
            return viewInfo.CalculateResourceScrollAreaBounds().Height;
        }
        int GetTotalItemCount() {
            // When there are any filtered resource categories, rows are counted per category
            // instead of per resource.
            if (View.FilteredResourceCategories.Count > 0)
                return View.FilteredResourceCategories.Count;
            return View.FilteredResources.Count;
        }
        TimelineViewInfo GetViewInfo() {
            return View.ViewInfo;
        }

        #region IPerPixelScrollInfo Members
        Point IPerPixelScrollInfo.PointToScrollPoint(Point point) {
            // Converts a view point into content coordinates by adding the paint offset to Y;
            // PointFromScrollPoint below is its inverse.
            return new Point(point.X, CalculatePaintOffset() + point.Y);
        }
        Point IPerPixelScrollInfo.PointFromScrollPoint(Point point) {
            return new Point(point.X, -CalculatePaintOffset() + point.Y);
        }
        #endregion

        #region IPerPixelScrollInfo Members
        /// <summary>
        /// Returns the same upward shift that BeginResourceScroll puts into ScrollMatrix.
        /// </summary>
        Point IPerPixelScrollInfo.GetOffsetPoint() {
            return new Point(0, -CalculatePaintOffset());
        }
        #endregion
    }
    #endregion
}
