/*
 * Lays out timeline appointments with auto height. In synchronous mode it first shifts the
 * appointment view infos and more buttons already held by each timeline container that has a
 * previous interval, then runs the base layout with timeline view infos and the timeline
 * intermediate calculator. Finished view infos replace each scroll container's collection under a
 * lock, and after the final pass the scroll bars are updated once the thread manager reports that
 * all running threads have finished.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.XtraScheduler.Drawing.Internal;
	using CYMENEX.XtraScheduler.Internal;

	public abstract class TimelineViewAppointmentAutoHeightLayoutCalculatorBase : HorizontalAppointmentAutoHeightLayoutCalculator {
		protected TimelineViewAppointmentAutoHeightLayoutCalculatorBase(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, CYMENEX.Utils.Drawing.GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
			}
		public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			TimelineViewInfo viewInfo = ViewInfo as TimelineViewInfo;
			// Shifting is skipped when async mode is on or ViewInfo is not a TimelineViewInfo; the
			// base layout still runs in both cases.
			if (viewInfo != null && viewInfo.UseAsyncMode == SchedulerAsyncMode.Disable) {
				foreach (IVisuallyContinuousCellsInfo cellInfo in cellsInfos.SelectMany(ci => ci.CellsInfoCollection)
							.OfType<IVisuallyContinuousCellsInfo>()) {
					TimelineBase timelineBase = cellInfo.ScrollContainer as TimelineBase;
					// A null PrevInterval leaves that container's existing bounds untouched.
					if (timelineBase != null && timelineBase.PrevInterval != null) {
						ViewBaseItemsBoundsShifter shifter = ViewBaseItemsBoundsShifter.CreateShifter(timelineBase);
						shifter.ShiftAppointmentViewInfoBounds();
						shifter.ShiftMoreButtonsBounds(cellInfo.MoreButtons);
						timelineBase.PrevCalculatedBounds = timelineBase.Bounds;
					}
				}
			}
			base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
		}
		protected internal override AppointmentIntermediateLayoutCalculatorCore CreateIntermediateLayoutCalculator() {
			return new TimeLineAppointmentIntermediateLayoutCalculator(Scale, AppointmentsSnapToCells, ViewInfo.TimeZoneHelper);
		}
		/// <summary>
		/// Returning true means every more button is updated, whatever viewStart is.
		/// </summary>
		protected internal override bool ShouldUpdateMoreButton(MoreButton moreButton, DateTime viewStart) {
			return true;
		}
		protected internal override void ClearMoreButtons(IVisuallyContinuousCellsInfo cellsInfo) {
			for (int i = 0; i < cellsInfo.MoreButtons.Length; i++)
				cellsInfo.MoreButtons[i] = MoreButton.Empty;
		}
		protected override AppointmentViewInfo CreateAppointmentViewInfo(CYMENEX.XtraScheduler.Appointment appointment, TimeZoneHelper timeZoneHelper) {
			return new TimeLineAppointmentViewInfo(appointment, timeZoneHelper);
		}
		protected override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
			// The collection itself is the lock object, so other code locking it cannot observe
			// the clear before the refill.
			lock (cellsInfo.ScrollContainer.AppointmentViewInfos) {
				cellsInfo.ScrollContainer.AppointmentViewInfos.Clear();
				cellsInfo.ScrollContainer.AppointmentViewInfos.AddRange(appointmentViewInfos);
				cellsInfo.ScrollContainer.IsCalculated = true;
			}
		}
		protected override void AfterFinalLayoutCalculation(VisuallyContinuousCellsInfoCollection cellsInfos, AppointmentsLayoutResult layoutResult) {
			TimelineViewInfo viewInfo = ViewInfo as TimelineViewInfo;
			// Without a TimelineViewInfo the base method is not called either.
			if (viewInfo == null)
				return;
			Action<TimelineViewInfo> updateBound = new Action<TimelineViewInfo>(vi => 
				vi.UpdateContainerScrollBars());
			// The scroll-bar update is queued rather than run now, and receives viewInfo as vi.
			viewInfo.View.ThreadManager.WhenAllRunningThreadsFinish<TimelineViewInfo>(updateBound, viewInfo);
			base.AfterFinalLayoutCalculation(cellsInfos, layoutResult);
		}
	}
}
