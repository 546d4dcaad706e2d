/*
 * Three cell-layout calculators, one each for no grouping, grouping by date and grouping by
 * resource, that add no members of their own and pass the graphics cache, view info and painter
 * straight to the matching Day view base class, so all cell layout comes from those bases.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region WorkWeekViewGroupByNoneCellsLayoutCalculator
    public class WorkWeekViewGroupByNoneCellsLayoutCalculator : DayViewGroupByNoneCellsLayoutCalculator {
        public WorkWeekViewGroupByNoneCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
    #region WorkWeekViewGroupByDateCellsLayoutCalculator
    /// <summary>
    /// Each constructor only forwards its three arguments, so any change in cell layout must be
    /// made in the base class or by overriding here.
    /// </summary>
    public class WorkWeekViewGroupByDateCellsLayoutCalculator : DayViewGroupByDateCellsLayoutCalculator {
        public WorkWeekViewGroupByDateCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
    #region WorkWeekViewGroupByResourceCellsLayoutCalculator
    public class WorkWeekViewGroupByResourceCellsLayoutCalculator : DayViewGroupByResourceCellsLayoutCalculator {
        /// <summary>
        /// The argument order (cache, view info, painter) must match the base constructor's
        /// signature.
        /// </summary>
        public WorkWeekViewGroupByResourceCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
}
