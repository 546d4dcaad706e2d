/*
 * Exposes a timeline view to accessibility clients as a table. Its children are one time scale
 * element per scale level whose first header is a TimeScaleHeader, a resource header panel when
 * resource headers exist, a selection bar when it is visible, and one timeline element per
 * resource timeline, in that order. Appointment changes clear only the appointment children, while
 * any other change clears the whole child list so it is rebuilt. Selected cells are the timeline
 * cell elements whose state carries the Selected flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class TimelineViewAccessible : BaseViewAccessible {
        public TimelineViewAccessible(TimelineView view)
            : base(view) {
        }
        public TimelineView TimelineView { get { return (TimelineView)View; } }
        protected TimelineViewInfo ViewInfo { get { return this.TimelineView?.ViewInfo; } }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Table;
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo info = base.GetChildrenInfo();
            // Without view info only the base counts are reported, and OnChildrenCountChanged adds
            // nothing.
            if (ViewInfo != null) {
                info[@"Time TimeScale"] = ViewInfo.ScaleLevels.Count;
                if (View.ViewInfo.ResourceHeaders.Count > 0)
                    info["Resource Headers"] = 1;
                if (TimelineView.SelectionBar.Visible)
                    info["Selection Bar"] = 1;
                info[@"Timeline"] = ViewInfo.Timelines.Count;
            }
            return info;
        }
        protected override void OnChildrenCountChanged() {
            if (ViewInfo == null) return;
            foreach (SchedulerHeaderLevel level in ViewInfo.ScaleLevels) {
                // Levels with no headers, or whose first header is not a time scale header, get no
                // element.
                if (level.Headers.Count > 0 && level.Headers[0] is TimeScaleHeader) {
                    AddChild(new TimeScaleAccessible(TimelineView, ((TimeScaleHeader)level.Headers[0]).Scale));
                }
            }
            if (View.ViewInfo.ResourceHeaders.Count > 0)
                AddChild(new ResourceHeaderPanelAccessible(View));
            if (TimelineView.SelectionBar.Visible)
                AddChild(new SelectionBarAccessible(TimelineView));
            // Each timeline is identified by its resource, so the element can locate it again
            // after relayout.
            foreach (var n in ViewInfo.Timelines) {
                AddChild(new TimelineAccessible(TimelineView, n.Resource));
            }
            base.OnChildrenCountChanged();
        }
        protected internal override void UpdateChildren(AccessibilityChangeType changeType) {
            if (changeType == AccessibilityChangeType.Appointments) {
                AppointmentsAccessible?.ForceClearChildren();
            }
            else
                ForceClearChildren();
        }
        protected override IEnumerable<BaseAccessible> GetSelectedCellsAccessible() {
            List<BaseAccessible> result = FindAllAccessible(delegate(BaseAccessible a) {
                return a is TimelineCellAccessible && (a.State & AccessibleStates.Selected) != 0;
            }, false);
            return result;
        }
    }
}
