/*
 * Creates more buttons for a timeline cell container, at most one per cell. Each button starts at
 * its cell's interval start and carries that cell's invisible appointment count.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System.Collections.Generic;
    using CYMENEX.XtraScheduler.Drawing;

    #region TimelineViewMoreButtonsCalculator
    internal class TimelineViewMoreButtonsCalculator : MoreButtonsCalculator {
        public TimelineViewMoreButtonsCalculator(SchedulerViewInfoBase viewInfo) : base(viewInfo) { }

        TimelineViewInfo ViewInfo { get { return (TimelineViewInfo) base.ViewInfo; } }

        public override MoreButtonCollection CreateMoreButtons(IList<IAppointmentLayoutInfo> intermediateResult, SchedulerViewCellContainer cellContainer) {
            MoreButtonCollection moreButtons = new MoreButtonCollection();
            // Returns an empty collection when more buttons are turned off or there are no
            // per-cell positions.
            if (!ViewInfo.View.ShowMoreButtons || cellContainer.MaxAppointmentPositionByCells == null)
                return moreButtons;
            for (int i = 0; i < cellContainer.Cells.Count; i++) {
                SchedulerViewCellBase srcCell = cellContainer.Cells[i];
                // A positive position always qualifies. Zero qualifies only while the timeline
                // scroll bar is hidden, and a negative value never does.
                bool canAddButton = cellContainer.MaxAppointmentPositionByCells[i] > 0 || 
                    (!ViewInfo.View.TimelineScrollBarVisible &&  cellContainer.MaxAppointmentPositionByCells[i] == 0);                
                if (canAddButton) {
                    // Falls back to 0 when no per-cell invisible counts exist.
                    int invisibleAppointmentCount = cellContainer.InvisibleAppointmentCountByCells?[i] ?? 0;
                    MoreButton button = CreateMoreButton(srcCell, srcCell.Interval.Start, cellContainer.AppointmentLayoutMode, invisibleAppointmentCount);
                    moreButtons.Add(button);
                }
            }
            return moreButtons;
        }
    }
    #endregion
}
