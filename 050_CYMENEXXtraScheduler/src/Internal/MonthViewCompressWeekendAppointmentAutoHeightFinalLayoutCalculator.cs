/*
 * Auto-height month layout for weeks whose weekend is compressed into a shared cell. Layout
 * boundaries gain the end of the week's first Friday cell, and each appointment view info is
 * checked against the space left in its start and end cells. An appointment with no room below its
 * top is recorded as busy and dropped unless the container shows a scroll bar; one that only
 * overflows its end cell is shortened by one cell and rebuilt. Surviving view infos have their
 * heights clamped to the start cell and are then shifted by the cell's vertical offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
	#region MonthViewCompressWeekendAppointmentAutoHeightFinalLayoutCalculator
	internal class MonthViewCompressWeekendAppointmentAutoHeightFinalLayoutCalculator : MonthViewAppointmentAutoHeightFinalLayoutCalculator {
		public MonthViewCompressWeekendAppointmentAutoHeightFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) : base(viewInfo, cache) {
		}
		/// <summary>
		/// Adds the end of the first cell that starts on a Friday as an extra boundary; the break
		/// stops after that one cell, so at most one date is added.
		/// </summary>
		protected override DateTimeCollection CreateViewInfosDateTimeCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
			DateTimeCollection result = base.CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection, cellContainerLayoutInfo);
			SchedulerViewCellBaseCollection cells = cellContainerLayoutInfo.CellContainer.Cells;
			for(int i = 0; i < cells.Count; i++) {
				TimeInterval interval = cells[i].Interval;
				if(interval.Start.DayOfWeek == DayOfWeek.Friday) {
					result.Add(interval.End);
					break;
				}
			}
			// The appended date can fall anywhere in the list, so the collection is re-sorted to
			// keep boundaries ascending.
			result.Sort(Comparer<DateTime>.Default);
			return result;
		}
		/// <summary>
		/// Never reports an intersection with a More button: canIntersectWithMoreButton is always
		/// false here.
		/// </summary>
		protected override AppointmentViewInfo CreateAppointmentViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes, out bool canIntersectWithMoreButton) {
			canIntersectWithMoreButton = false;
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			AppointmentViewInfo viewInfo = CreateViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes);
			FitIntoCellResult fitted = CanFitIntoCells(appointmentLayoutInfo, viewInfo, cellContainerLayoutInfo);
			if(fitted == FitIntoCellResult.NotFitted) {
				// The appointment's span is still booked in busyTimes, through its bottom plus the
				// offset, so later appointments are stacked below it.
				busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
				CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo, viewInfo.Bounds.Top);
				// Without a container scroll bar an unfitting appointment is dropped and null is
				// returned; with one, layout goes on with the same view info.
				if(!ViewInfo.ShouldShowContainerScrollBar())
					return null;
			}
			if(fitted == FitIntoCellResult.Truncated) {
				// Records the appointment's top as the end cell's highest occupied position, used
				// later when placing More buttons.
				if(ShowMoreButtons)
					cellContainer.MaxAppointmentPositionByCells[appointmentLayoutInfo.EndCellIndex] = Math.Max(cellContainer.MaxAppointmentPositionByCells[appointmentLayoutInfo.EndCellIndex], viewInfo.Bounds.Top);
				// Truncated is only returned when start and end cells differ, so removing the last
				// cell leaves the end index at or after the start.
				AppointmentLayoutInfo truncated = CompressAppointmentLayoutInfo(appointmentLayoutInfo, cellContainerLayoutInfo);
				viewInfo = CreateViewInfo(truncated, cellContainerLayoutInfo, busyTimes);
			}
			Rectangle cellContentBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
			// Clamps the height to the content height left below the top; bounds here are still
			// cell-relative, and verticalOffset is added afterwards.
			int height = Math.Min(viewInfo.Bounds.Height, cellContentBounds.Height - Painter.TopPadding - Painter.BottomPadding - viewInfo.Bounds.Top);
			busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Top + height + AppointmentOffset));
			int verticalOffset = GetAppointmentVerticalOffset(cellContentBounds);
			viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, viewInfo.Bounds.Top + verticalOffset, viewInfo.Bounds.Width, height);
			return viewInfo;
		}
		/// <summary>
		/// Drops the last cell of the span and moves End to the end of the new last cell's
		/// interval, working on a clone so the caller's layout info is unchanged.
		/// </summary>
		AppointmentLayoutInfo CompressAppointmentLayoutInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			AppointmentLayoutInfo result = appointmentLayoutInfo.Clone();
			result.EndCellIndex--;
			result.End = cellContainerLayoutInfo.GetCellIntervalByIndex(result.EndCellIndex).End;
			return result;
		}
		/// <summary>
		/// Compares cell-relative bounds with cell content heights; with content height 100, top 85
		/// and appointment height 20, 15 &lt; 20 gives NotFitted.
		/// </summary>
		FitIntoCellResult CanFitIntoCells(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentViewInfo appViewInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			Rectangle startCellContentBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
			if(startCellContentBounds.Height - appViewInfo.Bounds.Top < AppointmentViewInfoHeight)
				return FitIntoCellResult.NotFitted;
			if(appointmentLayoutInfo.StartCellIndex == appointmentLayoutInfo.EndCellIndex)
				return FitIntoCellResult.Fitted;
			Rectangle endCellContentBounds = cellContainer.Cells[appointmentLayoutInfo.EndCellIndex].ContentBounds;
			// The end cell counts as fitted only when the appointment's bottom plus bottom padding
			// lies strictly inside its content height.
			if(appViewInfo.Bounds.Bottom + Painter.BottomPadding < endCellContentBounds.Height)
				return FitIntoCellResult.Fitted;
			return FitIntoCellResult.Truncated;
		}
	}
	#endregion
}
