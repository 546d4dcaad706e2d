/*
 * Builds the accessibility tree for the scheduler's month view. A calendar-area pane covers one
 * resource, or the whole view when ungrouped. It holds an optional resource header, a pane of
 * day-of-week column headers and a list of weeks, and each week holds one element per day cell.
 * The elements defined here store only lookup keys (resource id, header index, week start) and
 * re-query the view's current ViewInfo for each bounds, name or child request, returning empty
 * bounds or an empty name once their piece is gone. Each container reports child counts in
 * GetChildrenInfo and adds the matching child elements in OnChildrenCountChanged.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class MonthViewCalendarArea : BaseSchedulerElementAccessible {
        /// <summary>
        /// Resource whose area this pane covers; null means no resource filter, which is what the
        /// ungrouped layout passes to its children.
        /// </summary>
        private object resourceId;
        public MonthViewCalendarArea(MonthView view, object resourceId) : base(view) {
            this.resourceId = resourceId;
        }
         public MonthView MonthView { get { return (MonthView)View; } }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Pane;
        }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                // The check below covers a missing view or view info and an empty week list, so
                // Max is only reached when at least one week for the resource is laid out.
                MonthSingleWeekViewInfo[] weeks = MonthView?.ViewInfo?.CellContainers.Where(n => resourceId == null || n.Resource.Id == resourceId).OfType<MonthSingleWeekViewInfo>().ToArray();
                if (weeks == null || weeks.Length == 0) {
                    return System.Drawing.Rectangle.Empty;
                }
                // The right and bottom edges come from the furthest week, while the origin is
                // taken from the day-of-week header above them. For example, a header at (10, 20)
                // with weeks reaching right 710 and bottom 520 gives (10, 20, 700, 500).
                int right = weeks.Max(n => n.Bounds.Right);
                int bottom = weeks.Max(n => n.Bounds.Bottom);
                int x = 0;
                int y = 0;
                // First throws if no day-of-week header matches the resource, unlike the week
                // lookup above, which falls back to an empty rectangle.
                var header = MonthView.ViewInfo.WeekDaysHeaders.Where(n => resourceId == null || n.Resource.Id == resourceId).OfType<DayOfWeekHeader>().First();
                x = header.Bounds.X;
                y = header.Bounds.Y;
                return new System.Drawing.Rectangle(x, y, right - x, bottom - y);
            }
        }
        protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
            var info = base.GetChildrenInfo();
            if (MonthView != null) {
                // The advertised counts mirror the children added in OnChildrenCountChanged: three
                // when grouped by resource, two otherwise.
                if (MonthView.Control.GroupType == SchedulerGroupType.Resource) {
                    info["Resource"] = 1;
                }
                info["Month Days"] = 1;
                info["Day Of Week"] = 1;
            }
            return info;
        }
        protected override void OnChildrenCountChanged() {
            if (MonthView != null) {
                if (MonthView.Control.GroupType == SchedulerGroupType.Resource) {
                    // Grouped by resource: the resource header comes first, then the day-of-week
                    // headers and the weeks, all restricted to this pane's resource.
                    AddChild(new MonthViewResourceAccessible(MonthView, resourceId));
                    AddChild(new MonthViewDayOfWeekHeaders(MonthView, resourceId));
                    AddChild(new MonthViewMonthDays(MonthView, resourceId));
                }
                else {
                    // Ungrouped: a null id makes both children span every resource's headers and
                    // weeks.
                    AddChild(new MonthViewDayOfWeekHeaders(MonthView, null));
                    AddChild(new MonthViewMonthDays(MonthView, null));
                }
            }
            base.OnChildrenCountChanged();
        }
        protected override string GetName() {
            if (MonthView?.ViewInfo != null && MonthView.Control.GroupType == SchedulerGroupType.Resource) {
                // Because resourceId is typed object, == compares references, so the header's
                // Resource.Id must be the same instance this pane was given. If none matches,
                // First throws.
                return MonthView.ViewInfo.ResourceHeaders.First(n => n.Resource.Id == resourceId).Resource.Caption + " resource area";
            }
            return "Calendar Area";
        }
        public override void Dispose() {
            // The guard makes repeated Dispose calls do nothing after the first.
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    /// <summary>
    /// Pane of column headers whose bounds are the smallest rectangle enclosing every matching
    /// day-of-week header.
    /// </summary>
    public class MonthViewDayOfWeekHeaders : BaseSchedulerElementAccessible {
        private object resourceId;
        public MonthViewDayOfWeekHeaders(MonthView view, object resourceId) : base(view) {
            this.resourceId = resourceId;
        }
        public MonthView MonthView { get { return (MonthView)View; } }
        /// <summary>
        /// Returns null when the view or its ViewInfo is missing. Callers treat that like an empty
        /// array.
        /// </summary>
        private DayOfWeekHeader[] GetDayOfWeekHeaders() {
            return MonthView?.ViewInfo?.WeekDaysHeaders.OfType<DayOfWeekHeader>().Where(n => resourceId == null || n.Resource.Id == resourceId).ToArray();
        }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                DayOfWeekHeader[] cells = GetDayOfWeekHeaders();
                if (cells == null || cells.Length == 0) {
                    return System.Drawing.Rectangle.Empty;
                }
                int left = cells.Min(n => n.Bounds.Left);
                int top = cells.Min(n => n.Bounds.Top);
                int right = cells.Max(n => n.Bounds.Right);
                int bottom = cells.Max(n => n.Bounds.Bottom);
                return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Pane;
        }
        protected override CYMENEX.UIAutomation.AutomationControlType? GetAutomationControlType() {
            return CYMENEX.UIAutomation.AutomationControlType.Header;
        }
        protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
            return new CYMENEX.Accessibility.ChildrenInfo("Day of week header", GetDayOfWeekHeaders()?.Length ?? 0);
        }
        protected override void OnChildrenCountChanged() {
            var headers = GetDayOfWeekHeaders();
            if (headers != null) {
                // Each child gets its position in this filtered array, which it uses to find its
                // header again later.
                foreach (var i in headers.Select((x, i) => new { Value = x, Index = i })) {
                    AddChild(new MonthViewDayOfWeekHeader(MonthView, i.Value, i.Index));
                }
            }
        }
        protected override string GetName() {
            return "Day of Week Headers";
        }
        public override void Dispose() {
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    /// <summary>
    /// Single day-of-week column header, identified by its resource id and its index among the
    /// headers.
    /// </summary>
    public class MonthViewDayOfWeekHeader : BaseSchedulerElementAccessible {
        private object resourceId;
        private DayOfWeek dayOfWeek;
        private int headerIndex;
        /// <summary>
        /// The date format is captured once at construction, so later culture changes do not affect
        /// the names this element reports.
        /// </summary>
        private DateTimeFormatInfo dtfi = DateTimeFormatHelper.CurrentDateTimeFormat;
        public MonthViewDayOfWeekHeader(MonthView view, DayOfWeekHeader header, int index) : base(view) {
            resourceId = header?.Resource?.Id;
            // When no header is given, the day defaults to Monday and the resource id stays null.
            dayOfWeek = header?.DayOfWeek ?? DayOfWeek.Monday;
            headerIndex = index;
        }
        public MonthView MonthView { get { return (MonthView)View; } }
        private DayOfWeekHeader GetDayOfWeekHeader() {
            // The filter keeps headers that have no resource as well as those matching the stored
            // id. This differs from the parent's filter, so the index is applied to this list.
            DayOfWeekHeader[] cells = MonthView?.ViewInfo?.WeekDaysHeaders?.OfType<DayOfWeekHeader>()?.Where(n => n.Resource == null || n.Resource.Id == resourceId)?.ToArray();
            // If the layout now has fewer headers than index + 1, the header is treated as gone.
            if (cells != null && cells.Length > headerIndex) {
                return cells[headerIndex];
            }
            return null;
        }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                DayOfWeekHeader cell = GetDayOfWeekHeader();
                if (cell != null) {
                    return cell.Bounds;
                }
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ColumnHeader;
        }
        protected override string GetName() {
            // The name comes from the day stored at construction, not from the header found now;
            // the lookup only decides between that name and an empty string.
            if (GetDayOfWeekHeader() != null) {
                return dtfi.GetDayName(dayOfWeek);
            }
            return "";
        }
        public override void Dispose() {
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    /// <summary>
    /// Resource caption shown above a resource's area when grouped by resource.
    /// </summary>
    public class MonthViewResourceAccessible : BaseSchedulerElementAccessible {
        private object resourceId;
        public MonthViewResourceAccessible(MonthView view, object resourceId) : base(view) {
            this.resourceId = resourceId;
        }
        public MonthView MonthView { get { return (MonthView)View; } }
        private ResourceHeader GetResourceHeader() {
            // The as cast yields null when the first header with this id is not a ResourceHeader,
            // which gives empty bounds and an empty name.
            return MonthView?.ViewInfo?.ResourceHeaders.FirstOrDefault(n => n.Resource.Id == resourceId) as ResourceHeader;
        }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                ResourceHeader header = GetResourceHeader();
                if (header != null) {
                    return header.Bounds;
                }
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ColumnHeader;
        }
        protected override string GetName() {
            ResourceHeader header = GetResourceHeader();
            if (header != null) {
                return header.Caption;
            }
            return "";
        }
        public override void Dispose() {
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    /// <summary>
    /// List of week rows whose bounds enclose every matching week.
    /// </summary>
    public class MonthViewMonthDays : BaseSchedulerElementAccessible {
        private object resourceId;
        public MonthViewMonthDays(MonthView view, object resourceId) : base(view) {
            this.resourceId = resourceId;
        }
        public MonthView MonthView { get { return (MonthView)View; } }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                MonthSingleWeekViewInfo[] weeks = GetWeeks();
                if (weeks == null || weeks.Length == 0) {
                    return System.Drawing.Rectangle.Empty;
                }
                int left = weeks.Min(n => n.Bounds.Left);
                int top = weeks.Min(n => n.Bounds.Top);
                int right = weeks.Max(n => n.Bounds.Right);
                int bottom = weeks.Max(n => n.Bounds.Bottom);
                return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.List;
        }
        private MonthSingleWeekViewInfo[] GetWeeks() {
            return MonthView?.ViewInfo?.CellContainers.OfType<MonthSingleWeekViewInfo>().Where(n => resourceId == null || n.Resource.Id == resourceId).ToArray();
        }
        protected override string GetName() {
            return "Weeks";
        }
        protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
            return new CYMENEX.Accessibility.ChildrenInfo("Week", GetWeeks()?.Length ?? 0);
        }
        protected override void OnChildrenCountChanged() {
            var cell = GetWeeks();
            if (cell != null) {
                foreach (var c in cell) {
                    // Each week is keyed by its start and its own resource id, so even under a
                    // null filter every week child is tied to one resource.
                    AddChild(new MonthViewWeekAccessible(MonthView, c.Interval.Start, c.Resource?.Id));
                }
            }
        }
        public override void Dispose() {
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
    /// <summary>
    /// One week row, found again on each request by its start date and resource id.
    /// </summary>
    public class MonthViewWeekAccessible : BaseSchedulerElementAccessible {
        private DateTime startDay;
        private object resourceId;
        public MonthViewWeekAccessible(MonthView view, DateTime startDay, object resourceId) : base(view) {
            this.startDay = startDay;
            this.resourceId = resourceId;
        }
        public MonthView MonthView { get { return (MonthView)View; } }
        private MonthSingleWeekViewInfo GetWeek() {
            // With a null resource id, the first container starting on that date is used, whatever
            // its resource. If that container is not a single-week view info, the result is null.
            return MonthView?.ViewInfo?.CellContainers.Where(
                n => resourceId == null || n.Resource.Id == resourceId).Where(n => n.Interval.Start == startDay).FirstOrDefault() as MonthSingleWeekViewInfo;
        }
        public override System.Drawing.Rectangle ClientBounds {
            get {
                MonthSingleWeekViewInfo cell = GetWeek();
                if (cell != null) {
                    return cell.Bounds;
                }
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ListItem;
        }
        protected override string GetName() {
            MonthSingleWeekViewInfo cell = GetWeek();
            if (cell != null) {
                // The "M" format prints month and day only. One minute is subtracted from End so
                // that an end at midnight after the last day names the last day itself.
                return cell.Interval.Start.ToString("M") + " - " + cell.Interval.End.AddMinutes(-1).ToString("M");
            }
            return "";
        }
        protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
            MonthSingleWeekViewInfo cell = GetWeek();
            if (cell != null) {
                return new CYMENEX.Accessibility.ChildrenInfo("Month Day", cell.Cells.Count);
            }
            return new CYMENEX.Accessibility.ChildrenInfo("Month Day", 0);
        }
        protected override void OnChildrenCountChanged() {
            var week = GetWeek();
            if (week != null) {
                // Each cell is cast to MonthSingleWeekCell as it is enumerated and becomes a day
                // child.
                foreach (MonthSingleWeekCell c in week.Cells) {
                    AddChild(new MonthViewDayAccessible(MonthView, c));
                }
            }
        }
        /// <summary>
        /// Selection-item support is turned off for week rows; every other pattern is left to the
        /// base class.
        /// </summary>
        protected override bool IsDefaultPatternSupported(CYMENEX.UIAutomation.AutomationPattern pattern) {
            if(pattern == CYMENEX.UIAutomation.AutomationPattern.SelectionItemPattern) {
                return false;
            }
            return base.IsDefaultPatternSupported(pattern);
        }
        public override void Dispose() {
            if(!IsDisposed) {
                resourceId = null;
                base.Dispose();
            }
        }
    }
}
