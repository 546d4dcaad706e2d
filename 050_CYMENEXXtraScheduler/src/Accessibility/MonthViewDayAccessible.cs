/*
 * Exposes one day cell of a month view to accessibility and UI Automation clients, including the
 * selection-item pattern. The object keeps only the day and the resource id. It looks up the live
 * cell in the view's layout on each call, so bounds, name and owner follow the current layout and
 * are empty when no cell matches. Selection state is read from the scheduler's current selection.
 * Select, AddToSelection and RemoveFromSelection each compute a new interval and pass it to
 * SetControlSelection, which writes it back to the scheduler and raises its change notifications.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class MonthViewDayAccessible : BaseSchedulerElementAccessible, ISelectionItemProvider {
        private DateTime day;
        private object resourceId;

        public MonthViewDayAccessible(MonthView view, MonthSingleWeekCell cell) : base(view) {
            // Without a cell, the day falls back to the current date and time and resourceId to
            // null, so later lookups and selection checks ignore the resource.
            day = cell?.Date ?? DateTime.Now;
            resourceId = cell?.Resource?.Id;
        }

        public MonthView MonthView => (MonthView)View;

        private MonthSingleWeekCell GetCell() {
            var view = MonthView;
            if(view == null)
                return null;
            var viewInfo = view.ViewInfo;
            if(viewInfo == null)
                return null;
            // A null resourceId matches every cell container; the first month cell whose Date
            // equals the stored day wins.
            return viewInfo.CellContainers.Where(n => resourceId == null || n.Resource.Id == resourceId).SelectMany(n => n.Cells).OfType<MonthSingleWeekCell>().FirstOrDefault(n => n.Date == day);
        }

        public override System.Drawing.Rectangle ClientBounds => GetCell()?.Bounds ?? System.Drawing.Rectangle.Empty;

        protected override AccessibleRole GetRole() => AccessibleRole.Cell;
        /// <summary>
        /// The "M" format gives the month-day pattern of the current culture; with no matching cell
        /// the name is empty.
        /// </summary>
        protected override string GetName() => GetCell()?.Date.ToString("M") ?? "";

        public override void Dispose() {
            if(IsDisposed)
                return;
            resourceId = null;
            base.Dispose();
        }

        public override object GetOwner() => GetCell();

        protected override AccessibleStates GetState() {
            var result = base.GetState() | AccessibleStates.Focusable | AccessibleStates.Selectable | AccessibleStates.MultiSelectable;
            if(Selected)
                result |= AccessibleStates.Selected;
            if(Focused)
                result |= AccessibleStates.Focused;
            return result;
        }

        /// <summary>
        /// The check is half-open: for an interval from March 3 to March 5, March 3 and March 4 are
        /// inside and March 5 is not.
        /// </summary>
        private bool IsMeInInterval(TimeInterval interval) => day >= interval.Start && day < interval.End;

        /// <summary>
        /// With a resource id, the selection must also belong to that resource; without one, only
        /// the interval is tested.
        /// </summary>
        protected bool Selected => resourceId != null ? View?.Control.Selection != null && View.Control.Selection.Resource.Id == resourceId && IsMeInInterval(View.Control.Selection.Interval) : View?.Control.Selection != null && IsMeInInterval(View.Control.Selection.Interval);
        /// <summary>
        /// The focused day is the moving end of the selection. For a forward selection from March 3
        /// to March 6 that is March 5, the day before the exclusive end; otherwise it is the start,
        /// March 3.
        /// </summary>
        private bool Focused => Selected && (!View.Control.Selection.Forward ? View.Control.Selection.Interval.Start == day : View.Control.Selection.Interval.End.AddDays(-1) == day);
        protected override object GetPatternProvider(AutomationPattern pattern) => pattern == ExPatterns.SelectionItem ? this : base.GetPatternProvider(pattern);
        private TimeInterval GetMyInterval() => new TimeInterval(day, day.AddDays(1));
        /// <summary>
        /// Falls back to an EmptyResource when no resource header carries the stored id, including
        /// when resourceId is null.
        /// </summary>
        private Resource GetMyResource() => MonthView?.ViewInfo?.ResourceHeaders.FirstOrDefault(n => n.Resource.Id == resourceId)?.Resource ?? new EmptyResource();

        #region ISelectionItemProvider Members

        void ISelectionItemProvider.Select() => SetControlSelection(GetMyInterval());
        void ISelectionItemProvider.AddToSelection() {
            var interval = GetMyInterval();
            var resource = GetMyResource();
            // Extends the selection only when the day is not already inside it and it belongs to
            // the same resource. The resources are compared by id.
            if(Scheduler?.Selection == null || interval == null || Scheduler.Selection.Interval.Contains(interval) || !object.Equals(Scheduler.Selection.Resource?.Id, resource.Id))
                return;
            // The merged interval replaces the whole selection through SetControlSelection, for
            // the resource already checked to match.
            var mergedInterval = Scheduler.Selection.Interval.Merge(interval);
            SetControlSelection(mergedInterval);
        }

        void ISelectionItemProvider.RemoveFromSelection() {
            var interval = GetMyInterval();
            var resource = GetMyResource();
            if(Scheduler?.Selection == null || interval == null || !Scheduler.Selection.Interval.Contains(interval) || !object.Equals(Scheduler.Selection.Resource?.Id, resource.Id))
                return;
            // Removing a day from inside the selection can split it in two, and only the longest
            // remaining part is kept. For a selection from March 1 to March 11 without March 5,
            // the parts are four and five days long, so March 6 to March 11 survives. On a tie,
            // the earlier part stays because the comparison is strict.
            var subtractedIntervals = Scheduler.Selection.Interval.Subtract(interval);
            // When nothing remains, the selection is left as it is.
            if(subtractedIntervals.Count <= 0)
                return;
            TimeInterval longestSubtractedInterval = subtractedIntervals[0];
            for(int i = 1; i < subtractedIntervals.Count; i++)
                if(subtractedIntervals[i].Duration > longestSubtractedInterval.Duration)
                    longestSubtractedInterval = subtractedIntervals[i];
            SetControlSelection(longestSubtractedInterval);
        }
        private void SetControlSelection(TimeInterval interval) {
            if(Scheduler == null || interval == null)
                return;
            var resource = GetMyResource();
            var selection = new SchedulerViewSelection {
                Resource = resource,
                Interval = interval.Clone(true),
                FirstSelectedInterval = interval.Clone(true)
            };
            // Nothing is written when the new selection equals the current one and no appointments
            // are selected. Otherwise, appointment and dependency selections are cleared first;
            // then the new selection is stored, pushed to the mouse handler, announced and
            // redrawn, in that order.
            if(Scheduler.SelectedAppointments.Count > 0 || !selection.Equals(Scheduler.Selection)) {
                Scheduler.AppointmentSelectionController.ClearSelection();
                Scheduler.AppointmentDependencySelectionController.ClearSelection();
                Scheduler.Selection = selection;
                Scheduler.MouseHandler.UpdateActiveViewSelection(Scheduler.Selection);
                Scheduler.InnerControl.RaiseSelectionChanged();
                Scheduler.InnerControl.RaiseUpdateUI();
                Scheduler.MouseHandler.Redraw();
            }
        }

        bool ISelectionItemProvider.IsSelected => Selected;
        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer => ViewAccessible?.AutomationElementProvider;
        #endregion

        /// <summary>
        /// Walks up the parent chain to the nearest MonthViewAccessible; it is null when there is
        /// none, which also makes SelectionContainer null.
        /// </summary>
        protected MonthViewAccessible ViewAccessible {
            get {
                var parent = ParentCore;
                while(parent != null) {
                    if(parent is MonthViewAccessible)
                        break;
                    parent = parent.ParentCore;
                }
                return parent as MonthViewAccessible;
            }
        }
    }
}
