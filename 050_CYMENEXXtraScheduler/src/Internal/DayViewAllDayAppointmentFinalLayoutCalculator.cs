/*
 * Lays out all-day appointments in the day view's all-day area, turning preliminary rows (a
 * Position plus start and end cell indexes) into view infos with pixel bounds, and then publishing
 * them into the view's shared collections. Only the all-day scroll container is processed.
 * CalculateFinalLayoutForCellInfo walks the rows, records a bottom offset per row and drops rows
 * that do not fit unless the all-day scrollbar is visible. The Copy methods replace the
 * container's view infos, the status-line entries and the scroll more buttons, each while holding
 * the target collection's lock. Cancellation is checked throughout: partial view infos are
 * disposed and an empty collection is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal {
    internal class DayViewAllDayAppointmentFinalLayoutCalculator : AppointmentFinalLayoutCalculator {
        /// <summary>
        /// Fixed at construction: true only when both the display option and the painter allow
        /// shadows.
        /// </summary>
        private readonly bool showShadow;
        public DayViewAllDayAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache)
            : base(viewInfo, cache) {
            showShadow = AppointmentDisplayOptions.ShowShadows && Painter.ShowAppointmentShadow;
            // When grouping by date the all-day columns line up with resource headers, otherwise
            // with date headers; CalculateViewInfoBounds indexes Headers by cell index, so the
            // chosen collection must match the cells one to one.
            if (viewInfo.View.ActualGroupType == SchedulerGroupType.Date)
                Headers = DayView.ViewInfo.PreliminaryLayoutResult.ResourceHeaders;
            else
                Headers = DayView.ViewInfo.PreliminaryLayoutResult.DateHeaders;
        }
        protected override AppointmentPainter Painter { get { return DayView.ViewInfo.Painter.AllDayAppointmentPainter; } }
        /// <summary>
        /// The gap between stacked rows; it is added to every row height and subtracted once at the
        /// end, so n rows occupy n*height + (n-1)*offset pixels.
        /// </summary>
        protected override int AppointmentOffset { get { return Painter.VerticalInterspacing; } }
        protected override SchedulerViewCellContainerCollection GetCellContainers() {
            SchedulerViewCellContainerCollection result = new SchedulerViewCellContainerCollection();
            result.Add(DayView.ViewInfo.PreliminaryLayoutResult.AllDayAreaScrollContainer);
            return result;
        }
        /// <summary>
        /// Keeps only the collections whose interval is all-day, so timed intervals from the base
        /// are not laid out here.
        /// </summary>
        protected override IList<AppointmentLayoutInfoCollection> GetAppointmentLayoutInfoCollections() {
            return base.GetAppointmentLayoutInfoCollections().Where(x => x.Interval.AllDay).ToList();
        }
        protected override AppointmentStatusDisplayType StatusDisplayType { get { return AppointmentDisplayOptions.AllDayAppointmentsStatusDisplayType; } }
        protected DayView DayView { get { return ViewInfo.View as DayView; } }
        DayViewAppointmentDisplayOptions AppointmentDisplayOptions { get { return DayView.AppointmentDisplayOptions; } }
        bool ShowShadow { get { return showShadow; } }
        SchedulerHeaderCollection Headers { get; }
        /// <summary>
        /// Disposes and clears the old view infos before adding the new ones, all under the
        /// collection's lock, so a reader that also takes the lock never sees a half-replaced list.
        /// </summary>
        internal override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, SchedulerViewCellContainer cellContainer) {
            var appointmentViewInfoCollection = cellContainer.AppointmentViewInfos;
            lock (appointmentViewInfoCollection)
            {
                cellContainer.AppointmentViewInfos.ForEach(x => x.Dispose());
                cellContainer.AppointmentViewInfos.Clear();
                cellContainer.AppointmentViewInfos.AddRange(appointmentViewInfos);
            }

            // Statuses are built outside any lock, across every cell container of the day view and
            // not only the all-day one, and then swapped in under the statuses lock.
            DayViewAllDayAppointmentStatusesCalculator calculator = new DayViewAllDayAppointmentStatusesCalculator(DayView.ViewInfo);

            var statuses = calculator.CreateAllDayAppointmentStatuses(appointmentViewInfos, DayView.ViewInfo.CellContainers);
            var allDayAppointmentsStatusesCollection = DayView.ViewInfo.AllDayAppointmentsStatuses;
            lock (allDayAppointmentsStatusesCollection)
            {
                DayView.ViewInfo.AllDayAppointmentsStatuses.Clear();
                DayView.ViewInfo.AllDayAppointmentsStatuses.AddRange(statuses);
            }
        }
        internal override void AfterCalculated(SchedulerViewCellContainer cellContainer) {
            cellContainer.IsCalculated = true;
            // Picks up the control's current right-to-left setting each time a container finishes.
            cellContainer.IsRightToLeft = DayView.Control.IsRightToLeft;
        }
        protected override AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
            return new DayViewAllDayAppointmentContentLayoutCalculator(ViewInfo, Painter);
        }
        internal override bool ShouldCalculatedLayout(SchedulerViewCellContainer cellContainer) {
            // Returns the flag that AfterCalculated sets once a container has been laid out.
            return cellContainer.IsCalculated;
        }
        protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
            var viewInfos = new AppointmentViewInfoCollection();
            if (appointmentLayoutInfoCollection.Count == 0)
                return viewInfos;

            // One slot per cell, reset to -1 on every pass so that values from a previous layout
            // do not carry over.
            cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat((double)-1, cellContainer.Cells.Count).ToArray();
            if (ViewInfo.ShowNumbersInMoreButtons)
                cellContainer.InvisibleAppointmentCountByCells = new int[cellContainer.Cells.Count];

            // Uses the height of the first visible cell. For example, content height 100, paddings
            // 2 and 2, offset 2 and appointment height 20 give (96+2)/22 = 4, minus 1, so a max
            // index of 3 (rows 0 to 3 fit, as 4*20+3*2 = 86 <= 96).
            int appointmentMaxIndex = CalculateAppointmentMaxIndex(cellContainer.Cells[cellContainer.FirstVisibleIndex].ContentBounds.Height);
            CellContainerLayoutInfo cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
            cellContainerLayoutInfo.MaxAppointmentPosition = appointmentLayoutInfoCollection.MaxPosition;
            foreach (AppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
                if (ViewInfo.CancellationToken.IsCancellationRequested) {
                    viewInfos.ForEach(x => x.Dispose());
                    return new AppointmentViewInfoCollection();
                }

                // Runs before the visibility check, so rows that are skipped below still report
                // their bottom offset. For example, Position 2 with height 20 and offset 2 gives
                // 3*22-2 = 64.
                CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo,
                    (appointmentLayoutInfo.Position + 1) * (AppointmentViewInfoHeight + AppointmentOffset) - AppointmentOffset);

                // With the scrollbar visible, every row gets a view info and can be scrolled to;
                // without it, rows past the last one that fits are dropped.
                if (appointmentLayoutInfo.Position > appointmentMaxIndex && !DayView.AllDayAreaScrollBarVisible)
                    continue;

                AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo);
                viewInfos.Add(viewInfo);
            }
            // Catches a cancellation requested during the last iteration.
            if (ViewInfo.CancellationToken.IsCancellationRequested) {
                viewInfos.ForEach(x => x.Dispose());
                return new AppointmentViewInfoCollection();
            }
            return viewInfos;
        }
        /// <summary>
        /// Pixel top of a row, relative to the area. For example, Position 2 with height 20 and
        /// offset 2 gives 2*22-2 = 42, and CalculateBottomPosition gives 64. The more-buttons
        /// calculator uses both values as scroll positions.
        /// </summary>
        internal virtual double CalculateTopPosition(AppointmentLayoutInfo appointmentLayoutInfo) {
            return appointmentLayoutInfo.Position * (AppointmentViewInfoHeight + AppointmentOffset) - AppointmentOffset;
        }
        internal virtual double CalculateBottomPosition(AppointmentLayoutInfo appointmentLayoutInfo) {
            return (appointmentLayoutInfo.Position + 1) * (AppointmentViewInfoHeight + AppointmentOffset) - AppointmentOffset;
        }
        /// <summary>
        /// Buttons are built from the intermediate layout infos, not from the view infos. Passing
        /// this lets the button calculator use CalculateTopPosition and CalculateBottomPosition.
        /// </summary>
        internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
            var calculator = new DayViewAllDayAreaMoreButtonsCalculator(ViewInfo, this);
            return calculator.CreateMoreButtons(intermediateViewInfos, cellContainer);
        }
        internal override void CopyCalculatedMoreButtonsToCellContainer(MoreButtonCollection moreButtons, SchedulerViewCellContainer cellContainer) {
            lock (DayView.ViewInfo.ScrollMoreButtons) {
                DayView.ViewInfo.ScrollMoreButtons.Clear();
                DayView.ViewInfo.ScrollMoreButtons.AddRange(moreButtons);
            }
        }
        protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
            return new AllDayAppointmentViewInfo(appointment, timeZoneHelper) {
                HighlightLongAppointments = Painter.HighlightLongAppointments
            };
        }
        /// <summary>
        /// The horizontal extent comes from the header anchor bounds, mapped through the painter's
        /// coordinate converter and inset by the cell border and padding; right-to-left swaps which
        /// border side is used. The vertical band runs from the start cell's content top plus
        /// TopPadding to the end cell's bottom minus BottomPadding.
        /// </summary>
        protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
            SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
            SchedulerViewCellBase startCell = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex];
            SchedulerViewCellBase endCell = cellContainer.Cells[appointmentLayoutInfo.EndCellIndex];
            int borderWidthInStart = Painter.IsRightToLeft ? startCell.RightBorderBounds.Width : startCell.LeftBorderBounds.Width;
            int borderWidthInEnd = Painter.IsRightToLeft ? endCell.LeftBorderBounds.Width : endCell.RightBorderBounds.Width;

            Rectangle contentBoundsStart = startCell.ContentBounds;
            Rectangle contentBoundsEnd = endCell.ContentBounds;
            Rectangle startAnchorBounds = Headers[appointmentLayoutInfo.StartCellIndex].AnchorBounds;
            Rectangle endAnchorBounds = Headers[appointmentLayoutInfo.EndCellIndex].AnchorBounds;
            int left = Painter.CoordConverter.Transform(startAnchorBounds,
                startAnchorBounds.Left + borderWidthInStart + Painter.LeftPadding,
                startAnchorBounds.Top).X;
            int right = Painter.CoordConverter.Transform(endAnchorBounds,
                endAnchorBounds.Right - borderWidthInEnd - Painter.RightPadding,
                endAnchorBounds.Bottom).X;

            Rectangle bounds = RectUtils.CreateRectangle(left,
                        contentBoundsStart.Top + Painter.TopPadding,
                        right,
                        Math.Max(0, contentBoundsEnd.Bottom - Painter.BottomPadding));

            double height = AppointmentViewInfoHeight + AppointmentOffset;
            double span = appointmentLayoutInfo.Span;
            // When stretching, the row height is the band height divided by the smaller of the max
            // position and the number of rows that fit. A span that ends less than 0.99 rows short
            // of the last fitting row is extended to reach it. For example, with 4 rows that fit,
            // Position 2 and span 1.5, the gap is 0.5, so the span becomes 2.
            if (StretchAppointments) {
                int intMaxPosition = CalculateAppointmentMaxIndex(contentBoundsStart.Height) + 1;
                height = bounds.Height / (double)Math.Min(cellContainerLayoutInfo.MaxAppointmentPosition, intMaxPosition);
                if ((intMaxPosition - appointmentLayoutInfo.Position - span) < 0.99) {
                    span = intMaxPosition - appointmentLayoutInfo.Position;
                }
            }
            // Without stretching, height is 20+2 = 22. With band top 10, Position 1 and span 1,
            // this gives top 32 and bottom 10+44-2 = 52, so the row is 20 pixels high; Math.Max
            // keeps bottom from going above top.
            int top = bounds.Top + (int)(appointmentLayoutInfo.Position * height);
            int bottom = bounds.Top + (int)((appointmentLayoutInfo.Position + span) * height) - AppointmentOffset;

            return Rectangle.FromLTRB(bounds.Left, top, bounds.Right, Math.Max(top, bottom));
        }
        protected override void CalculateViewInfoBorders(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentViewInfo viewInfo) {
            bool shouldShowBorders = ShouldShowBorders(viewInfo);

            // Left and right borders are drawn only when the appointment starts, or ends, inside
            // the visible interval, so an appointment that runs past an edge shows an open side
            // there.
            viewInfo.HasTopBorder = true;
            viewInfo.HasBottomBorder = true;
            viewInfo.HasLeftBorder = shouldShowBorders &&
                appointmentLayoutInfo.Appointment.Start >= DayView.InnerVisibleIntervals.Start;
            viewInfo.HasRightBorder = shouldShowBorders &&
                appointmentLayoutInfo.Appointment.End <= DayView.InnerVisibleIntervals.End;
        }

        protected override void AfterFinalLayoutCalculation() {
            // On cancellation the base step is skipped as well.
            if (ViewInfo.CancellationToken.IsCancellationRequested)
                return;
            // The scrollbar update is deferred until all running layout threads finish, and it is
            // skipped if the view info has been disposed by then.
            if (ViewInfo.ShouldShowContainerScrollBar())
                DayView.ThreadManager.WhenAllRunningThreadsFinish(vi => {
                    if (!vi.IsDisposed)
                        vi.UpdateContainerScrollBars();
                }, DayView.ViewInfo);
            base.AfterFinalLayoutCalculation();
        }

        bool ShouldShowBorders(AppointmentViewInfo viewInfo) {
            return true;
        }
        /// <summary>
        /// Returns -1, meaning no row fits, when the usable height or the appointment height is not
        /// positive, or when the computed height equals int.MaxValue.
        /// </summary>
        int CalculateAppointmentMaxIndex(int cellHeight) {
            double height = (cellHeight - Painter.TopPadding - Painter.BottomPadding) + AppointmentOffset;
            if (height == int.MaxValue || height <= 0 || AppointmentViewInfoHeight <= 0)
                return -1;
            return (int)(height / (AppointmentViewInfoHeight + AppointmentOffset)) - 1;
        }
    }
}
