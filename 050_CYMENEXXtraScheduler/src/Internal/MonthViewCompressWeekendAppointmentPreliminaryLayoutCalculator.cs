/*
 * Lays out month-view appointments when weekends are compressed, by splitting each row of cells
 * into separate ranges around Saturday and Sunday. Each range gets its own layout info, and
 * appointments are fetched and laid out per range. The results are merged into one collection
 * whose MaxPosition is the largest of the ranges. A cancellation request at any stage yields an
 * empty collection rather than a partial one. The auto-height variant skips the final per-range
 * layout step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Internal {
    class MonthViewCompressWeekendAppointmentPreliminaryLayoutCalculator : MonthViewAppointmentPreliminaryLayoutCalculator {
        public MonthViewCompressWeekendAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayoutInfoCollection(CYMENEX.XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer) {
            AppointmentLayoutInfoCollection appointmentLayoutInfoCollection = new AppointmentLayoutInfoCollection();
            // Ranges are processed in order; if each range reports MaxPosition 2, 0 and 3, the
            // merged MaxPosition ends as 3.
            foreach (CellContainerLayoutInfo containerLayoutInfo in this.CreateCellContainerLayoutInfos(cellContainer)) {
                if (ViewInfo.CancellationToken.IsCancellationRequested)
                    return new AppointmentLayoutInfoCollection();
                AppointmentLayoutInfoCollection intermediateResult = this.CalculateAppointmentLayoutInfoCollection(containerLayoutInfo);
                appointmentLayoutInfoCollection.AddRange((System.Collections.ICollection)intermediateResult);
                appointmentLayoutInfoCollection.MaxPosition = Math.Max(appointmentLayoutInfoCollection.MaxPosition, intermediateResult.MaxPosition);
            }
            return appointmentLayoutInfoCollection;
        }
        /// <summary>
        /// Builds the layout for one cell range: fetches appointments for its interval, creates
        /// layout infos and then applies CalculateAppointmentLayout.
        /// </summary>
        AppointmentLayoutInfoCollection CalculateAppointmentLayoutInfoCollection(CellContainerLayoutInfo containerLayoutInfo) {
            AppointmentLayoutInfoCollection containerLayout = new AppointmentLayoutInfoCollection();
            // A negative first or last index marks an unusable range, which yields an empty
            // collection.
            if (containerLayoutInfo.FirstCellIndex < 0 || containerLayoutInfo.LastCellIndex < 0)
                return containerLayout;
            AppointmentLayoutInfoCalculator calculator = CreateAppointmentLayoutInfoCalculator(containerLayoutInfo);
            // A resource category, when present, takes precedence over the single resource for
            // choosing appointments.
            var interval = containerLayoutInfo.ResourceCategory is not null ? 
                new IntervalCategory(containerLayoutInfo.Interval, containerLayoutInfo.ResourceCategory) :
                (IntervalObject)new IntervalResource(containerLayoutInfo.Interval, containerLayoutInfo.Resource);
            AppointmentLayoutInfoCollection rest = calculator.CreateAppointmentLayoutInfoCollection(this.
                GetAppointments(interval, ViewInfo.CancellationToken.Token), DateTime.MinValue);
            containerLayout.AddRange((System.Collections.ICollection)rest);
            // Checked again after fetching, since the fetch itself observes the same token and may
            // have stopped early.
            if (ViewInfo.CancellationToken.IsCancellationRequested)
                return new AppointmentLayoutInfoCollection();
            return CalculateAppointmentLayout(containerLayout, containerLayoutInfo);
        }
        /// <summary>
        /// Splits the cells into start-through-Saturday, Sunday alone, and whatever follows Sunday.
        /// For seven cells from Wednesday to Tuesday, Saturday is index 3, giving ranges 0–3, 4–4
        /// and 5–6. If no cell starts on a Saturday, saturdayIndex stays 0.
        /// </summary>
        IList<CellContainerLayoutInfo> CreateCellContainerLayoutInfos(SchedulerViewCellContainer cellContainer) {
            IList<CellContainerLayoutInfo> containerLayoutInfoList = new List<CellContainerLayoutInfo>();
            int saturdayIndex = 0;
            int cellsCount = cellContainer.Cells.Count;
            for (int i = 0; i < cellsCount; i++) {
                if (cellContainer.Cells[i].Interval.Start.DayOfWeek == System.DayOfWeek.Saturday) {
                    saturdayIndex = i;
                    break;
                }
            }
            int sundayIndex = saturdayIndex + 1;
            containerLayoutInfoList.Add(this.CreateCellContainerLayoutInfo(cellContainer, 0, saturdayIndex));
            containerLayoutInfoList.Add(this.CreateCellContainerLayoutInfo(cellContainer, sundayIndex, sundayIndex));
            // When Sunday is the last cell, as in a Monday-to-Sunday row of seven (Sunday index
            // 6), no third range is added.
            if (sundayIndex < cellsCount - 1)
                containerLayoutInfoList.Add(this.CreateCellContainerLayoutInfo(cellContainer, sundayIndex + 1, cellsCount - 1));
            return containerLayoutInfoList;
        }
        CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer, int firstIndex, int lastIndex) {
            // Starts from the base layout info for the whole container and then narrows it to the
            // given cell indices.
            CellContainerLayoutInfo containerLayout = CreateCellContainerLayoutInfo(cellContainer);
            containerLayout.FirstCellIndex = firstIndex;
            containerLayout.LastCellIndex = lastIndex;
            return containerLayout;
        }
    }
    class MonthViewCompressWeekendAppointmentAutoHeightPreliminaryLayoutCalculator : MonthViewCompressWeekendAppointmentPreliminaryLayoutCalculator {
        public MonthViewCompressWeekendAppointmentAutoHeightPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
            return appointmentLayoutInfoCollection;
        }
    }
}
