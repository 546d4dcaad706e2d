/*
 * Lays out timeline appointments at fixed height, following the same steps as the auto-height
 * timeline calculator. With async mode disabled, containers that have a previous interval get
 * their existing appointment and more-button bounds shifted before the base layout runs; the
 * layout itself uses timeline view infos and the timeline intermediate calculator. Results replace
 * each container's view info collection, scroll bars are updated once the view's running threads
 * finish, and prepared appointments reach the calculation unfiltered.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler.Drawing.Internal;
	using CYMENEX.XtraScheduler.Internal;

	public abstract class TimelineViewAppointmentFixedHeightLayoutCalculatorBase : HorizontalAppointmentFixedHeightLayoutCalculator {
		protected TimelineViewAppointmentFixedHeightLayoutCalculatorBase(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
			}
		public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			TimelineViewInfo viewInfo = ViewInfo as TimelineViewInfo;
			// Only synchronous mode shifts; under async mode or a non-timeline view info the loop
			// is skipped, but base.CalculateLayout still runs.
			if (viewInfo != null && viewInfo.UseAsyncMode == SchedulerAsyncMode.Disable) {
				foreach (IVisuallyContinuousCellsInfo cellInfo in cellsInfos.SelectMany(ci => ci.CellsInfoCollection)
							.OfType<IVisuallyContinuousCellsInfo>()) {
					TimelineBase timelineBase = cellInfo.ScrollContainer as TimelineBase;
					// Containers without a previous interval, or not derived from TimelineBase,
					// are left as they are.
					if (timelineBase != null && timelineBase.PrevInterval != null) {
						ViewBaseItemsBoundsShifter shifter = ViewBaseItemsBoundsShifter.CreateShifter(timelineBase);
						shifter.ShiftAppointmentViewInfoBounds();
						shifter.ShiftMoreButtonsBounds(cellInfo.MoreButtons);
						// Recorded after both shifts, so PrevCalculatedBounds holds the
						// container's bounds as they stood when shifting happened.
						timelineBase.PrevCalculatedBounds = timelineBase.Bounds;
					}
				}
			}
			base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
		}
		protected internal override AppointmentIntermediateLayoutCalculatorCore CreateIntermediateLayoutCalculator() {
			return new TimeLineAppointmentIntermediateLayoutCalculator(Scale, AppointmentsSnapToCells, ViewInfo.TimeZoneHelper);
		}
		protected override AppointmentViewInfo CreateAppointmentViewInfo(CYMENEX.XtraScheduler.Appointment appointment, TimeZoneHelper timeZoneHelper) {
			return new TimeLineAppointmentViewInfo(appointment, timeZoneHelper);
		}
		/// <summary>
		/// Always true: every more button is updated regardless of viewStart.
		/// </summary>
		protected internal override bool ShouldUpdateMoreButton(MoreButton moreButton, DateTime viewStart) {
			return true;
		}
		protected internal override void ClearMoreButtons(IVisuallyContinuousCellsInfo cellsInfo) {
			// Each slot is reset to MoreButton.Empty in place; the array keeps its length.
			for (int i = 0; i < cellsInfo.MoreButtons.Length; i++)
				cellsInfo.MoreButtons[i] = MoreButton.Empty;
		}
		protected override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
			// Locked so that readers on other threads never see the collection cleared but not yet
			// refilled. IsCalculated is set inside the lock, so it never reads true over the old
			// contents.
			lock (cellsInfo.ScrollContainer.AppointmentViewInfos) {
				cellsInfo.ScrollContainer.AppointmentViewInfos.Clear();
				cellsInfo.ScrollContainer.AppointmentViewInfos.AddRange(appointmentViewInfos);
				cellsInfo.ScrollContainer.IsCalculated = true;
			}
		}
		protected override void AfterFinalLayoutCalculation(VisuallyContinuousCellsInfoCollection cellsInfos, AppointmentsLayoutResult layoutResult) {
			TimelineViewInfo viewInfo = ViewInfo as TimelineViewInfo;
			// Returning here also skips the base AfterFinalLayoutCalculation.
			if (viewInfo == null)
				return;
			Action<TimelineViewInfo> updateBound = new Action<TimelineViewInfo>(vi =>
				vi.UpdateContainerScrollBars());
			// Queued on the thread manager rather than run immediately; the lambda receives
			// viewInfo as vi.
			viewInfo.View.ThreadManager.WhenAllRunningThreadsFinish<TimelineViewInfo>(updateBound, viewInfo);
			base.AfterFinalLayoutCalculation(cellsInfos, layoutResult);
		}
		protected override IEnumerable<PreparedAppointments> GetPreparedAppointmentsToCalculation(PreparedAppointmentsCollection preparedAppointments) {
			// Returns the same collection it was given, so every prepared appointment goes into
			// the calculation.
			return preparedAppointments;
		}
	}
}
