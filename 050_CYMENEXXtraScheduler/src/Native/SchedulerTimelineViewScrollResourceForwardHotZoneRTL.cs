/*
 * Right-to-left timeline resource-forward hot zone that swaps which cells the base treats as first
 * and last. The collection's final cell counts as first and index 0 as last. An empty collection
 * makes either lookup throw.
 */
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    #region SchedulerTimelineViewScrollResourceForwardHotZoneRTL
    public class SchedulerTimelineViewScrollResourceForwardHotZoneRTL : SchedulerTimelineViewScrollResourceForwardHotZone {
        public SchedulerTimelineViewScrollResourceForwardHotZoneRTL(WinFormsSchedulerMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        protected override SchedulerViewCellBase GetFirstCell(SchedulerViewCellBaseCollection cells) {
            return cells[cells.Count - 1]; ;
        }
        protected override SchedulerViewCellBase GetLastCell(SchedulerViewCellBaseCollection cells) {
            return cells[0];
        }
    }
    #endregion
}
