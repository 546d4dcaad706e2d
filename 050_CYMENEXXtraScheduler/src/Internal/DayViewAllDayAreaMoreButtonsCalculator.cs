/*
 * Adapts the all-day more-buttons base calculator to AppointmentLayoutInfo rows. A row fits a cell
 * when the cell index lies within its inclusive start-to-end cell range. Its scroll positions are
 * the pixel top and bottom from the final layout calculator, or the raw row Position when no
 * calculator is given. Each input is cast to AppointmentLayoutInfo, so any other
 * IAppointmentLayoutInfo throws InvalidCastException.
 */
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
    class DayViewAllDayAreaMoreButtonsCalculator : DayViewAllDayAreaMoreButtonsCalculatorBase<IAppointmentLayoutInfo> {
        public DayViewAllDayAreaMoreButtonsCalculator(SchedulerViewInfoBase viewInfo, DayViewAllDayAppointmentFinalLayoutCalculator positionCalculator)
            : base(viewInfo) {
            this.PositionCalculator = positionCalculator;
        }
        DayViewAllDayAppointmentFinalLayoutCalculator PositionCalculator { get; }

        protected override bool IsFitToCell(int cellIndex, SchedulerViewCellBase cell, IAppointmentLayoutInfo appointmentView) {
            AppointmentLayoutInfo alInfo = (AppointmentLayoutInfo)appointmentView;
            // Inclusive on both ends: a row spanning cells 1 to 3 fits cells 1, 2 and 3.
            return alInfo.StartCellIndex <= cellIndex && cellIndex <= alInfo.EndCellIndex;
        }

        protected override int CalculateAppointmentBottomScrollPosition(IAppointmentLayoutInfo info) {
            AppointmentLayoutInfo alInfo = (AppointmentLayoutInfo)info;
            // The double result is truncated to int; with a null calculator, the row index itself
            // is used as the position.
            return (int)(PositionCalculator?.CalculateBottomPosition(alInfo) ?? alInfo.Position);
        }
        protected override int CalculateAppointmentScrollPosition(IAppointmentLayoutInfo info) {
            AppointmentLayoutInfo alInfo = (AppointmentLayoutInfo)info;
            return (int)(PositionCalculator?.CalculateTopPosition(alInfo) ?? alInfo.Position);
        }
    }
}
