/*
 * Root UI Automation pane for the month view. Its children depend on grouping. When grouped by
 * resource with at least one resource header, it has a resource header panel plus a calendar row.
 * Otherwise it has a single calendar area with no resource id. GetChildrenInfo reports the same
 * shape, keyed per child kind. Appointment changes clear only the appointment subtree, while any
 * other change clears all children so they are rebuilt.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
  public class MonthViewAccessible : BaseViewAccessible {
    public MonthViewAccessible(MonthView view) : base(view) { }
    public MonthView MonthView { get { return (MonthView)View; } }
    protected override AccessibleRole GetRole() {
      return AccessibleRole.Pane;
    }
    protected bool IsResourceGroup {
      get {
        // Grouping by resource alone is not enough; at least one resource header must be laid out.
        return ((MonthView != null) && (MonthView.ViewInfo != null) && (MonthView.Control.GroupType == SchedulerGroupType.Resource)
          && (MonthView.ViewInfo.ResourceHeaders.Count > 0));
      }
    }
    protected override ChildrenInfo GetChildrenInfo() {
      ChildrenInfo info = base.GetChildrenInfo();
      if(MonthView != null)
        if(IsResourceGroup) {
          info["Resources"] = 1;
          info["Calendar row"] = 1;
        } else
          info["Calendar area"] = 1;
      return info;
    }
    protected override void OnChildrenCountChanged() {
      if(MonthView != null) {
        if(IsResourceGroup) {
          AddChild(new ResourceHeaderPanelAccessible(MonthView));
          AddChild(new MonthViewCalendarRow(MonthView));
        } else
          AddChild(new MonthViewCalendarArea(MonthView, null));
      }
      base.OnChildrenCountChanged();
    }
    protected internal override void UpdateChildren(AccessibilityChangeType changeType) {
      if(changeType == AccessibilityChangeType.Appointments) {
        // Only the appointment elements are cleared here; cell and header children are kept.
        AppointmentsAccessible?.ForceClearChildren();
        return;
      }
      ForceClearChildren();
    }
    protected override IEnumerable<BaseAccessible> GetSelectedCellsAccessible() {
      return FindAllAccessible(a => a is MonthViewDayAccessible && ((a.State & AccessibleStates.Selected) != 0), false);
    }
  }
}
