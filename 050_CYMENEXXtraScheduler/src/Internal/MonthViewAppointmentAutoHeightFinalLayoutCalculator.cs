/*
 * Lays out month view appointments whose height follows their content, stacking them inside each
 * cell container. Appointments may first be split into ordered groups and sorted through the
 * control's custom group and sort events. Each group is then placed in a busy-position table,
 * starting below the previous group. Each appointment's height is measured from its content, and
 * it takes the first free vertical slot across its interval. Appointments that do not fit their
 * cell are counted for the "more" button, and those that would overlap the button are shrunk or
 * hidden. Cancellation disposes all partial results and returns an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
	internal class MonthViewAppointmentAutoHeightFinalLayoutCalculator : MonthViewAppointmentFinalLayoutCalculator {
		public MonthViewAppointmentAutoHeightFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) : base(viewInfo, cache) { }
		protected override bool StretchAppointments { get { return false; } }
		protected override int AppointmentMinHeight { get { return MonthView.AppointmentDisplayOptions.AppointmentMinHeight; } }
		protected override int AppointmentMaxHeight { get { return MonthView.AppointmentDisplayOptions.AppointmentMaxHeight; } }
		/// <summary>
		/// An empty input returns an empty collection and leaves the container's per-cell arrays
		/// untouched. A per-cell maximum position of -1 means no appointment has been cut off in
		/// that cell yet.
		/// </summary>
		protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
			AppointmentViewInfoCollection collection = new AppointmentViewInfoCollection();
			if(appointmentLayoutInfoCollection.Count == 0)
				return collection;
			cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat<double>(-1, cellContainer.Cells.Count).ToArray();
			List<AppointmentViewInfoLayoutInfoPair> intersectedAppointmentPairs = null;
			// The invisible counts and the list of appointments that overlap the "more" button
			// exist only when the button shows numbers; otherwise the list stays null and the
			// ?.Add below skips it.
			if(ViewInfo.ShowNumbersInMoreButtons) {
				cellContainer.InvisibleAppointmentCountByCells = new int[cellContainer.Cells.Count];
				intersectedAppointmentPairs = new List<AppointmentViewInfoLayoutInfoPair>();
			}
			CellContainerLayoutInfo cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
			IList<AppointmentLayoutInfoCollection> appointmentLayoutInfoCollections = CalculateCustomAppointmentCollection(appointmentLayoutInfoCollection);
			int minBusyPosition = 0;
			// The busy table is always built from the dates of the whole input, not only the
			// current group. It starts at minBusyPosition, so with two groups where the first
			// reaches position 80, the second group is stacked from 80 downward.
			foreach (AppointmentLayoutInfoCollection currentAppointmentLayoutInfoCollection in appointmentLayoutInfoCollections) {
				AppointmentPositionCollection busyTimes = new AppointmentPositionCollection(CreateViewInfosDateTimeCollection(
					appointmentLayoutInfoCollection, cellContainerLayoutInfo), minBusyPosition, false);
				foreach (AppointmentLayoutInfo appointmentInfo in currentAppointmentLayoutInfoCollection) {
					if(ViewInfo.CancellationToken.IsCancellationRequested) {
						collection.ForEach(x => x.Dispose());
						return new AppointmentViewInfoCollection();
					}
					bool canShowIntersectResolver;
					var viewInfo = CreateAppointmentViewInfo(appointmentInfo, cellContainerLayoutInfo, busyTimes, out canShowIntersectResolver);
					// A null result means the appointment did not fit its cell and no scroll bar
					// will reveal it, so it gets no view info.
					if(viewInfo == null)
						continue;
					if(canShowIntersectResolver)
						intersectedAppointmentPairs?.Add(new AppointmentViewInfoLayoutInfoPair(viewInfo, appointmentInfo));
					ContentCalculator.CalculateViewInfoBounds(viewInfo);
					ContentCalculator.RecalcInnerBounds(viewInfo);
					ContentCalculator.CalculateFinalContentLayout(GetActualGraphicsCache(), viewInfo);
					collection.Add(viewInfo);
				}
				minBusyPosition = busyTimes.MaxPosition;
			}
			if(ViewInfo.CancellationToken.IsCancellationRequested) {
				collection.ForEach(x => x.Dispose());
				return new AppointmentViewInfoCollection();
			}
			HideAppointmentsIntersectedWithMoreButtons(intersectedAppointmentPairs, cellContainerLayoutInfo);
			return collection;
		}
		/// <summary>
		/// The room left above the "more" button is measured in cell-relative coordinates. With a
		/// cell height of 100, an appointment top 60 below the cell's content start, a button
		/// height of 16, spacing of 2 and bottom padding of 2, 20 pixels remain. If that is less
		/// than the appointment height, the base class hides the appointment; otherwise it is
		/// shrunk to fit and its content is laid out again.
		/// </summary>
		protected override void HideAppointmentIntersectedWithMoreButton(SchedulerViewCellContainer cellContainer, AppointmentViewInfoLayoutInfoPair layoutPair) {
			var appointmentLayout = layoutPair.LayoutInfo;
			var viewInfo = layoutPair.ViewInfo;
			Rectangle cellBounds = cellContainer.Cells[appointmentLayout.StartCellIndex].ContentBounds;
			int appointmentVerticalOffset = GetAppointmentVerticalOffset(cellBounds);
			int appointmentOffset = viewInfo.Bounds.Top - appointmentVerticalOffset;
			int intersectedAppointmentHeight = cellBounds.Height - appointmentOffset - MoreButtonHeight - Painter.VerticalInterspacing - Painter.BottomPadding;
			if(intersectedAppointmentHeight < AppointmentViewInfoHeight) {
				base.HideAppointmentIntersectedWithMoreButton(cellContainer, layoutPair);
				return;
			}
			viewInfo.Bounds = viewInfo.Bounds.WithHeight(Math.Max(AppointmentViewInfoHeight, intersectedAppointmentHeight));
			ContentCalculator.CalculateViewInfoBounds(viewInfo);
			ContentCalculator.RecalcInnerBounds(viewInfo);
			ContentCalculator.CalculateFinalContentLayout(GetActualGraphicsCache(), viewInfo);
		}
		/// <summary>
		/// With grouping, one reused event args object is filled for each appointment, and the
		/// appointments are collected by the group key it returns. The groups come back in
		/// ascending key order. Without grouping, the whole input forms a single group. Sorting,
		/// when requested, runs inside each group separately.
		/// </summary>
		IList<AppointmentLayoutInfoCollection> CalculateCustomAppointmentCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection) {
			IList<AppointmentLayoutInfoCollection> appointmentLayoutInfoCollections = new List<AppointmentLayoutInfoCollection>();
			ISupportCustomAppointmentLayout customAppointmentLayout = ViewInfo.View.Control;
			if(customAppointmentLayout != null && customAppointmentLayout.ShouldRaiseCustomAppointmentGroup()) {
				IDictionary<object, AppointmentLayoutInfoCollection> countGroupProperty = new Dictionary<object, AppointmentLayoutInfoCollection>();
				CustomAppointmentGroupEventArgs customAppointmentGroupArgs = new CustomAppointmentGroupEventArgs(null);
				foreach (IAppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
					customAppointmentGroupArgs.SetValues(appointmentLayoutInfo);
					customAppointmentLayout.RaiseCustomAppointmentGroup(customAppointmentGroupArgs);
					int groupKey = customAppointmentGroupArgs.GroupKey;
					if(!countGroupProperty.ContainsKey(groupKey))
						countGroupProperty.Add(groupKey, new AppointmentLayoutInfoCollection());
					countGroupProperty[groupKey].Add(appointmentLayoutInfo);
				}
				countGroupProperty.OrderBy(x => x.Key).ToList().ForEach(x => appointmentLayoutInfoCollections.Add(x.Value));
			} else
				appointmentLayoutInfoCollections.Add(appointmentLayoutInfoCollection);
			if(customAppointmentLayout != null && customAppointmentLayout.ShouldRaiseCustomAppointmentSort()) {
				var comparer = new CustomAppointmentComparer(customAppointmentLayout);
				foreach (AppointmentLayoutInfoCollection layoutInfoCollection in appointmentLayoutInfoCollections)
					layoutInfoCollection.Sort(comparer);
			}
			return appointmentLayoutInfoCollections;
		}
		/// <summary>
		/// Each appointment adds both its start and its end, and the list is sorted ascending with
		/// duplicates kept. Two appointments therefore always give four entries.
		/// </summary>
		protected virtual DateTimeCollection CreateViewInfosDateTimeCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
			int count = appointmentLayoutInfoCollection.Count;
			DateTimeCollection dates = new DateTimeCollection();
			for (int i = 0; i < count; i++) {
				IAppointmentLayoutInfo info = appointmentLayoutInfoCollection[i];
				dates.Add(info.Start);
				dates.Add(info.End);
			}
			dates.Sort(Comparer<DateTime>.Default);
			return dates;
		}
		/// <summary>
		/// On entry, Bounds.Top is still relative to the cell. If less than one appointment height
		/// remains below it, the slot is reserved anyway so that later appointments stack
		/// consistently, and the cut-off is recorded for the "more" button.
		/// </summary>
		protected virtual AppointmentViewInfo CreateAppointmentViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes, out bool canIntersectWithMoreButton) {
			canIntersectWithMoreButton = false;
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			AppointmentViewInfo viewInfo = CreateViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes);
			Rectangle cellBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
			if((cellBounds.Height - viewInfo.Bounds.Top) < AppointmentViewInfoHeight) {
				busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
				CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo, viewInfo.Bounds.Top);
				CalculatedInvisibleAppointmentCountByCells(cellContainer, appointmentLayoutInfo);
				if(!ViewInfo.ShouldShowContainerScrollBar())
					return null;
			}
			// The height is clipped to the room left in the cell after padding. The flag is set
			// when the bottom would reach into the "more" button area: for example, a cell of 100,
			// a top of 70 and a button of 16 leave 14, which is less than a height of 20.
			int height = Math.Min(viewInfo.Bounds.Height, cellBounds.Height - Painter.TopPadding - Painter.BottomPadding - viewInfo.Bounds.Top);
			if(cellBounds.Height - viewInfo.Bounds.Top - MoreButtonHeight < height)
				canIntersectWithMoreButton = true;
			// The reserved slot includes the AppointmentOffset gap below the bounds. Only after
			// that are the bounds moved to absolute coordinates by adding the cell top and the top
			// padding.
			busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
			int appointmentOffset = GetAppointmentVerticalOffset(cellBounds);
			viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, viewInfo.Bounds.Top + appointmentOffset, viewInfo.Bounds.Width, height);
			return viewInfo;
		}
		protected int GetAppointmentVerticalOffset(Rectangle cellBounds) {
			return cellBounds.Top + Painter.TopPadding;
		}
		/// <summary>
		/// The height is the content height plus the frame height, raised to the minimum and, only
		/// when the maximum is positive, capped by it. For example, content 30 plus frame 4 gives
		/// 34; with a minimum of 20 and a maximum of 0 it stays 34, and with a maximum of 25 it
		/// becomes 25. FindFreePosition then picks a top that is free over the whole interval for
		/// that height.
		/// </summary>
		internal AppointmentViewInfo CreateViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes) {
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo.Appointment, ViewInfo.TimeZoneHelper);
			viewInfo.Interval.Start = appointmentLayoutInfo.Start;
			viewInfo.Interval.End = appointmentLayoutInfo.End;
			viewInfo.Resource = appointmentLayoutInfo.Resource;
			viewInfo.ScrollContainer = cellContainer;
			CalculateViewInfoBorders(appointmentLayoutInfo, viewInfo);
			viewInfo.Bounds = CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
			CalculateViewInfoProperties(viewInfo);
			ContentCalculator.CalculatePreliminaryContentLayout(GetActualGraphicsCache(), viewInfo);
			int calculatedHeight = Math.Max(AppointmentMinHeight, CalculateViewInfoContentHeight(viewInfo) + CalculateViewInfoFrameHeight(viewInfo));
			if(AppointmentMaxHeight > 0)
				calculatedHeight = Math.Min(AppointmentMaxHeight, calculatedHeight);
			int busyPosition = busyTimes.FindFreePosition(viewInfo.Interval.Start, viewInfo.Interval.End, calculatedHeight);
			viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, busyPosition, viewInfo.Bounds.Width, calculatedHeight);
			return viewInfo;
		}
		/// <summary>
		/// The height argument is Int32.MaxValue minus Y, the largest value that keeps Y plus
		/// height from overflowing. CreateViewInfo replaces this height with the calculated one
		/// afterwards.
		/// </summary>
		protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			Rectangle viewInfoBounds = base.CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
			return RectUtils.GetTopSideRect(viewInfoBounds, Int32.MaxValue - viewInfoBounds.Y);
		}
	}
}
