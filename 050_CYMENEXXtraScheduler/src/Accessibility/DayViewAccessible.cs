/*
 * Exposes a day view to accessibility clients as a table. Its children are built in a fixed order:
 * one element per time ruler, a resource header panel when resource headers exist, the day header
 * panel, an all-day area when it is shown, and the time cells. GetChildrenInfo reports counts for
 * the same groups that OnChildrenCountChanged creates. The UI Automation grid and table patterns
 * are answered by this object itself, which reads column headers from the day header panel, row
 * headers from a time ruler element, and cells from the day columns under the time cells.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.UIAutomation;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class DayViewAccessible : BaseViewAccessible, ISelectionProvider, ITableProvider, IGridProvider {
        public DayViewAccessible(DayView view)
            : base(view) {
        }
        public DayView DayView { get { return (DayView)View; } }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Table;
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo info = base.GetChildrenInfo();
            if (this.DayView?.ViewInfo != null) {
                if (this.DayView.ViewInfo.TimeRulers != null && this.DayView.ViewInfo.TimeRulers.Count > 0)
                    info[@"Time Ruler"] = this.DayView.ViewInfo.TimeRulers.Count;
                if (this.DayView.ViewInfo.ResourceHeaders != null && this.DayView.ViewInfo.ResourceHeaders.Count > 0)
                    info["Resource Headers"] = 1;
                info["Day Headers"] = 1;
                if (this.DayView.ShowAllDayArea)
                    info["All-Day Area"] = 1;
                info["Time Cells"] = 1;
            }
            return info;
        }
        protected override void OnChildrenCountChanged() {
            // Without view info no children are added and the base handler is not called.
            if (this.DayView?.ViewInfo == null) return;
            foreach (TimeRulerViewInfo ri in this.DayView.ViewInfo.TimeRulers)
                AddChild(new TimeRulerAccessible(this.DayView, ri.Ruler));
            if (this.DayView.ViewInfo.ResourceHeaders.Count > 0)
                AddChild(new ResourceHeaderPanelAccessible(this.DayView));
            AddChild(new DayHeaderPanelAccessible(this.DayView));
            if (this.DayView.ShowAllDayArea)
                AddChild(new AllDayAreaAccessible(this.DayView));
            AddChild(new TimeCellsAccessible(this.DayView));
            base.OnChildrenCountChanged();
        }
        /// <summary>
        /// Scroll and appointment changes only drop the appointment children so they are rebuilt
        /// later; any other change type leaves the child tree untouched.
        /// </summary>
        protected internal override void UpdateChildren(AccessibilityChangeType changeType) {
            if (
                changeType == AccessibilityChangeType.Scroll ||
                changeType == AccessibilityChangeType.Appointments) {
                AppointmentsAccessible?.ForceClearChildren();
            }
        }
        protected override object GetPatternProvider(AutomationPattern pattern) {
            if (pattern == AutomationPattern.Grid || pattern == AutomationPattern.Table)
                return this;
            else
                return base.GetPatternProvider(pattern);
        }
        protected override IEnumerable<BaseAccessible> GetSelectedCellsAccessible() {
            List<BaseAccessible> result = FindAllAccessible(delegate(BaseAccessible a) {
                return a is BaseTimeCellAccessible && (a.State & AccessibleStates.Selected) != 0;
            }, false);
            return result;
        }
        /// <summary>
        /// Returns null when no day header panel is among the children.
        /// </summary>
        IRawElementProviderSimple[] ITableProvider.GetColumnHeaders() {
            BaseAccessible headerPanel = FindAccessible(delegate(BaseAccessible a) {
                return a is DayHeaderPanelAccessible;
            });
            var result = headerPanel?.Children.Select(a => a.AutomationElementProvider).ToArray();
            return result;
        }
        IRawElementProviderSimple[] ITableProvider.GetRowHeaders() {
            BaseAccessible rulersPanel = FindAccessible(delegate(BaseAccessible a) {
                return a is TimeRulerAccessible;
            });
            var result = rulersPanel?.Children.Select(a => a.AutomationElementProvider).ToArray();
            return result;
        }
        /// <summary>
        /// Cells are reached column first: GetItem picks a day column, then a row inside it.
        /// </summary>
        RowOrColumnMajor ITableProvider.RowOrColumnMajor {
            get { return RowOrColumnMajor.ColumnMajor; }
        }
        /// <summary>
        /// Both counts fall back to 0 when the matching panel has not been created.
        /// </summary>
        int IGridProvider.ColumnCount {
            get { return FindAccessible(delegate(BaseAccessible a) { return a is DayHeaderPanelAccessible; })?.Children.Count ?? 0; }
        }
        int IGridProvider.RowCount {
            get { return FindAccessible(delegate(BaseAccessible a) { return a is TimeRulerAccessible; })?.Children.Count ?? 0; }
        }
        /// <summary>
        /// Column indexes the day columns under the time cells, and row indexes the cells inside
        /// that column; for example, GetItem(3, 1) returns the fourth cell of the second day
        /// column. Indexes past either count yield null.
        /// </summary>
        IRawElementProviderSimple IGridProvider.GetItem(int row, int column) {
            TimeCellsAccessible cells = (TimeCellsAccessible)FindAccessible(delegate(BaseAccessible a) {
                return a is TimeCellsAccessible;
            });
            if (cells != null && column < cells.ChildCount) {
                DayColumnAccessible col = cells.Children[column] as DayColumnAccessible;
                if (row < col.ChildCount) {
                    return col.Children[row]?.AutomationElementProvider;
                }
            }
            return null;
        }
    }
}
