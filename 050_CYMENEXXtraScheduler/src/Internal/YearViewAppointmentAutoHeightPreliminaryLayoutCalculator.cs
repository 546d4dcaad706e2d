/*
 * An auto-height year view calculator that returns appointment layouts unchanged and limits each
 * cell container to the cells of the month that contains its middle cell.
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
    internal class YearViewAppointmentAutoHeightPreliminaryLayoutCalculator : MonthViewAppointmentAutoHeightPreliminaryLayoutCalculator {
        public YearViewAppointmentAutoHeightPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo) : base(viewInfo) {
        }

        /// <summary>
        /// The collection comes back exactly as passed in; no new layout is computed here.
        /// </summary>
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
            return appointmentLayoutInfoCollection;
        }

        protected override CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
            CellContainerLayoutInfo cellContainerLayoutInfo = base.CreateCellContainerLayoutInfo(cellContainer);
            // A container with no cells has no middle cell, so it keeps the base indexes.
            if (cellContainer.Cells.Count == 0)
                return cellContainerLayoutInfo;
            // Integer division picks the middle cell: for 42 cells, index 21.
            DateTime date = cellContainer.Cells[cellContainer.Cells.Count / 2].Interval.Start;

            // The interval runs from the first day of that month up to the first day of the next
            // month.
            TimeInterval borders = new TimeInterval(DateTimeHelper.GetBeginOfMonth(date), DateTimeHelper.GetBeginOfMonth(date.AddMonths(1)));
            AppointmentCellIndexes cellIndexes = cellContainerLayoutInfo.GetCellIndexes(borders);
            // Cells that belong to neighbouring months stay outside the first and last indexes.
            cellContainerLayoutInfo.FirstCellIndex = cellIndexes.FirstCellIndex;
            cellContainerLayoutInfo.LastCellIndex = cellIndexes.LastCellIndex;

            return cellContainerLayoutInfo;
        }
    }
}
