/*
 * Three header-layout calculators, one per grouping mode, that inherit all header layout from the
 * matching Day view calculators and only forward the graphics cache, view info and header painter
 * to them. They take a SchedulerHeaderPainter rather than the more general painter type used for
 * cells.
 */
using CYMENEX.Utils.Drawing;
using System.ComponentModel;

namespace CYMENEX.XtraScheduler.Drawing {
    #region WorkWeekViewGroupByDateHeadersLayoutCalculator
    /// <summary>
    /// EditorBrowsableState.Never hides this class from IntelliSense in other assemblies, but the
    /// class remains public and can still be used.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class WorkWeekViewGroupByDateHeadersLayoutCalculator : DayViewGroupByDateHeadersLayoutCalculator {
        public WorkWeekViewGroupByDateHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
    #region WorkWeekViewGroupByNoneHeadersLayoutCalculator
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class WorkWeekViewGroupByNoneHeadersLayoutCalculator : DayViewGroupByNoneHeadersLayoutCalculator {
        /// <summary>
        /// The constructor adds no logic; header sizes and positions come entirely from the base
        /// calculator.
        /// </summary>
        public WorkWeekViewGroupByNoneHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
    #region WorkWeekViewGroupByResourceHeadersLayoutCalculator
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class WorkWeekViewGroupByResourceHeadersLayoutCalculator : DayViewGroupByResourceHeadersLayoutCalculator {
        /// <summary>
        /// The same forwarding pattern as the other two calculators, so changing a base constructor
        /// affects all three.
        /// </summary>
        public WorkWeekViewGroupByResourceHeadersLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerHeaderPainter painter)
            : base(cache, viewInfo, painter) {
        }
    }
    #endregion
}
