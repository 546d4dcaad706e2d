/*
 * Day-view form of the preliminary appointment layout calculator: stretching follows the view's
 * display options, each container's layout info gets day-view minimum appointment and cell
 * heights, and each per-container calculator builds vertical HTML elements for appointments.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraScheduler.Internal {
	#region DayViewAppointmentPreliminaryLayoutCalculator
	class DayViewAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
		public DayViewAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo) : base(viewInfo) { }
		#region Properties
		protected override bool StretchAppointments { get { return DayView.AppointmentDisplayOptions.StretchAppointments; } }
		DayView DayView { get { return this.ViewInfo.View as DayView; } }
		#endregion
		protected override CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
			CellContainerLayoutInfo info = base.CreateCellContainerLayoutInfo(cellContainer);
			AppointmentPainter painter = DayView.ViewInfo.Painter.TimeCellsAppointmentPainter;
			// The smallest appointment height is the time-cell painter's top and bottom borders
			// plus the selected-border width plus 2 pixels; e.g. borders of 1 and 1 with a
			// selected border of 2 give 6.
			info.AppointmentMinSize = painter.GetTopBorderWidth(null) + painter.GetBottomBorderWidth(null) + AppointmentViewInfo.SelectedBorderWidth + 2;
			// Cells may not shrink below the view's minimum row height.
			info.CellMinSize = DayView.ViewInfo.MinRowHeight;
			return info;
		}
		internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
			AppointmentLayoutInfoCalculator calculator = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
			calculator.GetAppointmentHtmlElement = new Func<Appointment, DxHtmlRootElement>(ViewInfo.GetVerticalAppointmentHtmlElement);
			return calculator;
		}
	}
	#endregion
}
