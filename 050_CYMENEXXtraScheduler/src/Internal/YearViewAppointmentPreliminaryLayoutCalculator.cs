/*
 * Lays out appointments for a year view. The stretch setting comes from the view's display
 * options, and each layout calculator draws appointments with the horizontal HTML element. Each
 * cell container is cut down to the cells of the month that contains its middle cell.
 */
#region Using Directives

using System;

using CYMENEX.Localization;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Utils;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;

#endregion

namespace CYMENEX.XtraScheduler.Internal {
    internal class YearViewAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
        public YearViewAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo) : base(viewInfo) { }
        /// <summary>
        /// YearView uses as, so it is null if the view is not a YearView, and reading this property
        /// then fails.
        /// </summary>
        protected override bool StretchAppointments { get { return YearView.AppointmentDisplayOptions.StretchAppointments; } }
        protected YearView YearView { get { return ViewInfo.View as YearView; } }

        internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
            AppointmentLayoutInfoCalculator appointmentLayoutInfoCalculator = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
            // The base calculator is kept, and only its element getter is swapped for the
            // horizontal one.
            appointmentLayoutInfoCalculator.GetAppointmentHtmlElement = ViewInfo.GetHorizontalAppointmentHtmlElement;
            return appointmentLayoutInfoCalculator;
        }

        protected override CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
            CellContainerLayoutInfo cellContainerLayoutInfo = base.CreateCellContainerLayoutInfo(cellContainer);
            // With no cells there is no middle date, so the base indexes are kept.
            if (cellContainer.Cells.Count == 0)
                return cellContainerLayoutInfo;
            // The middle cell sets the month: 7 cells give index 3, and 6 cells also give index 3.
            DateTime date = cellContainer.Cells[cellContainer.Cells.Count / 2].Interval.Start;

            TimeInterval borders = new TimeInterval(DateTimeHelper.GetBeginOfMonth(date), DateTimeHelper.GetBeginOfMonth(date.AddMonths(1)));
            // The month interval, from its first day to the first day of the next month, is turned
            // into cell indexes that bound where appointments are placed.
            AppointmentCellIndexes cellIndexes = cellContainerLayoutInfo.GetCellIndexes(borders);
            cellContainerLayoutInfo.FirstCellIndex = cellIndexes.FirstCellIndex;
            cellContainerLayoutInfo.LastCellIndex = cellIndexes.LastCellIndex;

            return cellContainerLayoutInfo;
        }
    }
}
