/*
 * Builds the preliminary row layout for all-day appointments. The all-day container's cells are
 * split into runs that share a resource, or one run per cell when grouping by date with a real
 * resource. The appointments for each run's resource and interval are fetched, and rows are
 * assigned through the base calculator. The runs' results are merged into one collection whose
 * MaxPosition is the largest among them. Appointments always snap to cells and are never
 * stretched, and a cancellation returns an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
    internal class DayViewAllDayAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
        public DayViewAllDayAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }
        protected override bool StretchAppointments { get { return false; } }

        protected override AppointmentSnapToCellsMode AppointmentsSnapToCells {
            get {
                return AppointmentSnapToCellsMode.Always;
            }
        }

        protected override SchedulerAsyncMode UseAsyncMode {
            get
            {
                // Off is promoted to BackgroundPainting; any other mode passes through unchanged.
                SchedulerAsyncMode asyncMode = base.UseAsyncMode;
                if (asyncMode == SchedulerAsyncMode.Off)
                    return SchedulerAsyncMode.BackgroundPainting;
                return asyncMode;
            }
        }
        DayView DayView { get { return ViewInfo.View as DayView; } }
        protected override SchedulerViewCellContainerCollection GetCellContainers() {
            SchedulerViewCellContainerCollection result = new SchedulerViewCellContainerCollection();
            result.Add(DayView.ViewInfo.PreliminaryLayoutResult.AllDayAreaScrollContainer);
            return result;
        }
        protected override AppointmentLayoutInfoCollection CalculateAppointmentLayoutInfoCollection(SchedulerViewCellContainer cellContainer) {
            AppointmentLayoutInfoCollection result = new AppointmentLayoutInfoCollection();
            IList<CellContainerLayoutInfo> containers = CreateCellContainerLayoutInfos(cellContainer);
            foreach (var containerLayoutInfo in containers) {
                // A cancellation discards the runs already merged.
                if (ViewInfo.CancellationToken.IsCancellationRequested)
                    return new AppointmentLayoutInfoCollection();
                AppointmentLayoutInfoCollection resultPerContainer = CalculateAppointmentLayoutInfoCollection(containerLayoutInfo);
                result.AddRange(resultPerContainer);
                // The merged MaxPosition is the largest of the per-run values, which the final
                // layout uses to size stretched rows.
                result.MaxPosition = Math.Max(result.MaxPosition, resultPerContainer.MaxPosition);
            }
            return result;
        }
        internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
            AppointmentLayoutInfoCalculator calculator = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
            calculator.GetAppointmentHtmlElement = ViewInfo.GetHorizontalAppointmentHtmlElement;
            return calculator;
        }
        AppointmentLayoutInfoCollection CalculateAppointmentLayoutInfoCollection(CellContainerLayoutInfo containerLayoutInfo) {
            AppointmentLayoutInfoCollection result = new AppointmentLayoutInfoCollection();
            // A run with a negative cell index yields nothing.
            if (containerLayoutInfo.FirstCellIndex < 0 || containerLayoutInfo.LastCellIndex < 0)
                return result;

            AppointmentLayoutInfoCalculator calculator = CreateAppointmentLayoutInfoCalculator(containerLayoutInfo);
            DateTime earlyStart = DateTime.MinValue;

            IntervalObject intervalResource;
            // The interval-resource entry is matched by category when the run has one, otherwise
            // by resource, and it must have exactly the run's interval.
            if (containerLayoutInfo.ResourceCategory != null)
                intervalResource = containerLayoutInfo.CellContainer.IntervalResources.FirstOrDefault(x => x.Object.Equals(containerLayoutInfo.ResourceCategory) && x.Interval.Equals(containerLayoutInfo.Interval));
            else
                intervalResource = containerLayoutInfo.CellContainer.IntervalResources.FirstOrDefault(x => x.Object.Equals(containerLayoutInfo.Resource) && x.Interval.Equals(containerLayoutInfo.Interval));

            var appointments = GetAppointments(intervalResource, ViewInfo.CancellationToken.Token);
            AppointmentLayoutInfoCollection appointmentLayoutInfos = calculator.CreateAppointmentLayoutInfoCollection(appointments, earlyStart);
            // Removes all-day appointments that overlap none of the container's cells, where
            // touching boundaries do not count. For example, an appointment ending Tue 00:00 does
            // not overlap a cell that starts at Tue 00:00. ToList takes a snapshot so that Remove
            // does not modify the collection while it is being enumerated.
            foreach(var apt in appointmentLayoutInfos.Where(n => n.Appointment.AllDay).ToList())
                if (containerLayoutInfo.CellContainer.Cells.All(n => n.Interval.Start >= apt.End || n.Interval.End <= apt.Start))
                    appointmentLayoutInfos.Remove(apt);
            result.AddRange(appointmentLayoutInfos);
            if (ViewInfo.CancellationToken.IsCancellationRequested)
                return new AppointmentLayoutInfoCollection();
            // The base then assigns row positions across the surviving appointments.
            return CalculateAppointmentLayout(result, containerLayoutInfo);
        }
        /// <summary>
        /// Example: cell resources A, A, B, B grouped by resource give the runs [0..1] for A and
        /// [2..3] for B. When grouping by date, each cell starts a new run unless the current
        /// resource is ResourceEmpty.Resource.
        /// </summary>
        IList<CellContainerLayoutInfo> CreateCellContainerLayoutInfos(SchedulerViewCellContainer cellContainer) {
            IList<CellContainerLayoutInfo> result = new List<CellContainerLayoutInfo>();
            int cellCount = cellContainer.Cells.Count;
            if (cellCount == 0)
                return result;
            int firstIndex = 0;
            int lastIndex = 0;
            Resource resource;
            ResourceCategory resourceCategory = null;
            if (ViewInfo.ShowOnlySelectedResource)
                resource = cellContainer.Cells[0].ResourceCategory?.SelectedResource ?? cellContainer.Cells[0].Resource;
            else {
                resource = cellContainer.Cells[0].Resource;
                resourceCategory = cellContainer.Cells[0].ResourceCategory;
            }
            // Cell 0 seeds the first run, so the loop starts at 1, and the last open run is added
            // after the loop.
            for (int i = 1; i < cellCount; i++) {
                SchedulerViewCellBase cell = cellContainer.Cells[i];
                if (!cell.Resource.Equals(resource) || (ViewInfo.View.ActualGroupType == SchedulerGroupType.Date && !resource.Equals(ResourceEmpty.Resource))) {
                    result.Add(CreateCellContainerLayoutInfo(cellContainer, firstIndex, lastIndex, resource, resourceCategory));
                    firstIndex = i;
                    if (ViewInfo.ShowOnlySelectedResource)
                        resource = cell.ResourceCategory?.SelectedResource ?? cell.Resource;
                    else {
                        resource = cell.Resource;
                        resourceCategory = cell.ResourceCategory;
                    }
                }
                lastIndex = i;
            }
            result.Add(CreateCellContainerLayoutInfo(cellContainer, firstIndex, lastIndex, resource, resourceCategory));
            return result;
        }
        CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer, int firstIndex, int lastIndex, Resource resource, ResourceCategory resourceCategory) {
            CellContainerLayoutInfo result = CreateCellContainerLayoutInfo(cellContainer);
            result.FirstCellIndex = firstIndex;
            result.LastCellIndex = lastIndex;
            result.Resource = resource;
            result.ResourceCategory = resourceCategory;
            return result;
        }
    }
}
