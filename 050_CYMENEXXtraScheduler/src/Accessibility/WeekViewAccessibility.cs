/*
 * Builds the week view's accessible calendar area: a pane with one week list per resource header,
 * each list holding one item per day cell. Lists and items hold no layout objects. They keep a
 * resource id, and items also keep a date, then look up the matching cell container and cell in
 * the current view info whenever they are queried. Day items implement the UI Automation selection
 * item pattern by turning Select, AddToSelection and RemoveFromSelection into a new scheduler
 * selection interval for their resource. They report their selected and focused state from the
 * scheduler's current selection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class WeekViewCalendarRow : BaseSchedulerElementAccessible {
        public WeekViewCalendarRow(WeekView view) : base(view) { }
        private WeekView WeekView { get { return (WeekView)View; } }
       
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Pane;
        }
        public override Rectangle ClientBounds {
            get {
                // This guard also keeps Max and Min below from running on an empty array, which
                // would throw.
                if (this.WeekView?.ViewInfo == null || this.WeekView.ViewInfo.CellContainers.Count == 0) return Rectangle.Empty;
                var cells = this.WeekView.ViewInfo.CellContainers.ToArray();
                // The bounds are the union of all cell containers; containers at (0,0,100,50) and
                // (0,50,100,50) give left 0, top 0, right 100, bottom 100, so the result is a
                // 100x100 rectangle.
                int right = cells.Max(n => n.Bounds.Right);
                int bottom = cells.Max(n => n.Bounds.Bottom);
                int left = cells.Min(n => n.Bounds.Left);
                int top = cells.Min(n => n.Bounds.Top);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo info = base.GetChildrenInfo();
            // One week list per resource header, or 0 when there is no view info.
            info[@"Calendar area"] = this.WeekView?.ViewInfo?.ResourceHeaders.Count ?? 0;
            return info;
        }
        protected override void OnChildrenCountChanged() {
            if (this.WeekView?.ViewInfo == null) return;
            // In Tabs style the resource headers are enumerated as TabArea, and otherwise as
            // ResourceHeader; foreach casts each element to that type, and both paths take only
            // the resource id.
            if (this.WeekView.Control.OptionsView.ResourceCategories.ResourceDisplayStyle == ResourceDisplayStyle.Tabs) {
                
                foreach (TabArea n in this.WeekView.ViewInfo.ResourceHeaders) {
                    AddChild(new WeekViewWeekAccessible(WeekView, n.Resource.Id));
                }
            }
            else {
                foreach (ResourceHeader n in this.WeekView.ViewInfo.ResourceHeaders) {
                    AddChild(new WeekViewWeekAccessible(WeekView, n.Resource.Id));
                }
            }
            base.OnChildrenCountChanged();
        }
        protected override String GetName() {
            return "Calendar Area";
        }
    }
    public class WeekViewWeekAccessible : BaseSchedulerElementAccessible {
        /// <summary>
        /// A null id matches any cell container; otherwise ids are compared with == on object, that
        /// is, by reference.
        /// </summary>
        object resourceId;
        public WeekViewWeekAccessible(WeekView view, object resourceId) : base(view) {
            this.resourceId = resourceId;
        }
        public WeekView WeekView { get { return (WeekView)View; } }
        /// <summary>
        /// Returns null when there is no view info, when no container matches, or when the match is
        /// not a SingleWeekViewInfo.
        /// </summary>
        SingleWeekViewInfo GetWeek() {
            return this.WeekView?.ViewInfo?.CellContainers.FirstOrDefault(n => resourceId == null ||
                resourceId == n.Resource.Id) as SingleWeekViewInfo;
        }
        public override Rectangle ClientBounds {
            get { return GetWeek()?.Bounds ?? Rectangle.Empty; }
        }
       
        protected override AccessibleRole GetRole() {
            return AccessibleRole.List;
        }

        protected override string GetName() {
            // First throws when no resource header has this id.
            if (this.WeekView?.ViewInfo != null && resourceId != null)
                return this.WeekView.ViewInfo.ResourceHeaders.First(n => n.Resource.Id == resourceId).Resource.Caption;
            return "Day Cells";
        }
        protected override ChildrenInfo GetChildrenInfo() {
            var week = GetWeek();
            if (week != null)
                return new ChildrenInfo("Week Days", week.Cells.Count);
            else
                return new ChildrenInfo("Week Days", 0);
        }
        protected override void OnChildrenCountChanged() {
            var week = GetWeek();
            // Each day item keeps only the cell's date and the resource id and re-finds its cell
            // on demand.
            if (week != null)
                foreach (SingleWeekCellBase day in week.Cells) {
                    AddChild(new WeekViewDayAccessible(WeekView, day.Date, resourceId));
                }
        }
        /// <summary>
        /// The IsDisposed check makes a second Dispose call do nothing.
        /// </summary>
        public override void Dispose() {
            if (!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    public class WeekViewDayAccessible : BaseSchedulerElementAccessible, ISelectionItemProvider {
        /// <summary>
        /// Start of the day this item stands for; the item covers [day, day + 1 day).
        /// </summary>
        DateTime day;
        object resourceId;
        public WeekViewDayAccessible(WeekView view, DateTime day, object resourceId) : base(view) {
            this.day = day;
            this.resourceId = resourceId;
        }
        public WeekView WeekView { get { return (WeekView)View; } }
        /// <summary>
        /// Returns null only when the view or its view info is missing; First throws when no
        /// container or cell matches.
        /// </summary>
        SingleWeekCellBase GetCell() {
            return this.WeekView?.ViewInfo?.
                CellContainers.First(n => resourceId == null ||
                    resourceId == n.Resource.Id).
                        Cells.OfType<SingleWeekCellBase>().First(n => n.Date == day);
        }
        public override Rectangle ClientBounds {
            get { return GetCell()?.Bounds ?? Rectangle.Empty; }
        }
        /// <summary>
        /// Every day item is selectable, focusable and multi-selectable; Selected and Focused are
        /// added from the live scheduler selection.
        /// </summary>
        protected override AccessibleStates GetState() {
            AccessibleStates state = base.GetState() | AccessibleStates.Selectable | AccessibleStates.Focusable | AccessibleStates.MultiSelectable;
            if (Selected) state |= AccessibleStates.Selected;
            if (Focused) state |= AccessibleStates.Focused;
            return state;
        }
        /// <summary>
        /// The end is exclusive: an interval from the 1st 00:00 to the 3rd 00:00 contains the days
        /// of the 1st and 2nd but not the 3rd.
        /// </summary>
        bool IsMeInInterval(TimeInterval interval) {
            return day >= interval.Start && day < interval.End;
        }
        protected bool Selected {
            get {
                // With a resource id, the selection's resource id must also be the same object.
                if (resourceId != null) {
                    return View?.Control.Selection != null && View.Control.Selection.Resource.Id == resourceId && IsMeInInterval(View.Control.Selection.Interval);
                }
                else {
                    return View?.Control.Selection != null && IsMeInInterval(View.Control.Selection.Interval);
                }
            }
        }
        bool Focused {
            get {
                // The focused day is the selection's moving end: the start day for a backward
                // selection and the last day for a forward one; a forward selection from the 1st
                // to the 4th focuses the 3rd.
                if (Selected) {
                    if (!View.Control.Selection.Forward)
                        return View.Control.Selection.Interval.Start == day;
                    else
                        return View.Control.Selection.Interval.End.AddDays(-1) == day;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// The owner is the current layout cell, looked up again on each call.
        /// </summary>
        public override object GetOwner() {
            return GetCell();
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ListItem;
        }
        protected override String GetName() {
            return GetCell()?.Header.Caption;
        }
        public override void Dispose() {
            if (!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }


        protected override object GetPatternProvider(AutomationPattern pattern) {
            if (pattern == AutomationPattern.SelectionItem)
                return this;
            else
                return base.GetPatternProvider(pattern);
        }

        TimeInterval GetMyInterval() {
            return new TimeInterval(day, day.AddDays(1));
        }
        Resource GetMyResource() {
            // Falls back to an EmptyResource when no header matches or there is no view info, so
            // callers always receive a resource.
            return this.WeekView?.ViewInfo?.ResourceHeaders.FirstOrDefault(n => n.Resource.Id == resourceId)?.Resource ??
                new EmptyResource();
        }
        /// <summary>
        /// Select replaces the whole selection with this single day.
        /// </summary>
        void ISelectionItemProvider.Select() {
            SetControlSelection(GetMyInterval());
        }
        void ISelectionItemProvider.AddToSelection() {
            TimeInterval interval = GetMyInterval();
            Resource res = GetMyResource();
            // The selection is extended only when it uses the same resource and does not already
            // contain this day; the new interval is the merge of both.
            if (Scheduler?.Selection != null && interval != null && !Scheduler.Selection.Interval.Contains(interval) && object.Equals(Scheduler.Selection.Resource?.Id, res.Id)) {
                TimeInterval newSelection = Scheduler.Selection.Interval.Merge(interval);
                SetControlSelection(newSelection);
            }
        }
        void ISelectionItemProvider.RemoveFromSelection() {
            TimeInterval interval = GetMyInterval();
            Resource res = GetMyResource();
            if (Scheduler?.Selection != null && interval != null && Scheduler.Selection.Interval.Contains(interval) && object.Equals(Scheduler.Selection.Resource?.Id, res.Id)) {
                // Removing a day from the middle can split the selection in two. Only the longest
                // piece is kept, and a tie keeps the piece listed first. Removing the 2nd from a
                // selection of the 1st to the 6th leaves one day before it and three after it, so
                // the 3rd to the 6th stays selected. If nothing remains, the selection is left
                // unchanged.
                TimeIntervalCollection intervals = Scheduler.Selection.Interval.Subtract(interval);
                if (intervals.Count > 0) {
                    TimeInterval newSelection = intervals[0];
                    // find the longest interval
                    for (int i = 1; i < intervals.Count; i++) {
                        if (intervals[i].Duration > newSelection.Duration)
                            newSelection = intervals[i];
                    }
                    SetControlSelection(newSelection);
                }
            }
        }
        void SetControlSelection(TimeInterval interval) {
            if (Scheduler != null && interval != null) {
                Resource res = GetMyResource();
                SchedulerViewSelection newSelection = new SchedulerViewSelection();
                newSelection.Resource = res;
                newSelection.Interval = (TimeInterval)interval.Clone(true);
                newSelection.FirstSelectedInterval = (TimeInterval)interval.Clone(true);

                // Nothing happens when the selection is already equal and no appointments are
                // selected. Otherwise appointment and dependency selections are cleared first,
                // then the new selection is assigned before the mouse handler is synced, so the
                // events and redraw that follow see it.
                if (Scheduler.SelectedAppointments.Count > 0 || !newSelection.Equals(Scheduler.Selection)) {
                    Scheduler.AppointmentSelectionController.ClearSelection();
                    Scheduler.AppointmentDependencySelectionController.ClearSelection();
                    Scheduler.Selection = newSelection;
                    Scheduler.MouseHandler.UpdateActiveViewSelection(Scheduler.Selection);
                    Scheduler.InnerControl.RaiseSelectionChanged();
                    Scheduler.InnerControl.RaiseUpdateUI();
                    Scheduler.MouseHandler.Redraw();
                }
            }
        }
        bool ISelectionItemProvider.IsSelected {
            get {
                return Selected;
            }
        }

        /// <summary>
        /// The container is the nearest WeekViewAccessible ancestor, or null when there is none.
        /// </summary>
        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer {
            get {
                return ViewAccessible?.AutomationElementProvider;
            }
        }
        protected WeekViewAccessible ViewAccessible {
            get {
                // Walks up ParentCore until it meets a WeekViewAccessible or runs out of parents.
                BaseAccessible parent = ParentCore;
                while (parent != null) {
                    if (parent is WeekViewAccessible)
                        break;
                    parent = parent.ParentCore;
                }
                return parent as WeekViewAccessible;
            }
        }
    }

}
