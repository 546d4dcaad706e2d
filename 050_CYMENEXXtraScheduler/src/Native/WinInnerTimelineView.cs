/*
 * Windows inner timeline view that adds per-pixel resource scrolling and positions the view by
 * screen point. When per-pixel scrolling is on, a scroll manager built from the owning
 * TimelineView caps resources per page. The first visible resource index is shared with that
 * manager. When per-pixel scrolling is off, the manager is dropped.
 */
using CYMENEX.XtraScheduler.Printing;

namespace CYMENEX.XtraScheduler.Native {
	using System;
	using CYMENEX.XtraScheduler.Drawing;
	using System.Drawing;
	using CYMENEX.XtraScheduler.Drawing.Internal;

	#region WinInnerTimelineView

	public class WinInnerTimelineView : InnerTimelineView {
		public WinInnerTimelineView(IInnerSchedulerViewOwner owner, ITimelineViewProperties properties) : base(owner, properties) {
		}

		internal int LastVisibleResourceIndex { get; set; }

		internal IResourceScrollManager ResourcePerPixelScrollManager { get; set; }

		protected override bool IsSupportResourcePerPixelScrolling { get { return TimelineView.IsPerPixelScroll(); } }
		TimelineView TimelineView { get { return (TimelineView)Owner; } }

		protected internal override void SetFirstVisibleResourceIndexCore(int value) {
			// The base class stores the index first, then the manager receives the same value so
			// both agree.
			base.SetFirstVisibleResourceIndexCore(value);
			if (ResourcePerPixelScrollManager != null)
				ResourcePerPixelScrollManager.SetFirstVisibleResourceIndex(value);
		}

		internal override int ActualResourcesPerPage {
			get {
				if (!TimelineView.IsPerPixelScroll())
					return base.ActualResourcesPerPage;
				if (ResourcePerPixelScrollManager == null)
					UpdateResourcePerPixelScrollManager();
				// Example: the manager reports 12 fitting rows but only 8 are filtered, so 8 is
				// returned.
				int maxCount = Owner?.FilteredCategoryCount ?? FilteredResources.Count;
				return Math.Min(ResourcePerPixelScrollManager.VisibleResourceCount, maxCount);
			}
		}

		internal void UpdateResourcePerPixelScrollManager() {
			if (!TimelineView.IsPerPixelScroll()) {
				ResourcePerPixelScrollManager = null;
				return;
			}
			ResourcePerPixelScrollManager = ResourceScrollManagerFactory.Create(TimelineView);
		}
		internal override void UpdateResourceScrollManagerVisibleIndexes() {
			if (ResourcePerPixelScrollManager == null)
				UpdateResourcePerPixelScrollManager();
			if (ResourcePerPixelScrollManager != null)
				ResourcePerPixelScrollManager.UpdateVisibleResourceIndices(x => {
					SetFirstVisibleResourceIndexCore(x);
				});
		}

		protected internal override DateTime GetActualDate(ISchedulerHitInfo hitInfo, Point point) {
			SchedulerHitInfo hitInfoCore = (SchedulerHitInfo)hitInfo;
			if (hitInfoCore == null)
				return hitInfo.FindFirstLayoutHitInfo().ViewInfo.Interval.Start;

			// Converts the point's position inside the first layout cell's bounds into a time
			// within that cell's interval.
			return TimelineView.ViewInfo.CalculateActualTime(hitInfoCore.FindFirstLayoutHitInfo().ViewInfo.Bounds, hitInfoCore.FindFirstLayoutHitInfo().ViewInfo.Interval, point);
		}
		

		protected internal override void AlignIntervalByDate(DateTime date, Point point) {
			TimeScale timeScale = ((TimeScaleIntervalCollection)InnerVisibleIntervals).Scale;
			DateTime floored = timeScale.Floor(date);
			int step = timeScale.Width;
			// Example: step 50, first cell X 10, point.X 135 gives delta (135-10)/50 = 2; a point
			// left of the first cell gives zero or less, so the loop is skipped.
			int calculatedX = TimelineView.ViewInfo.CellContainers[0].Cells[0].Bounds.X, delta = (point.X - calculatedX) / step;
			DateTime dt = floored;
			for (int i = 0; i < delta; i++) {
				dt = timeScale.GetPrevDate(dt);
				// Hidden scale dates are skipped, so each step counts one visible cell.
				while (!timeScale.IsDateVisible(dt))
					dt = timeScale.GetPrevDate(dt);
			}
			// Starting delta visible cells earlier places the floored date under the point.
			TimelineView.Control.Start = dt;
		}

		protected internal override void PopulateVisibleIntervalsCore(DateTime date) {
			TimelineVisibleIntervalCalculator t = new TimelineVisibleIntervalCalculator(TimelineView, date);
			t.PopulateVisibleIntervals((TimeScaleIntervalCollection)InnerVisibleIntervals);
		}

	}
	#endregion
}
