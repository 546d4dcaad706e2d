/*
 * Lays out appointments inside the week rows of a month view, taking its stretch, spacing and
 * border settings from the MonthView's AppointmentDisplayOptions. Each appointment's rectangle
 * spans from its start cell to its end cell, inset by painter padding, and is stacked vertically
 * by its layout Position times a row pitch. Borders depend on whether the appointment continues
 * beyond the laid-out range, and a More-button calculator is chosen from ShowNumbersInMoreButtons.
 * A container's IsCalculated flag is set by AfterCalculated and read back by
 * ShouldCalculatedLayout.
 */
using System;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal {
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraScheduler.Native;

	#region MonthViewAppointmentFinalLayoutCalculator
	internal class MonthViewAppointmentFinalLayoutCalculator : HorizontalAppointmentFinalLayoutCalculator {
		public MonthViewAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache)
			: base(viewInfo, cache) {
		}
		/// <summary>
		/// The stretch, interspacing and same-day border settings in this class all read
		/// AppointmentDisplayOptions through this cast to MonthView.
		/// </summary>
		protected MonthView MonthView { get { return ViewInfo.View as MonthView; } }
		protected override bool StretchAppointments { get { return MonthView.AppointmentDisplayOptions.StretchAppointments; } }
		protected override StretchAppointmentsMode StretchAppointmentsMode { get { return MonthView.AppointmentDisplayOptions.StretchAppointmentsMode; } }
		protected override int AppointmentVerticalInterspacing { get { return MonthView.AppointmentDisplayOptions.InnerAppointmentVerticalInterspacing; } }
		protected override bool ShouldForceInvisibleAppointmentCalculation { get { return false; } }
		protected override AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
			return new MonthViewAppointmentContentLayoutCalculator(ViewInfo, Painter);
		}
		/// <summary>
		/// Sets the flag that ShouldCalculatedLayout returns for the same container; IsCalculated
		/// is the only state the two overrides share.
		/// </summary>
		internal override void AfterCalculated(SchedulerViewCellContainer cellContainer) {
			cellContainer.IsCalculated = true;
		}
		internal override bool ShouldCalculatedLayout(SchedulerViewCellContainer cellContainer) {
			return cellContainer.IsCalculated;
		}
		protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
			return new HorizontalAppointmentViewInfo(appointment, timeZoneHelper) { HighlightLongAppointments = Painter.HighlightLongAppointments };
		}
		/// <summary>
		/// Builds the allowed area from the start cell's content to the end cell's content, less
		/// padding, then cuts a horizontal band from it at Position * diff with a height of Span *
		/// diff, less AppointmentOffset.
		/// </summary>
		protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			SchedulerViewCellBase startCell = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex];
			// In right-to-left layouts the start cell's leading edge is its right border, so that
			// border's width is used as the inset instead of the left one.
			int borderWidth = Painter.IsRightToLeft ? startCell.RightBorderBounds.Width : startCell.LeftBorderBounds.Width;
			Rectangle startCellContentBounds = startCell.ContentBounds;
			Rectangle endCellContentBounds = cellContainer.Cells[appointmentLayoutInfo.EndCellIndex].ContentBounds;
			int leftBottomX = Painter.CoordConverter.Transform(startCellContentBounds, startCellContentBounds.Left + borderWidth + Painter.LeftPadding, startCellContentBounds.Top).X;
			int rightBottomX = Painter.CoordConverter.Transform(endCellContentBounds, endCellContentBounds.Right - Painter.RightPadding, endCellContentBounds.Bottom).X;
			Rectangle allowedBounds = RectUtils.CreateRectangle(leftBottomX, startCellContentBounds.Top + Painter.TopPadding, rightBottomX, endCellContentBounds.Bottom - Painter.BottomPadding);
			// Fixed row pitch used when appointments are not stretched: one appointment height
			// plus the gap below it.
			double diff = AppointmentViewInfoHeight + AppointmentOffset;
			double appointmentSpan = appointmentLayoutInfo.Span;
			if(StretchAppointments) {
				if(StretchAppointmentsMode == StretchAppointmentsMode.GrowAndShrink) {
					// Divides the whole allowed height evenly among the container's
					// MaxAppointmentPosition rows.
					diff = allowedBounds.Height / cellContainerLayoutInfo.MaxAppointmentPosition;
				} else {
				// Number of appointment rows the start cell can hold; the pitch uses whichever is
				// smaller, that or MaxAppointmentPosition, so rows never shrink below what the
				// cell fits.
				int cellMaxAppointmentIndex = CalculateAppointmentMaxIndex(startCellContentBounds.Height) + 1;
					diff = (double)allowedBounds.Height / Math.Min(cellContainerLayoutInfo.MaxAppointmentPosition, cellMaxAppointmentIndex);
					// Clips a span that would run past the cell's last row; with
					// cellMaxAppointmentIndex 4, Position 3 and Span 2, 4 - 3 - 2 = -1 < 0.99, so
					// Span becomes 1.
					if((cellMaxAppointmentIndex - appointmentLayoutInfo.Position - appointmentSpan) < 0.99)
						appointmentSpan = cellMaxAppointmentIndex - appointmentLayoutInfo.Position;
				}
			}
			int top = allowedBounds.Top + (int)(appointmentLayoutInfo.Position * diff);
			int appBottom = Math.Min(allowedBounds.Top + (int)((appointmentLayoutInfo.Position + appointmentSpan) * diff) - AppointmentOffset, allowedBounds.Bottom);
			// The bottom is capped at the allowed bottom and never placed above top, so the height
			// is never negative; with allowed top 10, diff 20, Position 1, Span 1 and offset 2,
			// top is 30 and the bottom is 48.
			return Rectangle.FromLTRB(allowedBounds.Left, top, allowedBounds.Right, Math.Max(top, appBottom));
		}
		protected override void CalculateViewInfoBorders(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentViewInfo viewInfo) {
			bool shouldShowBorders = ShouldShowBorders(viewInfo);
			viewInfo.HasTopBorder = true;
			viewInfo.HasBottomBorder = true;
			// A left or right edge gets a border only when the appointment really starts or ends
			// inside the laid-out range and ShouldShowBorders allows it; top and bottom borders
			// are always drawn.
			viewInfo.HasLeftBorder = appointmentLayoutInfo.Appointment.Start >= appointmentLayoutInfo.Start && shouldShowBorders;
			viewInfo.HasRightBorder = appointmentLayoutInfo.Appointment.End <= appointmentLayoutInfo.End && shouldShowBorders;
		}
		internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
			// With numbers shown, the content-aware calculator is used; it and the plain one both
			// work from the intermediate layout infos and the container.
			MoreButtonsCalculatorBase calc = ViewInfo.ShowNumbersInMoreButtons ? new MonthViewMoreButtonsWithContentCalculator(ViewInfo) : new MonthViewMoreButtonsCalculator(ViewInfo);
			return calc.CreateMoreButtons(intermediateViewInfos, cellContainer);
		}
		/// <summary>
		/// Borders are suppressed only for same-day appointments, and then only when
		/// ShowBordersForSameDayAppointments is off.
		/// </summary>
		bool ShouldShowBorders(AppointmentViewInfo viewInfo) {
			bool shouldShowBordersForSameDayAppointment = ((MonthView)ViewInfo.View).AppointmentDisplayOptions.ShowBordersForSameDayAppointments;
			return !viewInfo.Appointment.SameDay || shouldShowBordersForSameDayAppointment;
		}
	}
	#endregion
}
