/*
 * Tracks a pixel-based horizontal scroll position across the day view's resource or category
 * groups, giving each group the same width. UpdateState clamps the offset, recomputes fractional
 * first and last visible indices and the scroll-bar range, and marks the state valid.
 * UpdateVisibleResourceIndices clears that flag, so the range getters recompute on their next
 * read. Painting brackets drawing between BeginResourceScroll, which builds a translation matrix
 * from the paint offset, and EndResourceScroll, which disposes it. State updates and index
 * callbacks run through the same locker that DoPixelFirstOperation holds.
 */
using System;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	#region DayViewResourceScrollManager
	internal class DayViewResourceScrollManager : IResourceScrollManager, IPerPixelScrollInfo {
		int maximum, largeChange, smallChange;
		public DayViewResourceScrollManager(DayView view) {
			View = view;
		}
		/// <summary>
		/// UpdateState and UpdateVisibleResourceIndices run their work through
		/// DoLockedActionIfNotLocked on this locker, which DoPixelFirstOperation holds while its
		/// action runs.
		/// </summary>
		SchedulerLocker SetFirstVisibleResourceIndexLocker { get; set; } = new SchedulerLocker();
		public IDxMatrix ScrollMatrix { get; set; }
		/// <summary>
		/// Offset divided by container width; offset 730 with 310-pixel containers gives 2.35.
		/// </summary>
		public double FirstVisibleIndex { get; private set; }
		public double LastVisibleIndex { get; private set; }
		/// <summary>
		/// Counts the groups touched by the visible span: first 2.35 and last 3.96 give 4 - 2 = 2.
		/// </summary>
		public int VisibleResourceCount { get { return (int)(Math.Ceiling(LastVisibleIndex) - Math.Floor(FirstVisibleIndex)); } }
		public int ResourceScrollOffset { get; set; }
		public int Maximum {
			get {
				// Recomputes from the current offset when Valid has been cleared; LargeChange and
				// SmallChange do the same.
				if (!Valid)
					UpdateState(ResourceScrollOffset);
				return maximum;
			}
			private set {
				maximum = value;
			}
		}
		public int LargeChange {
			get {
				if (!Valid)
					UpdateState(ResourceScrollOffset);
				return largeChange;
			}
			private set {
				largeChange = value;
			}
		}
		public int SmallChange {
			get {
				if (!Valid)
					UpdateState(ResourceScrollOffset);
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
		public void EnsureScrollBarValid(ScrollBarBase scrollBar) {
			// Calls the core update directly, bypassing the locker, so the scroll bar receives
			// current values.
			UpdateStateCore(ResourceScrollOffset);
			if (scrollBar != null) {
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
		public void UpdateVisibleResourceIndices(Action<int> setFirstVisibleResourceIndex) {
			// Clears Valid so the next range read recalculates, then reports the truncated first
			// index to the callback.
			Valid = false;
			UpdateFirstLastVisibleIndices();
			SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => setFirstVisibleResourceIndex.Invoke((int)this.FirstVisibleIndex));
		}
		public void UpdateState(int scrollOffset) {
			SetFirstVisibleResourceIndexLocker.DoLockedActionIfNotLocked(() => UpdateStateCore(scrollOffset));
		}
		public int CalculatePaintOffset() {
			int firstVisibleIndex = (int)this.FirstVisibleIndex;
			// Pixel remainder inside the first visible group: offset 730, first index 2 and width
			// 310 give 730 - 620 = 110; negated for right-to-left layout.
			int offset = (ResourceScrollOffset - firstVisibleIndex * GetDefaultContainerWidth());
			if (!View.Control.IsRightToLeft)
				return offset;
			return -offset;
		}
		public void SetFirstVisibleResourceIndex(int firstVisibleResourceIndex) {
			UpdateState(View.FirstVisibleResourceIndex * GetDefaultContainerWidth());
		}
		public void BeginResourceScroll(GraphicsCache cache) {
			// The matrix and viewport bounds stay set until EndResourceScroll disposes the matrix,
			// so ApplyScrollModifier belongs between the two calls.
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
		public bool EnsureBoundsVisible(Rectangle bounds) {
			int firstVisible = (int)FirstVisibleIndex;
			var firstContainer = GetContainerByIndex(firstVisible);
			int offset = firstContainer == null ? 0 : firstContainer.Bounds.Left;
			// Converts bounds into offset space: measures from the first visible container's left
			// edge and adds that group's start. It then scrolls just enough to show the left edge,
			// or else the right edge less one separator. Only ResourceScrollOffset changes;
			// indices and range are refreshed later by UpdateState.
			int boundsleft = bounds.Left - offset + firstVisible * GetDefaultContainerWidth();
			int boundsRight = bounds.Right - offset + firstVisible * GetDefaultContainerWidth() - GetGroupSeparatorWidth();
			int viewPortWidth = GetViewPortWidth();
			if (boundsleft < ResourceScrollOffset) {
				ResourceScrollOffset = boundsleft;
				return true;
			}
			if (boundsRight > ResourceScrollOffset + viewPortWidth) {
				ResourceScrollOffset = boundsRight - viewPortWidth;
				return true;
			}			
			return false;
		}
		public void Initialize() {
			UpdateState(View.FirstVisibleResourceIndex * GetDefaultContainerWidth());
		}
		public float CalcExactlyFirstVisibleIndex() {
			int viewportWidth = GetViewPortWidth();
			int containerWidth = GetDefaultContainerWidth();
			int totalWidth = CalculateTotalContainerWidth();
			int sanitizedScrollOffset = ResourceScrollOffset;
			if (sanitizedScrollOffset + viewportWidth > totalWidth)
				sanitizedScrollOffset = Math.Max(0, totalWidth - viewportWidth);
			return (float)sanitizedScrollOffset / containerWidth;
		}
		public int CalcExactlyMaxResourceScrollOffset() {
			int totalWidth = CalculateTotalContainerWidth();
			// Negative when all groups fit in the viewport.
			return totalWidth - GetViewPortWidth();
		}
		void UpdateFirstLastVisibleIndices(int delta = 0) {
			int viewPortWidth = View.Control.ClientBounds.Width;
			int containerWidth = GetDefaultContainerWidth();
			int totalWidth = this.CalculateTotalContainerWidth();
			int sanitizedScrollOffset = ResourceScrollOffset - delta;
			// Keeps the viewport inside the content: total 1230 and viewport 500 turn offset 900
			// into 730. Content narrower than the viewport clamps the offset to 0.
			if (sanitizedScrollOffset + viewPortWidth > totalWidth)
				sanitizedScrollOffset = Math.Max(0, totalWidth - viewPortWidth);
			double firstVisibleIndex = (double)sanitizedScrollOffset / containerWidth;
			FirstVisibleIndex = firstVisibleIndex;
			LastVisibleIndex = Math.Min(firstVisibleIndex + (double)viewPortWidth / containerWidth, GetTotalItemCount());
		}
		void UpdateStateCore(int scrollOffset) {
			ResourceScrollOffset = scrollOffset;
			Valid = true;
			int viewPortWidth = GetViewPortWidth();
			int totalWidth = this.CalculateTotalContainerWidth();
			if (scrollOffset + viewPortWidth > totalWidth)
				ResourceScrollOffset = scrollOffset = Math.Max(0, totalWidth - viewPortWidth);
			int delta = 0;
			int width = View.Control.ClientBounds.Width;
			// When the client area is wider than the scroll area, the offset may run past total
			// minus client width. Delta is that excess, and it shifts the index calculation back
			// while ResourceScrollOffset keeps the clamped value.
			if (scrollOffset > totalWidth - width && totalWidth > width)
				delta = scrollOffset - (totalWidth - width);
			UpdateFirstLastVisibleIndices(delta);
			Maximum = totalWidth - 1;
			SmallChange = View.ScaleDPI.ScaleHorizontal(10);
			// LargeChange is the viewport width, capped at the whole content width.
			LargeChange = Math.Min(viewPortWidth, Maximum + 1);
			Valid = true;
		}
		int CalculateTotalContainerWidth() {
			// Separators sit only between groups, so one is subtracted: 4 groups of 310 give 1230.
			return GetTotalItemCount() * GetDefaultContainerWidth() - GetGroupSeparatorWidth();
		}
		int GetDefaultContainerWidth() {
			// Column width times visible interval count plus separator, e.g. 100 × 3 + 10 = 310.
			return View.ColumnWidth * View.GetVisibleIntervals().Count + GetGroupSeparatorWidth();
		}
		int GetGroupSeparatorWidth() {
			if (View.ActualGroupType == SchedulerGroupType.None)
				return 0;
			var viewInfoCache = View.ViewInfoUICache;
			// Uses the cached separator width, or the view's GroupSeparatorWidth when that is
			// null.
			return viewInfoCache?.GetVerticalGroupSeparatorWidth(View) ?? View.GroupSeparatorWidth;
		}
		int GetViewPortWidth() {
			var viewInfo = GetViewInfo();
			// Until the final layout is valid, the whole view width is used.
			if (!(viewInfo?.IsFinalLayoutValid ?? false))
				return View.Control.ViewBounds.Width;
			return viewInfo.CalculateResourceScrollAreaBounds().Width;
		}
		int GetTotalItemCount() {
			// An ungrouped view scrolls a single group; filtered categories take precedence over
			// resources.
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
			// Adds the paint offset to map into scrolled coordinates; PointFromScrollPoint
			// subtracts it to map back.
			return new Point(point.X + CalculatePaintOffset(), point.Y);
		}
		Point IPerPixelScrollInfo.PointFromScrollPoint(Point point) {
			return new Point(point.X - CalculatePaintOffset(), point.Y);
		}
		Point IPerPixelScrollInfo.GetOffsetPoint() {
			return new Point(-this.CalculatePaintOffset(), 0);
		}
		internal SchedulerViewCellContainer GetContainerByIndex(double indexFactor) {
			// Truncates the fractional index; out-of-range indices give null.
			int x = (int)indexFactor;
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
	}
	#endregion
}
