/*
 * Lays out appointments in a month view by reusing week rows that were laid out on an earlier
 * pass. CalculateLayout first shifts the more-buttons and appointment bounds of already-calculated
 * weeks to their current position, then hands over to the base calculation.
 * PrepareCellInfoCollection passes on only the cell infos of weeks not yet calculated.
 * CopyCalculatedAppointmentViewInfosToCellContainer marks a week as calculated once it holds
 * appointment view infos, so that week is reused on later passes.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
    public class MonthViewAppointmentAutoHeightLayoutCalculator : WeekViewAppointmentAutoHeightLayoutCalculator {
        #region Fields

        /// <summary>
        /// Only read through ActualCompressWeekEnd, which ShouldRecalcSnapToCells uses.
        /// </summary>
        bool actualCompressWeekEnd;

        #endregion

        public MonthViewAppointmentAutoHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter, bool actualCompressWeekEnd)
            : base(viewInfo, contentCalculator, cache, painter) {
            this.actualCompressWeekEnd = actualCompressWeekEnd;
        }

        #region Properties
        protected override bool UseSmartPrepareAppointments {
            get { return true; }
        }
        internal bool ActualCompressWeekEnd { get { return actualCompressWeekEnd; } }
        #endregion

        protected internal override bool ShouldRecalcSnapToCells(AppointmentViewInfoCollection snapResult) {
            // True only when snapping produced no view infos and the weekend is compressed.
            return snapResult.Count == 0 && ActualCompressWeekEnd;
        }
        public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments,
            ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            IEnumerable<IVisuallyContinuousCellsInfo> allContainers = cellsInfos.SelectMany(ci => ci.CellsInfoCollection).OfType<IVisuallyContinuousCellsInfo>();
            // Many cell infos share one week, so Distinct makes each week's appointments shift
            // once. A null from a failed cast may remain and is skipped below.
            IEnumerable<MonthSingleWeekViewInfo> allScrollableContainers = allContainers.Select(ci => ci.ScrollContainer as MonthSingleWeekViewInfo).Distinct();
            foreach (IVisuallyContinuousCellsInfo info in allContainers) {
                MonthSingleWeekViewInfo mswvi = info.ScrollContainer as MonthSingleWeekViewInfo;
                // Calculated weeks are left out by PrepareCellInfoCollection, so their
                // more-buttons are moved and added to the result here.
                if (mswvi != null && mswvi.IsCalculated) {
                    ViewBaseItemsBoundsShifter shifter = ViewBaseItemsBoundsShifter.CreateShifter(mswvi);
                    shifter.ShiftMoreButtonsBounds(info.MoreButtons);
                    foreach (MoreButton button in info.MoreButtons) {
                        if (button != null)
                            result.MoreButtons.Add(button);
                    }
                }
            }
            foreach (MonthSingleWeekViewInfo msvi in allScrollableContainers) {
                if (msvi != null && msvi.IsCalculated) {
                    ViewBaseItemsBoundsShifter shifter = ViewBaseItemsBoundsShifter.CreateShifter(msvi);
                    shifter.ShiftAppointmentViewInfoBounds();
                    // Stores the current bounds as the previous ones for the next pass.
                    msvi.PrevCalculatedBounds = msvi.Bounds;
                }
            }
            base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
        }
        protected override VisuallyContinuousCellsInfoCollection PrepareCellInfoCollection(ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            VisuallyContinuousCellsInfoCollection collection = new VisuallyContinuousCellsInfoCollection();
            // Cell infos whose container is not a SingleWeekViewInfo are dropped.
            foreach (IVisuallyContinuousCellsInfoCore info in cellsInfos.SelectMany(ci => ci.CellsInfoCollection)) {
                SingleWeekViewInfo item = info.ScrollContainer as SingleWeekViewInfo;
                if (item != null && !item.IsCalculated)
                    collection.Add(info);
            }
            return collection;
        }
        protected override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
            base.CopyCalculatedAppointmentViewInfosToCellContainer(appointmentViewInfos, cellsInfo);
            SingleWeekViewInfo container = cellsInfo.ScrollContainer as SingleWeekViewInfo;
            // A week with no appointment view infos stays uncalculated and is prepared again on
            // the next pass.
            if (container != null && container.AppointmentViewInfos.Count != 0)
                container.IsCalculated = true;
        }
    }
}
