/*
 * Lays out a month view on top of the week view's layout machinery. The week count, the cell
 * highlight mode and the vertical status setting all come from the MonthView it wraps. Appointment
 * layout runs in two phases. The preliminary calculator's results are appended to
 * PreliminaryLayoutResult, and a final calculator then works from that result. In both phases the
 * calculator class is picked from the same two flags, AppointmentAutoHeight and the pair
 * CompressWeekend and ShowWeekend. The clear methods leave alone any cell container already marked
 * IsCalculated.
 */
using CYMENEX.Utils.DataSerialization;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.Utils.Serializing;
	using Native;
	public class MonthViewInfo : WeekViewInfo {
		public MonthViewInfo(MonthView view) : base(view) {
		}
		public new MonthView View { get { return (MonthView)base.View; } }
		public int WeekCount { get { return View.WeekCount; } }
		internal override TimeCellHighlightMode TimeCellHighlightMode { get { return View.TimeCellHighlightMode; } }
		protected internal override bool ShowHorizontalAppointmentStatusVertically {
			get {
				// Returns false when no view is attached, so the cast below is never reached on a
				// null view.
				if (View == null)
					return false;
				// The cast throws InvalidCastException if the view's display options are not
				// WeekViewAppointmentDisplayOptions.
				return ((WeekViewAppointmentDisplayOptions)View.AppointmentDisplayOptions).ShowAppointmentStatusVertically;
			}
		}
		protected internal override AutoScrollerHotZoneCollection PopulateHotZones() {
			WinFormsSchedulerMouseHandler mouse = View.Control.MouseHandler;
			AutoScrollerHotZoneCollection data = new AutoScrollerHotZoneCollection();
			// Both branches add four auto-scroll hot zones built on the same mouse handler;
			// right-to-left layouts get the RTL variant of each.
			if (Painter.IsRightToLeft) {
				data.Add(new SchedulerMonthViewGroupByDateScrollResourceForwardHotZoneRTL(mouse));
				data.Add(new SchedulerMonthViewGroupByDateScrollResourceBackwardHotZoneRTL(mouse));
				data.Add(new SchedulerMonthViewGroupByResourceBackwardHotZoneRTL(mouse));
				data.Add(new SchedulerMonthViewGroupByResourceForwardHotZoneRTL(mouse));
			} else {
				data.Add(new SchedulerMonthViewGroupByDateScrollResourceForwardHotZone(mouse));
				data.Add(new SchedulerMonthViewGroupByDateScrollResourceBackwardHotZone(mouse));
				data.Add(new SchedulerMonthViewGroupByResourceBackwardHotZone(mouse));
				data.Add(new SchedulerMonthViewGroupByResourceForwardHotZone(mouse));
			}
			return data;
		}
		protected internal override void InvalidatePreliminaryLayout() {
			// This only marks the result as stale; collections already in PreliminaryLayoutResult
			// are not emptied here.
			PreliminaryLayoutResult.Calculated = false;
		}
		protected internal override void ExecuteAppointmentLayoutCalculatorCore(GraphicsCache cache) {
			// The calculator variant matches the preliminary phase because both factories branch
			// on the same flags.
			AppointmentFinalLayoutCalculator calculator = CreateAppointmentFinalLayoutCalculator(cache);
			calculator.CalculateLayout();
		}
		protected internal override DxHtmlRootElement GetHorizontalAppointmentHtmlElement(Appointment appointment) {
			return View.Control.HtmlElementController.GetHtmlElement(appointment, View.HtmlTemplatesBase.Appointment);
		}
		protected override void ClearCellContainerMoreButtons() {
			foreach (SingleWeekViewInfo cellContainer in PreliminaryLayoutResult.CellContainers) {
				// A container already marked IsCalculated keeps its more buttons.
				if (cellContainer.IsCalculated) continue;
				cellContainer.MoreButtons.Clear();
			}
		}
		protected override void CalculateAppointmentsPreliminaryLayout(GraphicsCache cache) {
			AppointmentPreliminaryLayoutCalculator calculator = CreateAppointmentPreliminaryLayoutCalculator();
			// AddRange appends to the existing collections, so stale entries must be cleared
			// elsewhere before this runs.
			PreliminaryLayoutResult.AppointmentLayoutInfoCollections.AddRange(calculator.CalculatePreliminaryLayout());
		}
		protected override void ClearCellContainerAppointments() {
			foreach (SingleWeekViewInfo cellContainer in PreliminaryLayoutResult.CellContainers) {
				if (cellContainer.IsCalculated) continue;
				// Each view info is disposed before the list is cleared; once the references are
				// dropped they can no longer be disposed.
				cellContainer.AppointmentViewInfos.ForEach((x) => { x.Dispose(); });
				cellContainer.AppointmentViewInfos.Clear();
			}
		}
		protected override void CalculateAreaLayout(SchedulerViewCellContainer cellContainer) {
			// Clearing first makes the calculator's output replace the previous regions instead of
			// adding to them.
			cellContainer.TimeRegions.Clear();
			MonthViewTimeRegionCalculator calculator = new MonthViewTimeRegionCalculator(cellContainer, View.Control.TimeZoneHelper);
			calculator.CalculateTo(View.Control.TimeRegions, cellContainer.TimeRegions);
		}
		AppointmentPreliminaryLayoutCalculator CreateAppointmentPreliminaryLayoutCalculator() {
			// The compressed variant is used only when the weekend is both compressed and shown.
			// For example, with AutoHeight true, CompressWeekend true and ShowWeekend false, the
			// result is MonthViewAppointmentAutoHeightPreliminaryLayoutCalculator.
			if (AppointmentAutoHeight) {
				if (CompressWeekend && ShowWeekend) {
					return new MonthViewCompressWeekendAppointmentAutoHeightPreliminaryLayoutCalculator(this);
				} else {
					return new MonthViewAppointmentAutoHeightPreliminaryLayoutCalculator(this);
				}
			} else {
				if (CompressWeekend && ShowWeekend) {
					return new MonthViewCompressWeekendAppointmentPreliminaryLayoutCalculator(this);
				} else {
					return new MonthViewAppointmentPreliminaryLayoutCalculator(this);
				}
			}
		}
		/// <summary>
		/// Mirrors the preliminary factory's branches so both layout phases use the matching
		/// auto-height and compressed-weekend variant.
		/// </summary>
		AppointmentFinalLayoutCalculator CreateAppointmentFinalLayoutCalculator(GraphicsCache cache) {
			if (AppointmentAutoHeight) {
				if (CompressWeekend && ShowWeekend) {
					return new MonthViewCompressWeekendAppointmentAutoHeightFinalLayoutCalculator(this, cache);
				} else {
					return new MonthViewAppointmentAutoHeightFinalLayoutCalculator(this, cache);
				}
			} else {
				if (CompressWeekend && ShowWeekend) {
					return new MonthViewCompressWeekendAppointmentFinalLayoutCalculator(this, cache);
				} else {
					return new MonthViewAppointmentFinalLayoutCalculator(this, cache);
				}
			}
		}
	}
}
