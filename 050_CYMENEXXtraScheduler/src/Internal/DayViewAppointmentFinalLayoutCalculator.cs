/*
 * Places day-view appointments inside a time-cell column during the final layout pass. It picks
 * which preliminary layout entries still need view infos, turns each entry's position, span and
 * cell offsets into a rectangle, and sets the borders and the shadow flag. The base calculator
 * drives the pass: it calls CalculateFinalLayoutForCellInfo for a container, then these overrides
 * for each view info it builds. The container's MinFirstVisibleIndex and MaxLastVisibleIndex mark
 * the cell range already laid out, so repeated calls add only appointments outside that range. A
 * cancellation request on the view info discards the partial work.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;
using CYMENEX.XtraScheduler.Html;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Serializing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using System.Threading;

namespace CYMENEX.XtraScheduler.Internal {
	#region DayViewAppointmentFinalLayoutCalculator
	internal class DayViewAppointmentFinalLayoutCalculator : AppointmentFinalLayoutCalculator {
		/// <summary>
		/// Set once at construction: shadows are drawn only when both the display option and the
		/// painter allow them.
		/// </summary>
		bool showShadow;
		public DayViewAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache)
			: base(viewInfo, cache) {
			this.showShadow = AppointmentDisplayOptions.ShowShadows && Painter.ShowAppointmentShadow;
		}
		protected override AppointmentPainter Painter { get { return DayView.ViewInfo.Painter.TimeCellsAppointmentPainter; } }
		/// <summary>
		/// Extra gap kept to the right of an appointment that does not reach the column's last
		/// position.
		/// </summary>
		protected override int AppointmentOffset {
			get {
				return this.Painter.HorizontalInterspacing;
			}
		}
		DayView DayView { get { return ViewInfo.View as DayView; } }
		DayViewAppointmentDisplayOptionsEx AppointmentDisplayOptions { get { return DayView.AppointmentDisplayOptions; } }
		bool ShowShadow { get { return showShadow; } }
		protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
			AppointmentViewInfoCollection result = new AppointmentViewInfoCollection();
			// When the container already holds one view info per layout entry, nothing is left to
			// create.
			if (cellContainer.AppointmentViewInfos.Count == appointmentLayoutInfoCollection.Count)
				return result;
			int cellA = cellContainer.FirstVisibleIndex, cellB = cellContainer.LastVisibleIndex;
			int min = cellContainer.MinFirstVisibleIndex, max = cellContainer.MaxLastVisibleIndex;
			// The visible range lies entirely inside the range already laid out, so no new view
			// infos are needed.
			if ((cellA >= min && cellB <= max))
				return result;
			// Widen the range to the union of the visible and the processed range, for example
			// visible 10..20 with processed 5..15 gives 5..20.
			if (min != -1 && max != -1) {
				cellA = Math.Min(cellA, min);
				cellB = Math.Max(cellB, max);
			}
			CellContainerLayoutInfo cellContainerInfo = new CellContainerLayoutInfo(cellContainer);
			cellContainerInfo.MaxAppointmentPosition = appointmentLayoutInfoCollection.MaxPosition;
			foreach (AppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
				// On cancellation the view infos built so far are disposed and an empty collection
				// is returned, so no half-built layout is handed back.
				if (ViewInfo.CancellationToken.IsCancellationRequested) {
					result.ForEach(x => x.Dispose());
					return new AppointmentViewInfoCollection();
				}
				// Keep entries that overlap the range but lie wholly outside the processed one;
				// with the example above, only entries starting at cells 16..20 are created.
				if (appointmentLayoutInfo.StartCellIndex <= cellB && appointmentLayoutInfo.EndCellIndex >= cellA) {
					if (min == -1 || appointmentLayoutInfo.StartCellIndex > max || appointmentLayoutInfo.EndCellIndex < min) {
						AppointmentViewInfo appointmentViewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo, cellContainerInfo);
						result.Add(appointmentViewInfo);
					}
				}
			}
			return result;
		}
		protected override AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
			return new DayViewTimeCellAppointmentContentLayoutCalculator(ViewInfo, Painter);
		}
		protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
			AppointmentViewInfo viewInfo = new VerticalAppointmentViewInfo(appointment, timeZoneHelper);
			viewInfo.HighlightLongAppointments = Painter.HighlightLongAppointments;
			return viewInfo;
		}
		protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			int rightShadowDelta = Painter.RightShadowSize;
			// The interspacing gap is added only for appointments that do not end at the column's
			// last position, so the rightmost one runs up to the shadow.
			if (appointmentLayoutInfo.Position + appointmentLayoutInfo.Span != cellContainerLayoutInfo.MaxAppointmentPosition)
				rightShadowDelta += AppointmentOffset;
			Rectangle viewInfoScreenBounds = cellContainer.ContentBounds;
			int paddingFromLeft = Painter.LeftPadding + AppointmentDisplayOptions.ColumnPadding.Left;
			int paddingFromRight = Painter.RightPadding + AppointmentDisplayOptions.ColumnPadding.Right;
			Rectangle startCellBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
			// The horizontal extent comes from the whole container minus the painter and option
			// paddings, while the vertical extent comes from the start cell.
			startCellBounds = Rectangle.FromLTRB(viewInfoScreenBounds.Left + paddingFromLeft, startCellBounds.Top, viewInfoScreenBounds.Right - paddingFromRight, startCellBounds.Bottom); 
			Rectangle endCellBounds = cellContainer.Cells[appointmentLayoutInfo.EndCellIndex].ContentBounds;
			double viewInfoWidth;
			// A fixed appointment width applies only in fixed column mode with a positive width;
			// otherwise the column width is shared among MaxAppointmentPosition slots.
			if (DayView.ColumnWidthMode == ColumnWidthMode.Fixed && AppointmentDisplayOptions.AppointmentWidth > 0)
				viewInfoWidth = AppointmentDisplayOptions.AppointmentWidth;
			else
				viewInfoWidth = startCellBounds.Width / cellContainerLayoutInfo.MaxAppointmentPosition;
			// Example: width 100 and MaxAppointmentPosition 4 give 25 per slot, so Position 1 with
			// Span 2 yields left at +25 and right at +75 minus rightShadowDelta.
			int left = startCellBounds.Left + (int)(appointmentLayoutInfo.Position * viewInfoWidth);
			int right = startCellBounds.Left + (int)((appointmentLayoutInfo.Position + appointmentLayoutInfo.Span) * viewInfoWidth) - rightShadowDelta;
			int topOffset = Painter.TopCellMargin;
			int bottomOffset = Painter.BottomCellMargin;
			// An appointment that starts partway into its first cell drops the top margin, because
			// its top edge already lies inside the cell.
			if (appointmentLayoutInfo.StartCellOffset > 0)
				topOffset = 0;
			// Start and end offsets are fractions of the cell height, scaled and rounded, and the
			// container's scroll offset is added to both edges.
			int top = startCellBounds.Top + topOffset + cellContainer.ScrollOffset + (int)Math.Round(startCellBounds.Height * appointmentLayoutInfo.StartCellOffset);
			int bottom = endCellBounds.Top - bottomOffset + cellContainer.ScrollOffset + (int)Math.Round(endCellBounds.Height * appointmentLayoutInfo.EndCellOffset);
			// Keeps the height non-negative when the margins exceed a very short appointment.
			if (top > bottom)
				bottom = top;
			// The bounds are mapped through the painter's coordinate converter relative to the
			// container's content bounds.
			return Painter.CoordConverter.Transform(viewInfoScreenBounds, Rectangle.FromLTRB(left, top, right, bottom));
		}
		internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
			// The view infos already created are not consulted; the buttons are derived from the
			// preliminary layout entries.
			DayViewMoreButtonsCalculator calc = new DayViewMoreButtonsCalculator(ViewInfo);
			return calc.CreateMoreButtons(intermediateViewInfos, cellContainer);
		}
		protected override void CalculateViewInfoBorders(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentViewInfo viewInfo) {
			viewInfo.HasRightBorder = true;
			viewInfo.HasLeftBorder = true;
			// Left and right borders are always shown. Top and bottom borders appear only where
			// the appointment, in client time, begins or ends inside this layout piece, so a piece
			// continuing from another piece has an open edge.
			TimeInterval appointmentInterval = ViewInfo.TimeZoneHelper.ToClientTime(new TimeInterval(appointmentLayoutInfo.Appointment.Start, appointmentLayoutInfo.Appointment.End));
			viewInfo.HasTopBorder = appointmentInterval.Start >= appointmentLayoutInfo.Start;
			viewInfo.HasBottomBorder = appointmentInterval.End <= appointmentLayoutInfo.End;
		}
		protected override void CalculateViewInfoProperties(AppointmentViewInfo appViewInfo) {
			// Base properties are set first, then the cached shadow flag.
			base.CalculateViewInfoProperties(appViewInfo);
			appViewInfo.ShowShadow = this.ShowShadow;
		}
	}
	#endregion
} 
