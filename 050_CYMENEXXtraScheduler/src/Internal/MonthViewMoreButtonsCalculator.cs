/*
 * Creates the "more" buttons for a month-view cell container, one for each cell whose recorded max
 * appointment position is zero or greater.
 */
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Internal {
    class MonthViewMoreButtonsCalculator : MoreButtonsCalculator {
        public MonthViewMoreButtonsCalculator(SchedulerViewInfoBase viewInfo)
            : base(viewInfo) {
        }
        MonthViewInfo ViewInfo { get { return (MonthViewInfo)base.ViewInfo; } }
        public override MoreButtonCollection CreateMoreButtons(IList<IAppointmentLayoutInfo> intermediateResult, SchedulerViewCellContainer cellContainer) {
            MoreButtonCollection moreButtons = new MoreButtonCollection();
            // Nothing is created when the view hides more buttons or when no per-cell max
            // positions were recorded.
            if (!ViewInfo.View.ShowMoreButtons || cellContainer.MaxAppointmentPositionByCells == null)
                return moreButtons;
            for (int i = 0; i < cellContainer.Cells.Count; i++) {
                SchedulerViewCellBase cell = cellContainer.Cells[i];
                if (cellContainer.MaxAppointmentPositionByCells[i] >= 0.0) {
                    // The hidden-appointment count defaults to 0 when no per-cell counts exist.
                    int appointmentCount = cellContainer.InvisibleAppointmentCountByCells?[i] ?? 0;
                    // Each button is anchored at its cell's start time and uses the container's
                    // layout mode.
                    MoreButton moreButton = CreateMoreButton(cell, cell.Interval.Start, cellContainer.AppointmentLayoutMode, appointmentCount);
                    moreButtons.Add(moreButton);
                }
            }
            return moreButtons;
        }
    }
}
