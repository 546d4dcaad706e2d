/*
 * Scrolls timeline resources vertically when rows have individual automatic heights. It does this
 * by keeping ResourceScrollOffset in logical units of LogicalDefaultItemHeight per row, whatever
 * that row's pixel height, so offset 250 means halfway through row 2. Pixel heights come from the
 * view info's cell containers and are turned into logical units by walking rows:
 * EnsureScrollBarValid measures the viewport from the current row downward, and
 * CalculateScrollViewportHeightAtBottom measures it from the last row upward. UpdateState sets the
 * offset and leaves Valid false, so reading Maximum, LargeChange or SmallChange runs
 * EnsureScrollBarValid, which may also clamp the offset. CalculatePaintOffset converts the logical
 * offset back into pixels for the drawing matrix and point conversions.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Painters;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
    internal class TimelineResourceScrollManagerAutoHeight : IResourceScrollManager, IPerPixelScrollInfo {
        const int LogicalDefaultItemHeight = 100;

        int maximum;
        int largeChange;
        int smallChange;

        /// <summary>
        /// While an action holds this locker, UpdateState and the index write-back are skipped.
        /// </summary>
        public SchedulerLocker SetFirstVisibleResourceIndexLocker { get; set; } = new SchedulerLocker();
        public TimelineResourceScrollManagerAutoHeight(TimelineView view) {
            View = view;

            // The minimum appointment height becomes the scroll bar's SmallChange. It comes from
            // the layout calculator when view info and a UI cache exist, and otherwise from a
            // DPI-scaled fallback.
            if(View.ViewInfo != null && View.ViewInfoUICache != null) {
                var calculator = new TimelineViewAppointmentFinalLayoutCalculator(View.ViewInfo, View.ViewInfoUICache.Cache);
                AppointmentMinHeight = calculator.CalculateMinAppointmentHeight();
            } else
                AppointmentMinHeight = View.ScaleDPI.ScaleHorizontal(10);
        }

        internal int VerticalOverlap => View?.ViewInfo?.Painter.HorizontalHeaderPainter.VerticalOverlap ?? 0;

        #region IResourceScrollManager Members
        /// <summary>
        /// This count includes one more row than the fixed-height manager's formula, because the
        /// span's end is itself counted as a visible row.
        /// </summary>
        public int VisibleResourceCount => (int)(Math.Ceiling(LastVisibleIndex) - Math.Floor(FirstVisibleIndex)) + 1;
        public IDxMatrix ScrollMatrix { get; set; }
        public double FirstVisibleIndex { get; private set; }
        public double LastVisibleIndex { get; private set; }
        public int ResourceScrollOffset { get; set; }
        public int Maximum {
            get {
                if(!Valid)
                    this.EnsureScrollBarValid(null);
                return maximum;
            }
            private set { this.maximum = value; }
        }
        public int LargeChange {
            get {
                if(!Valid)
                    this.EnsureScrollBarValid(null);
                return largeChange;
            }
            private set {
                largeChange = value;
            }
        }
        public int SmallChange {
            get {
                if(!Valid)
                    this.EnsureScrollBarValid(null);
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
        int AppointmentMinHeight { get; }

        public void Initialize() {
            UpdateState(View.FirstVisibleResourceIndex * LogicalDefaultItemHeight);
        }
        public void DoPixelFirstOperation(Action action) {
            SetFirstVisibleResourceIndexLocker.DoLockedAction(action);
        }
        public float CalcExactlyFirstVisibleIndex() {
            return (float)CalcExactlyFirstVisibleIndex(ResourceScrollOffset);
        }
        public double CalcExactlyFirstVisibleIndex(int logicalOffset) {
            return logicalOffset / (double)LogicalDefaultItemHeight;
        }
        /// <summary>
        /// Inverse of the method above, rounded; for example, index 1.5 gives offset 150.
        /// </summary>
        public int CalcScrollOffset(double firstVisibleIndex) {
            return (int)Math.Round(LogicalDefaultItemHeight * firstVisibleIndex);
        }
        /// <summary>
        /// With 5 rows where the viewport, measured from the bottom, holds 2.4 rows of logical
        /// height 240, the maximum offset is 500 - 240 = 260.
        /// </summary>
        public int CalcExactlyMaxResourceScrollOffset() {
            int totalItemCount = GetTotalItemCount();
            int minVisibleHeightAtBottom = CalculateScrollViewportHeightAtBottom();
            int maxScrollOffset = LogicalDefaultItemHeight * totalItemCount - minVisibleHeightAtBottom;
            return maxScrollOffset;
        }
        public void UpdateVisibleResourceIndices(Action<int> setFirstVisibleResourceIndex) {
            Valid = false;
            UpdateFirstLastVisibleIndices();
            SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => {
                setFirstVisibleResourceIndex((int)FirstVisibleIndex);
            });
        }
        /// <summary>
        /// Returns false when there is no view info, when the bounds lie strictly inside the
        /// content area vertically, or when no container holds the bounds' location in scroll
        /// coordinates. Otherwise it puts the bounds' top at the top of the viewport. For example,
        /// row 3 with container Y 400 and height 200, and a scroll-space Y of 450, give 300 + 100 *
        /// 50 / 200 = 325.
        /// </summary>
        public bool EnsureBoundsVisible(Rectangle bounds) {
            var viewInfo = GetViewInfo();
            if(viewInfo == null)
                return false;
            var contentBounds = viewInfo.CalculateResourceScrollAreaBounds();
            var globalBounds = bounds.WithOffset(0, CalculatePaintOffset());
            if(contentBounds.Top < bounds.Y && bounds.Bottom < contentBounds.Bottom)
                return false;
            var container = viewInfo.CellContainers.FirstOrDefault(x => x.Bounds.Contains(globalBounds.Location));
            if(container == null)
                return false;
            var resourceIndex = viewInfo.GetIndexByContainer(container);
            if(resourceIndex < 0)
                return false;
            ResourceScrollOffset = resourceIndex * LogicalDefaultItemHeight + LogicalDefaultItemHeight * (globalBounds.Y - container.Bounds.Y) / container.Bounds.Height;
            return true;
        }
        public void UpdateState(int scrollOffset) {
            SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => {
                UpdateStateCore(scrollOffset);
            });
        }
        /// <summary>
        /// Works out the viewport's logical height lv, starting with what is left of the current
        /// row. For example, offset 150 over a 200-pixel row leaves 50 units, or 100 pixels; a
        /// 300-pixel viewport then takes a 120-pixel row for 100 units and 80 of a 160-pixel row
        /// for 50 units, so lv is 200. If the rows end before the viewport is filled, the offset is
        /// clamped to the bottom, or set to 0 when everything fits. lv becomes LargeChange.
        /// </summary>
        public void EnsureScrollBarValid(ScrollBarBase scrollBar) {
            var actualHeight = GetViewPortHeight();
            var itemIndex = ResourceScrollOffset / LogicalDefaultItemHeight;
            var lv = LogicalDefaultItemHeight - ResourceScrollOffset % LogicalDefaultItemHeight;
            var itemHeight = GetActualContainerHeight(itemIndex);
            var heightLeft = itemHeight * lv / LogicalDefaultItemHeight;
            if(actualHeight < heightLeft) {
                // The viewport is shorter than the rest of the first row, so lv becomes the
                // viewport's share of that row in hundredths.
                lv = (int)Math.Round((double)actualHeight / (double)itemHeight * 100.0);
                actualHeight = 0;
            } else {
                actualHeight = actualHeight - heightLeft;
            }
            while(actualHeight > 0) {
                itemIndex++;
                if(itemIndex >= GetTotalItemCount()) break;
                itemHeight = GetActualContainerHeight(itemIndex);
                // A missing container reports -1 and ends the walk, which leaves height unfilled
                // and triggers the bottom clamp below.
                if(itemHeight == -1) break;
                if(actualHeight < itemHeight) {
                    lv += (int)Math.Round((double)actualHeight / (double)itemHeight * 100.0);
                    actualHeight = 0;
                    break;
                } else {
                    actualHeight = actualHeight - itemHeight;
                    lv += LogicalDefaultItemHeight;
                }
            }
            if(actualHeight > 0) {
                lv = CalculateScrollViewportHeightAtBottom();

                int maxScrollOffset = LogicalDefaultItemHeight * GetTotalItemCount() - lv;
                if(maxScrollOffset >= 0) {
                    this.ResourceScrollOffset = maxScrollOffset;
                } else {
                    this.ResourceScrollOffset = 0;
                    lv = LogicalDefaultItemHeight * GetTotalItemCount();
                }
            }
            this.Maximum = LogicalDefaultItemHeight * GetTotalItemCount() - 1;
            this.SmallChange = AppointmentMinHeight;
            this.LargeChange = lv;
            UpdateScrollBar(scrollBar);
            Valid = true;
        }
        /// <summary>
        /// The try/finally makes EndUpdate run even when an assignment throws.
        /// </summary>
        void UpdateScrollBar(ScrollBarBase scrollBar) {
            if(scrollBar == null)
                return;
            scrollBar.BeginUpdate();
            try {
                scrollBar.LargeChange = LargeChange;
                scrollBar.Value = ResourceScrollOffset;
            } finally {
                scrollBar.EndUpdate();
            }
        }
        /// <summary>
        /// Sums the pixel heights of the containers from the view's actual first visible index up
        /// to the first scrolled row, then adds the ceiling of that row's fraction. For example,
        /// offset 150 after a 210-pixel row, inside a 120-pixel row, gives 210 + 60 = 270. The
        /// result is then limited so the viewport does not pass the total content height. It
        /// returns 0 when the first row has no container.
        /// </summary>
        public int CalculatePaintOffset() {
            var viewInfo = GetViewInfo();

            int firstIndex = ResourceScrollOffset / LogicalDefaultItemHeight;
            var container = viewInfo.GetContainerByIndex(firstIndex);
            if(container == null) 
                return 0;

            int firstVisibleIndexInt = ResourceScrollOffset / LogicalDefaultItemHeight;
            int filledContainerHeight = 0;

            for(int i = View.ActualFirstVisibleResourceIndex; i < firstVisibleIndexInt; i++) {
                filledContainerHeight += GetActualContainerHeight(i, 0);
            }
            int result = filledContainerHeight + (int)Math.Ceiling(GetActualContainerHeight(firstIndex) * CalculateMultiplier());

            if(result != 0) {
                int totalContainerHeight = 0;
                for(int i1 = 0; i1 < View.FilteredResources.Count; i1++) {
                    totalContainerHeight += GetActualContainerHeight(i1, 0);
                }
                if(result + GetViewPortHeight() > totalContainerHeight) {
                    result = totalContainerHeight - GetViewPortHeight();
                }
            }
            return result;
        }
        /// <summary>
        /// Fraction of the first row scrolled past; for example, offset 150 gives 0.5.
        /// </summary>
        internal double CalculateMultiplier() {
            return (ResourceScrollOffset % LogicalDefaultItemHeight) / 100.0;
        }
        /// <summary>
        /// Repeats the paint-offset computation but returns only how far the unclamped offset
        /// overshoots the bottom, as a negative number, or 0 otherwise. For example, raw 500 with a
        /// 300-pixel viewport and 700 pixels of content gives -100.
        /// </summary>
        internal int CalculateDeltaPaintOffset() {
            var viewInfo = GetViewInfo();

            int firstIndex = ResourceScrollOffset / LogicalDefaultItemHeight;
            var container = viewInfo.GetContainerByIndex(firstIndex);
            if(container == null) 
                return 0;

            int firstVisibleIndexInt = ResourceScrollOffset / LogicalDefaultItemHeight;
            int filledContainerHeight = 0;
            for(int i = View.ActualFirstVisibleResourceIndex; i < firstVisibleIndexInt; i++) {
                filledContainerHeight += GetActualContainerHeight(i, 0);
            }
            int result = filledContainerHeight + (int)Math.Ceiling(GetActualContainerHeight(firstIndex) * CalculateMultiplier());

            if(result != 0) {
                int totalContainerHeight = 0;
                for(int i1 = 0; i1 < View.FilteredResources.Count; i1++) {
                    totalContainerHeight += GetActualContainerHeight(i1, 0);
                }
                if(result + GetViewPortHeight() > totalContainerHeight) {
                    return totalContainerHeight - GetViewPortHeight() - result;
                }
            }
            return 0;
        }
        public void SetFirstVisibleResourceIndex(int firstVisibleResourceIndex) {
            UpdateState(View.FirstVisibleResourceIndex * LogicalDefaultItemHeight);
        }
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
        #endregion
        /// <summary>
        /// Takes the auto-height MinHeight capped by MaxHeight, where a MaxHeight of 0 means no
        /// cap. When that comes to 0, it uses the minimum resource header height, which is 20 when
        /// there is no view info.
        /// </summary>
        int GetMinContainerHeight() {
            int maxHeight = View.CellsAutoHeightOptions.MaxHeight;
            if(maxHeight == 0)
                maxHeight = int.MaxValue;
            int autoSize = Math.Min(View.CellsAutoHeightOptions.MinHeight, maxHeight);
            if(autoSize != 0)
                return autoSize;
            return CalculateMinResourceHeadersHeight();
        }
        int CalculateMinResourceHeadersHeight() {
            return View.ViewInfo?.CalculateMinResourceHeadersHeight() ?? 20;
        }
        /// <summary>
        /// Valid is set to false last so that the next read of a scroll-bar property runs
        /// EnsureScrollBarValid, which fills in LargeChange and may clamp the offset set here.
        /// </summary>
        void UpdateStateCore(int logicalScrollOffset) {
            this.ResourceScrollOffset = logicalScrollOffset;

            var totalItemCount = GetTotalItemCount();

            this.UpdateFirstLastVisibleIndices();
            this.SmallChange = AppointmentMinHeight;
            this.Maximum = LogicalDefaultItemHeight * totalItemCount - 1;
            Valid = false;
        }

        /// <summary>
        /// Estimates the range with the minimum container height, so it can only overstate how many
        /// rows fit. For example, a 300-pixel viewport with a minimum of 50 holds 6 rows; with 10
        /// rows and offset 850, first becomes min(8.5, 4) = 4 and last min(10, 9) = 9.
        /// </summary>
        void UpdateFirstLastVisibleIndices(int delta = 0) {
            var containerHeight = GetMinContainerHeight();
            var viewPortHeight = View.Control.ClientBounds.Height;
            var itemCount = GetTotalItemCount();

            var visibleItemsN = Math.Min((double)viewPortHeight / (double)containerHeight, (double)itemCount);
            var scrollOffset = ResourceScrollOffset - delta;

            this.FirstVisibleIndex = (double)Math.Min(scrollOffset / (double)LogicalDefaultItemHeight, (double)itemCount - visibleItemsN);
            this.LastVisibleIndex = (double)Math.Min(this.FirstVisibleIndex + (double)viewPortHeight / (double)containerHeight, (double)itemCount - 1);
        }
        int GetGroupSeparatorWidth() {
            // The header painter's vertical overlap is added to the separator height on both the
            // cache path and the fallback path.
            return View.ViewInfoUICache?.GetHorizontalGroupSeparatorHeight(View) + VerticalOverlap ?? View.GroupSeparatorWidth + VerticalOverlap;
        }
        /// <summary>
        /// Returns the container's pixel height plus a separator, except for the last row. When no
        /// container exists it returns defaultHeight: -1 acts as a stop signal for callers that
        /// walk rows, and 0 is used when summing.
        /// </summary>
        int GetActualContainerHeight(int index, int defaultHeight = -1) {
            SchedulerViewCellContainer c = (SchedulerViewCellContainer)View.ViewInfo.GetContainerByIndex(index);
            int resourceSeparatorHeigth = index == GetTotalItemCount() - 1 ? 0 : GetGroupSeparatorWidth();
            if(c == null) return defaultHeight;
            return c.Bounds.Height + resourceSeparatorHeigth;
        }
        int GetViewPortHeight() {
            var viewInfo = GetViewInfo();
            if(viewInfo == null)
                return View.Control.ClientBounds.Height;
            return viewInfo.CalculateResourceScrollAreaBounds().Height;
        }
        /// <summary>
        /// Walks upward from the last row, adding 100 for each row that fits and a rounded share
        /// for the first row that does not. For example, a 300-pixel viewport over rows of 80, 110
        /// and 200 pixels from the bottom gives 100 + 100 + round(100 * 110 / 200) = 255.
        /// </summary>
        int CalculateScrollViewportHeightAtBottom() {
            int index = GetTotalItemCount() - 1;
            int actualHeight = GetViewPortHeight();
            int result = 0;
            while(actualHeight > 0) {
                int itemHeight = GetActualContainerHeight(index);
                if(itemHeight == -1) break;
                if(actualHeight < itemHeight) {
                    int height = (int)Math.Round((double)(LogicalDefaultItemHeight * actualHeight) / itemHeight);
                    result += height;
                    break;
                }
                result += LogicalDefaultItemHeight;
                actualHeight = actualHeight - itemHeight;
                index--;
            }
            return Math.Max(0, result);
        }
        int GetTotalItemCount() {
            if(View.FilteredResourceCategories.Count > 0)
                return View.FilteredResourceCategories.Count;
            return View.FilteredResources.Count;
        }
        TimelineViewInfo GetViewInfo() {
            return View.ViewInfo;
        }

        #region IPerPixelScrollInfo Members
        Point IPerPixelScrollInfo.PointToScrollPoint(Point point) {
            return new Point(point.X, CalculatePaintOffset() + point.Y);
        }
        Point IPerPixelScrollInfo.PointFromScrollPoint(Point point) {
            return new Point(point.X, -CalculatePaintOffset() + point.Y);
        }
        Point IPerPixelScrollInfo.GetOffsetPoint() {
            return new Point(0, -CalculatePaintOffset());
        }
        #endregion
        /// <summary>
        /// A resource without a container falls back to the minimum container height; its index is
        /// then -1, so it still gets a separator unless the row count is 0.
        /// </summary>
        internal int GetContainerHeight(Resource res) {
            var container = View.ViewInfo.GetCellContainers().Find(x => x.Resource == res);

            var idx = View.ViewInfo.GetCellContainers().IndexOf(container);
            int resourceSeparatorHeigth = idx == GetTotalItemCount() - 1 ? 0 : GetGroupSeparatorWidth();
            return (container?.Bounds.Height ?? GetMinContainerHeight()) + resourceSeparatorHeigth;
        }
    }
}
