/*
 * Month-view preliminary layout calculators. The base one reads the stretch setting from the month
 * view's appointment display options and gives each layout calculator it builds the view info's
 * horizontal appointment element getter. The auto-height variant keeps all of that but returns
 * each container's layout collection unchanged instead of running the inherited layout step.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Internal
{
    class MonthViewAppointmentAutoHeightPreliminaryLayoutCalculator : MonthViewAppointmentPreliminaryLayoutCalculator
    {
        public MonthViewAppointmentAutoHeightPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) { }
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo)
        {
            // The collection passes through as built, so no further positioning is applied to it
            // here.
            return appointmentLayoutInfoCollection;
        }
    }
    class MonthViewAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
        public MonthViewAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }
        protected override bool StretchAppointments { get { return MonthView.AppointmentDisplayOptions.StretchAppointments; } }
        protected MonthView MonthView { get { return ViewInfo.View as MonthView; } }
        internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo)
        {
            AppointmentLayoutInfoCalculator calculator = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
            // Month views draw appointments as horizontal bars, so the calculator gets the
            // horizontal element getter from the view info.
            calculator.GetAppointmentHtmlElement = ViewInfo.GetHorizontalAppointmentHtmlElement;
            return calculator;
        }
    }
}
