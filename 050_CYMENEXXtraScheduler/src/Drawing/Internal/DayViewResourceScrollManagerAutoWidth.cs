/*
 * Scrolls day-view resource or category groups of differing pixel widths by giving each group a
 * fixed span of 100 logical units. ResourceScrollOffset and the scroll-bar range are logical;
 * pixels come from the actual container bounds. UpdateState stores the offset, estimates visible
 * indices and clears Valid. The next range read then runs EnsureScrollBarValid, which turns the
 * viewport into a logical LargeChange and pulls an overscrolled offset back. CalculatePaintOffset
 * turns the logical offset into the pixel shift used by the drawing matrix and the point
 * conversions.
 */
using System;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	#region DayViewResourceScrollManager
	internal class DayViewResourceScrollManagerAutoWidth : IResourceScrollManager, IPerPixelScrollInfo {
		int maximum, largeChange, smallChange;
		/// <summary>
		/// Offset 150 therefore means halfway into group 1.
		/// </summary>
		const int LogicalDefaultItemWidth = 100;
		public DayViewResourceScrollManagerAutoWidth(DayView view) {
			View = view;
		}
		/// <summary>
		/// Header-painter overlap added to each separator; 0 when the view info is missing.
		/// </summary>
		internal int VerticalOverlap => View?.ViewInfo?.Painter.HorizontalHeaderPainter.VerticalOverlap ?? 0;
		/// <summary>
		/// Adds one: first 1.5 and last 6.5 give 7 - 1 + 1 = 7.
		/// </summary>
		public int VisibleResourceCount { get { return (int)(Math.Ceiling(LastVisibleIndex) - Math.Floor(FirstVisibleIndex)) + 1; } }
		public SchedulerLocker SetFirstVisibleResourceIndexLocker { get; set; } = new SchedulerLocker();
		public IDxMatrix ScrollMatrix { get; set; }
		public double FirstVisibleIndex { get; private set; }
		public double LastVisibleIndex { get; private set; }
		public int ResourceScrollOffset { get; set; }
		public int Maximum {
			get {
				// A read while Valid is false recomputes through EnsureScrollBarValid, which can
				// also move ResourceScrollOffset.
				if (!Valid)
					EnsureScrollBarValid(null);
				return maximum;
			}
			private set {
				maximum = value;
			}
		}
		public int LargeChange {
			get {
				if (!Valid)
					EnsureScrollBarValid(null);
				return largeChange;
			}
			private set {
				largeChange = value;
			}
		}
		public int SmallChange {
			get {
				if (!Valid)
					EnsureScrollBarValid(null);
				return smallChange;
			}
			private set {
				smallChange = value;
			}
		}
		bool Valid { get; set; }
		DayView View { get; set; }
		IntersectClipper Clipper { get; set; }
		Rectangle ViewPortBounds { get; set; }
		public void Initialize() {
			UpdateState(View.FirstVisibleResourceIndex * LogicalDefaultItemWidth);
		}
		public void DoPixelFirstOperation(Action action) {
			SetFirstVisibleResourceIndexLocker.DoLockedAction(action);
		}
		public float CalcExactlyFirstVisibleIndex() {
			return (float)CalcExactlyFirstVisibleIndex(this.ResourceScrollOffset);
		}
		public double CalcExactlyFirstVisibleIndex(int logicalOffset) {
			return logicalOffset / (double)LogicalDefaultItemWidth;
		}
		public int CalcExactlyMaxResourceScrollOffset() {
			int totalCount = GetTotalItemCount();
			int scrollViewportWidth = CalculateScrollViewportWidthAtRight();
			// Full logical length minus the logical width of the rightmost viewport: 4 groups and
			// a 150-unit right viewport give 250.
			return LogicalDefaultItemWidth * totalCount - scrollViewportWidth;
		}
		public void UpdateVisibleResourceIndices(Action<int> setFirstVisibleResourceIndex) {
			Valid = false;
			UpdateFirstLastVisibleIndices();
			SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => setFirstVisibleResourceIndex.Invoke((int)FirstVisibleIndex));
		}
		public bool EnsureBoundsVisible(Rectangle bounds) {
			var viewInfo = GetViewInfo();
			if(viewInfo == null)
				return false;
			var viewPort = viewInfo.CalculateResourceScrollAreaBounds();
			var globalBounds = bounds.WithOffset(CalculatePaintOffset(), 0);
			// Bounds strictly inside the scroll area need no scrolling.
			if (viewPort.Left < bounds.Left && bounds.Right < viewPort.Right)
				return false;
			var container = viewInfo.CellContainers.FirstOrDefault(x => x.Bounds.Contains(globalBounds.Location));
			if (container == null)
				return false;
			int index = GetIndexByContainer(container);
			if (index < 0)
				return false;
			// Maps the pixel position inside the container to a logical fraction. Index 2,
			// container at X 400 and 200 wide, and point 450 give 200 + 100 × 50 / 200 = 225.
			ResourceScrollOffset = index * LogicalDefaultItemWidth + LogicalDefaultItemWidth * (globalBounds.X - container.Bounds.X) / container.Bounds.Width;
			return true;
		}
		public void UpdateState(int scrollOffset) {
			SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => UpdateStateCore(scrollOffset));
		}
		public void EnsureScrollBarValid(ScrollBarBase scrollBar) {
			int desireWidth = GetViewPortWidth();
			int index = ResourceScrollOffset / LogicalDefaultItemWidth;
			// Logical units left in the current group: offset 150 leaves 50, which at 200 pixels
			// wide becomes 100 pixels in reduced.
			int lastLargeChange = LogicalDefaultItemWidth - ResourceScrollOffset % LogicalDefaultItemWidth;
			int precessWidth = GetActualContainerWidth(index);
			int reduced = (precessWidth) * lastLargeChange / LogicalDefaultItemWidth;
			// A viewport narrower than that remainder gets its fraction of the group: 80 of 200
			// pixels gives 40.
			if (desireWidth < reduced) {
				lastLargeChange = (int)Math.Round((double)desireWidth / precessWidth * 100);
				desireWidth = 0;
			} else
				desireWidth -= reduced;
			// Continuing with viewport 500: a 300-pixel group 2 fits fully (LargeChange 150, 100
			// pixels left). A 250-pixel group 3 then adds round(100 / 250 × 100) = 40, giving 190.
			while (desireWidth > 0) {
				index++;
				if (index >= GetTotalItemCount())
					break;
				precessWidth = GetActualContainerWidth(index);
				// -1 means no containers for this index, which ends the walk.
				if(precessWidth == -1)
					break;
				if (desireWidth < precessWidth) {
					lastLargeChange += (int)Math.Round((double)desireWidth / precessWidth * 100);
					desireWidth = 0;
					break;
				} else
					desireWidth -= precessWidth;
				lastLargeChange += LogicalDefaultItemWidth;
			}
			// The groups ran out before the viewport was filled. The offset moves to the last
			// position that still fills the viewport, or to 0 with LargeChange spanning everything
			// when all groups fit.
			if (desireWidth > 0) {
				lastLargeChange = CalculateScrollViewportWidthAtRight();
				int offsetAtRight = LogicalDefaultItemWidth * GetTotalItemCount() - lastLargeChange;
				if (offsetAtRight < 0) {
					ResourceScrollOffset = 0;
					lastLargeChange = LogicalDefaultItemWidth * GetTotalItemCount();
				} else
					ResourceScrollOffset = offsetAtRight;
			}
			Maximum = LogicalDefaultItemWidth * GetTotalItemCount() - 1;
			SmallChange = 1;
			LargeChange = lastLargeChange;
			UpdateScrollBar(scrollBar);
			Valid = true;
		}
		void UpdateScrollBar(ScrollBarBase scrollBar) {
			if (scrollBar == null)
				return;
			// EndUpdate sits in finally, so it runs even when a setter throws.
			scrollBar.BeginUpdate();
			try {
				scrollBar.LargeChange = LargeChange;
				scrollBar.Value = ResourceScrollOffset;
			}
			finally {
				scrollBar.EndUpdate();
			}
		}
		public int CalculatePaintOffset() {
			var viewInfo = GetViewInfo();
			// The shift is the sum of full group widths from ActualFirstVisibleResourceIndex up to
			// the group under the offset. The visible fraction of that group is added, rounded up.
			int logicFirstVisibleIndex = ResourceScrollOffset / LogicalDefaultItemWidth;
			if (GetContainerByIndex(logicFirstVisibleIndex) == null)
				return 0;
			int logicLastVisibleIndex = ResourceScrollOffset / LogicalDefaultItemWidth;
			int offset = 0;
			for (int i = View.ActualFirstVisibleResourceIndex; i < logicLastVisibleIndex; i++)
				offset += GetActualContainerWidth(i, 0);
			// First visible index 0, offset 150 and 200-pixel groups give 200 + ceil(200 × 0.5) =
			// 300.
			int lastOffset = offset + (int)Math.Ceiling(GetActualContainerWidth(logicFirstVisibleIndex) * CalculateMultiplier());
			if (lastOffset != 0) {
				int totalLength = 0;
				if (View.ActualGroupType != SchedulerGroupType.None) {
					for (int i = 0; i < View.FilteredResources.Count; i++)
						totalLength += GetActualContainerWidth(i, 0);
				} else
					totalLength += GetActualContainerWidth(0);
			   // Pins the viewport's right edge to the content end in two cases: when the shift
			   // overshoots, and when offset plus LargeChange already equals the full logical
			   // range.
			   if (lastOffset + GetViewPortWidth() > totalLength || LargeChange + ResourceScrollOffset == LogicalDefaultItemWidth * GetTotalItemCount())
				lastOffset = totalLength - GetViewPortWidth();
			}
			if (!View.Control.IsRightToLeft)
				return lastOffset;
			return -lastOffset;
		}
		internal double CalculateMultiplier() {
			// 150 gives 0.5.
			return (ResourceScrollOffset % LogicalDefaultItemWidth) / (double)100;
		}
		public void SetFirstVisibleResourceIndex(int firstVisibleResourceIndex) {
			UpdateState(View.FirstVisibleResourceIndex * LogicalDefaultItemWidth);
		}
		public void BeginResourceScroll(GraphicsCache cache) {
			ScrollMatrix = cache.CreateMatrix(1, 0, 0, 1, -CalculatePaintOffset(), 0);
			ViewPortBounds = GetViewInfo().CalculateResourceScrollAreaBounds();
		}
		public ScrollContainerModifier ApplyScrollModifier(GraphicsCache cache) {
			ScrollContainerModifier modifier = new ScrollContainerModifier(cache, ScrollMatrix, ViewPortBounds);
			return modifier;
		}
		public void EndResourceScroll() {
			if (Clipper != null) {
				Clipper.Dispose();
				Clipper = null;
			}
			if (ScrollMatrix != null) {
				ScrollMatrix.Dispose();
				ScrollMatrix = null;
			}
		}
		int GetMinContainerWidth() {
			// Used only to estimate visible indices: the column width, or 20 when ColumnWidth is
			// zero.
			int columnWidth = View.ColumnWidth;
			if (columnWidth != 0)
				return columnWidth;
			else
				return CalculateMinResourceHeadersWidth();
		}
		int CalculateMinResourceHeadersWidth() {
			int defaultVData = 20;
			return defaultVData;
		}
		void UpdateStateCore(int logicalScrollOffset) {
			ResourceScrollOffset = logicalScrollOffset;
			int totalCount = GetTotalItemCount();
			UpdateFirstLastVisibleIndices();
			SmallChange = 1;
			Maximum = LogicalDefaultItemWidth * totalCount - 1;
			// The offset is stored unclamped; clamping and LargeChange come from
			// EnsureScrollBarValid on the next range read.
			Valid = false;
		}
		void UpdateFirstLastVisibleIndices(int delta = 0) {
			int minHeaderWidth = GetMinContainerWidth();
			int viewPortWidth = View.Control.ClientBounds.Width;
			int totalCount = this.GetTotalItemCount();
			// Client 500, minimum 100 and 10 groups give at most 5 visible; offset 150 then yields
			// first 1.5 and last min(6.5, 9) = 6.5.
			double maxVisibleItemCount = Math.Min((double)viewPortWidth / (double)minHeaderWidth, totalCount);
			int sanitizedScrollOffset = ResourceScrollOffset - delta;
			// Caps the first index so the estimated run fits: with 4 groups and room for 5 it
			// becomes 0.
			FirstVisibleIndex = Math.Min((double)sanitizedScrollOffset / (double)DayViewResourceScrollManagerAutoWidth.LogicalDefaultItemWidth, totalCount - maxVisibleItemCount);
			LastVisibleIndex = Math.Min(FirstVisibleIndex + (double)viewPortWidth / minHeaderWidth, totalCount - 1);
		}
		int GetGroupSeparatorWidth() {
			if (View.ActualGroupType == SchedulerGroupType.None)
				return 0;
			var viewInfoCache = View.ViewInfoUICache;
			// The overlap is added to both the cached and the fallback separator width.
			var headerWidth = viewInfoCache?.GetVerticalGroupSeparatorWidth(View) + VerticalOverlap;
			return headerWidth ?? View.GroupSeparatorWidth + VerticalOverlap;
		}
		int GetActualContainerWidth(int index, int defaultWidth = -1) {
			int width = defaultWidth;
			var viewInfo = GetViewInfo();
			// Ungrouped views ignore the index and return the width of all containers. Otherwise
			// this is the group's container width plus a separator, except after the last group. A
			// missing group returns defaultWidth, -1 unless given.
			if (View.ActualGroupType == SchedulerGroupType.None)
				return viewInfo.CellContainers.Sum(x => x.Bounds.Width);
			int groupWidth = (index == GetTotalItemCount() - 1) ? 0 : GetGroupSeparatorWidth();
			IEnumerable<SchedulerViewCellContainer> containers;
			if (View.FilteredResourceCategories?.Count > 0) {
				var category = index < View.FilteredResourceCategories.Count && index >= 0 ? View.FilteredResourceCategories[index] : null;
				if (category == null)
					return width;
				var cons = viewInfo.CellContainers.Where(x => x.ResourceCategory == category);
				if (cons.Any())
					return cons.Sum(x => x.Bounds.Width) + groupWidth;
				return width;
			} else {
				var resource = index < View.FilteredResources.Count && index >= 0 ? View.FilteredResources[index] : null;
				if (resource == null)
					return width;
				containers = viewInfo.CellContainers.Where(x => x.Resource == resource);
				if (containers.Any())
					return containers.Sum(x => x.Bounds.Width) + groupWidth;
				return width;
			}
		}
		int GetViewPortWidth() {
			var viewInfo = GetViewInfo();
			if (viewInfo == null)
				return View.Control.ClientBounds.Width;
			return viewInfo.CalculateResourceScrollAreaBounds().Width;
		}
		int CalculateScrollViewportWidthAtRight() {
			int totalCount = GetTotalItemCount();
			int index = totalCount - 1;
			// Walks leftwards from the last group, adding 100 per group that fits and a rounded
			// fraction of the first that doesn't. Viewport 500, a 300-pixel last group and a
			// 400-pixel one before it give 100 + round(100 × 200 / 400) = 150.
			int desireWidth = GetViewPortWidth();
			int extendLength = 0;
			while (desireWidth > 0) {
				int precessWidth = GetActualContainerWidth(index);
				if (precessWidth == -1)
					break;
				if (desireWidth < precessWidth) {
					int extendPart = (int)Math.Round(100.0 * desireWidth / precessWidth);
					extendLength += extendPart;
					break;
				}
				extendLength += DayViewResourceScrollManagerAutoWidth.LogicalDefaultItemWidth;
				desireWidth -= precessWidth;
				index--;
			}
			return Math.Max(0, extendLength);
		}
		int GetTotalItemCount() {
			if (View.ActualGroupType == SchedulerGroupType.None)
				return 1;
			if (View.FilteredResourceCategories.Count > 0)
				return View.FilteredResourceCategories.Count;
			return View.FilteredResources.Count;
		}
		DayViewInfo GetViewInfo() {
			return View.ViewInfo;
		}
		#region Implementation of IPerPixelScrollInfo
		Point IPerPixelScrollInfo.PointToScrollPoint(Point point) {
			return new Point(CalculatePaintOffset() + point.X, point.Y);
		}
		Point IPerPixelScrollInfo.PointFromScrollPoint(Point point) {
			return new Point(-CalculatePaintOffset() + point.X, point.Y);
		}
		Point IPerPixelScrollInfo.GetOffsetPoint() {
			return new Point(-this.CalculatePaintOffset(), 0);
		}
		SchedulerViewCellContainer GetContainerByIndex(double indexFactor) {
			int x = (int)indexFactor;
			// Ungrouped views index CellContainers directly; grouped views give null for
			// out-of-range indices.
			if (View.ActualGroupType == SchedulerGroupType.None)
				return View.ViewInfo.CellContainers[x];
			if (View.FilteredResourceCategories?.Count > 0) {
				var category = x < View.FilteredResourceCategories.Count && x >= 0 ? View.FilteredResourceCategories[x] : null;
				if (category == null)
					return null;
				return View.ViewInfo.CellContainers.Find(f => f.ResourceCategory?.Id == category.Id);
			} else {
				var resource = x < View.FilteredResources.Count && x >= 0 ? View.FilteredResources[x] : null;
				if (resource == null)
					return null;
				return View.ViewInfo.CellContainers.Find(f => f.Resource == resource);
			}
		}
		#endregion
		/// <summary>
		/// Returns the category's position, or the resource's when no categories are filtered;
		/// EnsureBoundsVisible rejects negative results.
		/// </summary>
		internal int GetIndexByContainer(SchedulerViewCellContainer container) {
			if (View.FilteredResourceCategories?.Count > 0) {
				var category = container.ResourceCategory;
				return View.FilteredResourceCategories.IndexOf(category);
			} else {
				var resource = container.Resource;
				return View.FilteredResources.IndexOf(resource);
			}
		}
	}
	#endregion
}
