/*
 * Builds the accessibility tree for a WeekView shown as a table. When grouped by resource with
 * resource headers present, it adds a resource header panel and a calendar row. Otherwise it adds
 * a single week element. The declared children counts must match the children actually added.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System.Collections.Generic;
	using CYMENEX.Accessibility;
	using System.Windows.Forms;
	using CYMENEX.UIAutomation;

	public class WeekViewAccessible : BaseViewAccessible {
		public WeekViewAccessible(WeekView view) : base(view) {
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Table;
		}
		WeekView WeekView { get { return (WeekView)View; } }
		/// <summary>
		/// True only with a layout, resource grouping on the control, and at least one resource
		/// header.
		/// </summary>
		protected bool IsResourceGroup {
			get { return WeekView?.ViewInfo != null && 
					WeekView.Control.GroupType == SchedulerGroupType.Resource && WeekView.ViewInfo.ResourceHeaders.Count > 0; }
		}
		protected override ChildrenInfo GetChildrenInfo() {
			var info = base.GetChildrenInfo();
			if (WeekView != null) {
				if (IsResourceGroup) {
					info["Resource row"] = 1;
					info["Calendar area"] = 1;
				}
				else {
					info["Calendar area"] = 1;
				}
			}
			return info;
		}
		protected override void OnChildrenCountChanged() {
			if (WeekView != null) {
				if (IsResourceGroup) {
					AddChild(new ResourceHeaderPanelAccessible(WeekView));
					AddChild(new WeekViewCalendarRow(WeekView));
				}
				else {
					// The null argument is passed for the resource because the ungrouped view has
					// a single week area.
					AddChild(new WeekViewWeekAccessible(WeekView, null));
				}
			}
			base.OnChildrenCountChanged();
		}
		/// <summary>
		/// A scroll or appointment change also clears the appointments container's children. The
		/// view's own children are cleared on every change.
		/// </summary>
		protected internal override void UpdateChildren(AccessibilityChangeType changeType) {
			if (changeType == AccessibilityChangeType.Scroll || changeType == AccessibilityChangeType.Appointments)
				AppointmentsAccessible?.ForceClearChildren();
			base.ForceClearChildren();
		}
		protected override IEnumerable<BaseAccessible> GetSelectedCellsAccessible() {
			return FindAllAccessible(a => a is WeekViewDayAccessible && a.State.HasFlag(AccessibleStates.Selected), false);
		}
	}
}
