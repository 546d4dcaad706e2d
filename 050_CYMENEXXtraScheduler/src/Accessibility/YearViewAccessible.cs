/*
 * Accessible element for the year view. It places a calendar area, a day-of-week header strip and
 * a month-name strip ahead of the appointments container from the base view element, and reports
 * selected days as the view's selection.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public class YearViewAccessible : BaseViewAccessible
    {
        public YearViewAccessible(YearView view)
            : base(view)
        {
        }
        public YearView YearView { get { return (YearView)View; } }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            ChildrenInfo info = base.GetChildrenInfo();
            info["Calendar Area"] = 1;
            info["Week days"] = 1;
            info["Month names"] = 1;
            return info;
        }
        
        protected override void OnChildrenCountChanged()
        {
            // Without a year view nothing is added, not even the appointments container, because
            // the base call is skipped as well.
            if (YearView != null)
            {
                // These three are added before the base call, so they precede the appointments
                // container in child order.
                AddChild(new YearViewCalendarArea(this.YearView));
                AddChild(new YearViewDayOfWeekHeaders(this.YearView));
                AddChild(new YearViewMonthHeaders(this.YearView));
                base.OnChildrenCountChanged();
            }
        }
        protected internal override void UpdateChildren(AccessibilityChangeType changeType)
        {
            // Appointment changes only clear the appointments container's children. Any other
            // change clears all of this element's children, instead of the base behavior of
            // resetting the appointment collection.
            if (changeType == AccessibilityChangeType.Appointments)
            {
                AppointmentsAccessible?.ForceClearChildren();
                return;
            }
            base.ForceClearChildren();
        }

        protected override IEnumerable<BaseAccessible> GetSelectedCellsAccessible()
        {
            // Selected days are day elements whose state includes the Selected flag.
            return FindAllAccessible(a => a is YearViewDayAccessible && (a.State & AccessibleStates.Selected) != 0, false);
        }
    }
}
