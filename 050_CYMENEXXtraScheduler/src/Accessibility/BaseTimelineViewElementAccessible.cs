/*
 * Serves as the base for accessible elements inside a timeline view: it casts the wrapped view to
 * TimelineView and exposes that view's layout info, or null when no view is set.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class BaseTimelineViewElementAccessible : BaseSchedulerElementAccessible {
        public BaseTimelineViewElementAccessible(TimelineView view) : base(view) { }
        public TimelineView TimelineView { get { return (TimelineView)View; } }
        protected TimelineViewInfo ViewInfo { get { return this.TimelineView?.ViewInfo; } }
    }
}
