/*
 * Turns clicks, drags, modifier keys and header clicks on a calendar into DateRange entries in the
 * calendar's SelectedRanges collection. Each new range passes through AdjustRange, which can snap
 * it to week bounds, and then AddSelection, which drops a range that is already covered and
 * removes the ranges it covers. OnMouseDown records pointer state that OnMouseMove reads and that
 * Clear resets on mouse up, so a drag is only handled after a left-button press. Multi-step
 * changes are wrapped in BeginUpdate/EndUpdate on the collection. A Fluent handler re-renders
 * through the DirectX provider after mouse events when lighting is enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.DirectX.Sparkline.Utils;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Controls {
    public class CalendarSelectionManager {
        /// <summary>
        /// Backing field for ShouldClearSelected; it starts true and is read only by
        /// ProcessWeekNumberClick.
        /// </summary>
        bool shouldClearSelected = true;

        public CalendarSelectionManager(CalendarControlBase calendar) {
            Calendar = calendar;
        }
        public CalendarControlBase Calendar { get; private set; }
        public CalendarViewInfoBase ViewInfo { get { return Calendar.ViewInfo; } }
        protected virtual CalendarCellViewInfo GetFirstActiveVisibleCellInfo() {
            return ViewInfo.GetFirstActiveVisibleCellInfo();
        }
        /// <summary>
        /// Anchor for Shift range selection. UpdateSelection sets it in its finally block unless a
        /// Shift multiselect is in progress, and falls back to the first active visible cell when
        /// it is null.
        /// </summary>
        protected CalendarCellViewInfo SelectionStartCell { get; set; }
        /// <summary>
        /// Truncates the date to midnight and adds one unit of the current view: a day, a month, a
        /// quarter, a year, or ten years for any other view. The result is an exclusive end. For
        /// example, a cell on the 15th in YearInfo gives the 15th of the following month.
        /// </summary>
        protected DateTime GetEndDateTime(DateTime date) {
            DateTime start = new DateTime(date.Year, date.Month, date.Day);
            DateTime end = start;
            if (Calendar.View == DateEditCalendarViewType.MonthInfo) {
                end = CalendarControlHelper.AddDays(start, 1);
            }
            else if (Calendar.View == DateEditCalendarViewType.YearInfo) {
                end = CalendarControlHelper.AddMonths(start, 1);
            }
            else if (Calendar.View == DateEditCalendarViewType.QuarterInfo) {
                end = CalendarControlHelper.AddMonths(start, 3);
            }
            else if (Calendar.View == DateEditCalendarViewType.YearsInfo) {
                end = CalendarControlHelper.AddYears(start, 1);
            }
            else {
                end = CalendarControlHelper.AddYears(start, 10);
            }
            // If the addition leaves the date unchanged, it is treated as an open end and replaced
            // by DateTime.MaxValue.
            if (end == start) {
                return DateTime.MaxValue;
            }
            return end;
        }
        /// <summary>
        /// The containment check comes before the removal, so an existing range that covers the new
        /// one wins and exact duplicates are ignored. Otherwise the ranges covered by the new one
        /// are removed before it is added.
        /// </summary>
        public virtual void AddSelection(DateRange range) {
            range = AdjustRange(range);
            if (ContainsRange(range))
                return;
            CheckRemoveContainedRange(range);
            Calendar.SelectedRanges.Add(range);
        }
        protected virtual DateRange AdjustRange(DateRange range) {
            if (Calendar.SelectionBehavior == CalendarSelectionBehavior.Simple) {
                return AdjustRangeSimple(range);
            }
            if (Calendar.SelectionBehavior == CalendarSelectionBehavior.OutlookStyle) {
                return AdjustRangeOutlookStyle(range);
            }
            return range;
        }
        /// <summary>
        /// A span shorter than 6 days keeps its start. A longer forward span moves the start back
        /// to the week start that GetStartOfWeekCore gives for FirstDayOfWeek. A longer backward
        /// span, where start is the later date, moves the start to that week start plus 6 days.
        /// </summary>
        protected virtual DateTime AdjustSelectionStart(DateTime start, DateTime end) {
            // This threshold is 6 days, but AdjustSelectionEnd uses 7. A span of exactly 6 days
            // therefore snaps its start but keeps its end.
            TimeSpan weekSpan = TimeSpan.FromDays(6);
            DayOfWeek firstDayOfWeek = Calendar.FirstDayOfWeek;
            if (end >= start) {
                if (end - start < weekSpan) {
                    return start;
                }
                return CalendarControlBase.GetStartOfWeekCore(start, firstDayOfWeek);
            }
            if (start - end < weekSpan) {
                return start;
            }
            return CalendarControlBase.GetStartOfWeekCore(start, firstDayOfWeek) + weekSpan;
        }
        /// <summary>
        /// A forward span of 7 days or more whose end does not fall on a week start is pushed to
        /// the following week start, which is an exclusive end. A backward span of 7 days or more
        /// snaps its end, the earlier date, back to its week start. Shorter spans keep their end.
        /// </summary>
        protected virtual DateTime AdjustSelectionEnd(DateTime start, DateTime end) {
            TimeSpan weekSpan = TimeSpan.FromDays(7);
            DayOfWeek firstDayOfWeek = Calendar.FirstDayOfWeek;
            if (end >= start) {
                if (end - start < weekSpan) {
                    return end;
                }
                DateTime weekEnd = CalendarControlBase.GetStartOfWeekCore(end, firstDayOfWeek);
                if (end != weekEnd) {
                    return weekEnd + weekSpan;
                }
                return end;
            }
            if (start - end < weekSpan) {
                return end;
            }
            return CalendarControlBase.GetStartOfWeekCore(end, firstDayOfWeek);
        }
        /// <summary>
        /// Both bounds are computed from the unadjusted start and end, so adjusting one never
        /// affects the other.
        /// </summary>
        protected virtual DateRange AdjustRangeOutlookStyle(DateRange range) {
            DateTime adjustedStart = AdjustSelectionStart(range.StartDate, range.EndDate);
            DateTime adjustedEnd = AdjustSelectionEnd(range.StartDate, range.EndDate);
            return new DateRange(adjustedStart, adjustedEnd);
        }
        protected virtual DateRange AdjustRangeSimple(DateRange range) {
            return range;
        }
        /// <summary>
        /// The index advances only when nothing is removed, because RemoveAt shifts later items
        /// down. Each removal is wrapped in BeginUpdate/CancelUpdate rather than EndUpdate.
        /// </summary>
        void CheckRemoveContainedRange(DateRange range) {
            int i = 0;
            while (i < Calendar.SelectedRanges.Count) {
                if (range.Contains(Calendar.SelectedRanges[i])) {
                    Calendar.SelectedRanges.BeginUpdate();
                    Calendar.SelectedRanges.RemoveAt(i);
                    Calendar.SelectedRanges.CancelUpdate();
                }
                else {
                    i++;
                }
            }
        }
        /// <summary>
        /// Scans linearly and returns true as soon as any selected range contains the given one. An
        /// empty selection gives false.
        /// </summary>
        protected internal virtual bool ContainsRange(DateRange range) {
            foreach (DateRange currentRange in Calendar.SelectedRanges) {
                if (currentRange.Contains(range))
                    return true;
            }
            return false;
        }
        protected internal DateRangeCollection Selection { get { return Calendar.SelectedRanges; } }
        protected bool IsMultiselect { get { return Calendar.IsMultiselectEnabled(); } }
        /// <summary>
        /// Holds the range added by the previous drag step. It is removed before the next step adds
        /// its range, so a drag replaces its own range instead of piling up. Ranges kept from Ctrl
        /// or Shift selection stay in place.
        /// </summary>
        DateRange LastRangeSelectedByMouse { get; set; }

        public virtual void UpdateSelectionByMouse(DateRange range) {
            Calendar.SelectedRanges.BeginUpdate();
            try {
                // Because && binds tighter than ||, the selection is cleared when neither modifier
                // is held, or when multiselect is off.
                if (!IsControlKeyPressed && !IsShiftKeyPressed || !IsMultiselect) {
                    Calendar.SelectedRanges.Clear();
                }
                if (LastRangeSelectedByMouse != null) {
                    Calendar.SelectedRanges.Remove(LastRangeSelectedByMouse);
                }
                AddSelection(range);
                LastRangeSelectedByMouse = range;
            }
            finally {
                Calendar.SelectedRanges.EndUpdate();
            }
        }
        /// <summary>
        /// Handles a click on a cell. With Shift it selects from the anchor cell to this one, with
        /// Ctrl it toggles this cell's period, and otherwise it replaces the selection with this
        /// cell's period.
        /// </summary>
        public virtual void UpdateSelection(CalendarCellViewInfo cell) {
            // Weekday header cells and week-number cells are handled by their own Process methods,
            // so they are ignored here.
            if (cell != null && (cell.IsWeekDayAbbreviation || cell.IsWeekNumber))
                return;
            // A null cell clears the whole selection outside any update batch.
            if (cell == null) {
                Calendar.SelectedRanges.Clear();
                return;
            }
            bool isMinView = Calendar.View == Calendar.GetMinView();
            // In views coarser than the minimum view, clicks change nothing unless multiselect is
            // enabled.
            if (!IsMultiselect && !isMinView)
                return;
            Calendar.SelectedRanges.BeginUpdate();
            try {
                // Only Ctrl with multiselect keeps the existing ranges, so a Shift-only range
                // replaces the earlier selection.
                if (!IsControlKeyPressed || !IsMultiselect) {
                    Calendar.SelectedRanges.Clear();
                }
                if (IsShiftKeyPressed && IsMultiselect) {
                    if (SelectionStartCell == null) { SelectionStartCell = GetFirstActiveVisibleCellInfo(); }
                    if (SelectionStartCell != null && cell != null) {
                        DateTime startRange, endRange;
                        startRange = SelectionStartCell.Date.Date;
                        endRange = cell.Date.Date;
                        // Only the later date is extended to the end of its period. In month view,
                        // anchor day 3 and clicked day 10 give 3 to 11. Anchor day 10 and clicked
                        // day 3 give start 11 and end 3, passed in reversed order. Equal dates
                        // take the else branch.
                        if (endRange > startRange) {
                            endRange = GetEndDateTime(endRange);
                        }
                        else {
                            startRange = GetEndDateTime(startRange);
                        }
                        AddSelection(new DateRange(startRange, endRange));
                        // Returning inside try still runs the finally block, so EndUpdate is
                        // called and the anchor is kept.
                        return;
                    }
                }
                else {
                    DateRange range = new DateRange(cell.Date, GetEndDateTime(cell.Date));
                    // A Ctrl click on a period that is already selected removes it, which makes
                    // Ctrl clicks toggle.
                    if (IsControlKeyPressed && IsMultiselect && Calendar.SelectedRanges.ContainsRange(range)) {
                        Calendar.SelectedRanges.RemoveRange(range);
                    }
                    else {
                        AddSelection(range);
                    }
                }
            }
            finally {
                // While Shift multiselect is active the anchor is left unchanged, so successive
                // Shift clicks all extend from the same cell.
                if (!IsShiftKeyPressed || !IsMultiselect) {
                    SelectionStartCell = cell;
                }
                Calendar.SelectedRanges.EndUpdate();
            }
        }
        /// <summary>
        /// Reads the global keyboard state at call time rather than from event arguments. Both key
        /// properties are virtual so they can be overridden.
        /// </summary>
        protected internal virtual bool IsShiftKeyPressed { get { return Control.ModifierKeys.HasFlag(Keys.Shift); } }
        protected internal virtual bool IsControlKeyPressed { get { return Control.ModifierKeys.HasFlag(Keys.Control); } }

        /// <summary>
        /// Replaces the whole selection with one adjusted range. It does nothing while
        /// SuppressSetSelection is set.
        /// </summary>
        public virtual void SetSelection(DateRange range) {
            if (SuppressSetSelection) return;
            Selection.BeginUpdate();
            try {
                Selection.Clear();
                range = AdjustRange(range);
                Selection.Add(range);
            }
            finally {
                Selection.EndUpdate();
            }
        }
        protected internal bool SuppressSetSelection { get; set; }
        protected Point DownPoint { get; set; }
        protected CalendarHitInfo DownInfo { get; set; }
        protected Point StartNavigationPoint { get; set; }
        protected DateTime DownStartDateTime { get; set; }
        public bool IsMarqueeSelection { get; private set; }
        /// <summary>
        /// Records the press state used by the whole drag: point, hit info, start and end cell, the
        /// calendar's StartDate and the cell's grid position. It also clears the previous drag
        /// range.
        /// </summary>
        public virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            if (Calendar.IsDesignMode || Calendar.ReadOnly) return;
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            // State-change animation stays suppressed until Clear runs on mouse up.
            ViewInfo.SuppressStateChangeAnimation = true;
            LastRangeSelectedByMouse = null;
            DownPoint = e.Location;
            DownInfo = Calendar.GetHitInfo(e);
            StartCell = DownInfo.Cell;
            EndCell = DownInfo.Cell;
            // Saved so that CalcStartCell can tell whether the calendar scrolled during the drag.
            DownStartDateTime = Calendar.StartDate;
            StartNavigationPoint = NavigationGrid.GetPosition(DownInfo.Cell);
            if (CanUpdateSelectionOnMouseDown(DownInfo)) {
                UpdateSelection(DownInfo.Cell);
            }
            // Marquee mode is reset on every press and only turns on after OnMouseMove passes the
            // movement threshold.
            IsMarqueeSelection = false;
        }
        /// <summary>
        /// In the minimum view a press selects at once. In other views it selects only with Ctrl or
        /// Shift. A press outside a cell never selects.
        /// </summary>
        protected virtual bool CanUpdateSelectionOnMouseDown(CalendarHitInfo hitInfo) {
            if (Calendar.ReadOnly) return false;
            if (!DownInfo.IsInCell) return false;
            if (Calendar.View == Calendar.GetMinView()) return true;
            if (IsControlKeyPressed || IsShiftKeyPressed) return true;
            return false;
        }
        protected virtual bool CanUpdateSelectionOnMouseMove(CalendarHitInfo hitInfo) {
            if (Calendar.ReadOnly) return false;
            if (!hitInfo.IsInCell) return false;
            if (hitInfo.Cell.IsDisabled) return false;
            return true;
        }
        /// <summary>
        /// Resets the drag state. DownInfo and IsMarqueeSelection are left as they are until the
        /// next OnMouseDown.
        /// </summary>
        public virtual void Clear() {
            ViewInfo.SuppressStateChangeAnimation = false;
            DownPoint = Point.Empty;
            StartCell = null;
            EndCell = null;
            LastRangeSelectedByMouse = null;
        }
        public virtual void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            if (Calendar.IsDesignMode || Calendar.ReadOnly) return;
            Clear();
        }
        /// <summary>
        /// Builds a normalized rectangle from two corners. For example, (10,20) and (4,25) give X
        /// 4, Y 20, width 6 and height 5.
        /// </summary>
        protected Rectangle GetSelectionBounds(Point pt1, Point pt2) {
            return new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Abs(pt1.X - pt2.X), Math.Abs(pt1.Y - pt2.Y));
        }
        public CalendarCellViewInfo EndCell { get; private set; }
        public CalendarCellViewInfo StartCell { get; private set; }

        public virtual void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            if (Calendar.IsDesignMode || Calendar.ReadOnly) return;
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (DownInfo == null || !DownInfo.IsInCell) return;
            // Without multiselect, the selection follows the cell under the pointer one cell at a
            // time, and there is no marquee.
            if (!Calendar.IsMultiselectEnabled()) {
                CalendarHitInfo hitInfo = Calendar.GetHitInfo(e.Location);
                if (CanUpdateSelectionOnMouseMove(hitInfo))
                    UpdateSelection(hitInfo.Cell);
                return;
            }
            if (!IsMarqueeSelection && !ShouldStartMarqueeSelection(e.Location)) return;
            IsMarqueeSelection = true;
            CalendarCellViewInfo startCell = DownInfo.Cell;
            CalendarCellViewInfo endCell = CalcEndCell(e);
            EndCell = endCell;
            if (IsInvalidSelection(startCell, endCell)) {
                return;
            }
            DateTime start = startCell.Date;
            DateTime end = endCell.Date;
            // When both ends are week-number cells, the later one is extended by 6 days so the
            // whole week is covered. The same cell counts as a forward drag.
            if (startCell.IsWeekNumber && endCell.IsWeekNumber) {
                if (startCell == endCell || start < end) {
                    end = CalendarControlHelper.AddDays(end, 6);
                }
                else if (start > end) {
                    start = CalendarControlHelper.AddDays(start, 6);
                }
            }

            // The two ends are put in date order before the later one is turned into an exclusive
            // period end.
            var rangeStart = start < end ? start : end;
            var rangeEnd = start < end ? end : start;
            rangeEnd = GetEndDateTime(rangeEnd);
            // MaxValue is kept as it is because taking .Date would change it.
            DateTime rangeEndDate = rangeEnd == DateTime.MaxValue ? rangeEnd : rangeEnd.Date;
            DateRange range = new DateRange(rangeStart.Date, rangeEndDate);
            UpdateSelectionByMouse(range);
        }
        protected bool IsInvalidSelection(CalendarCellViewInfo startCell, CalendarCellViewInfo endCell) {
            if (endCell == null)
                return true;
            if (!startCell.IsWeekDayAbbreviation && endCell.IsWeekDayAbbreviation) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sets the drag threshold at 3 pixels scaled by the skin's DPI factor, for example 4.5 at
        /// a factor of 1.5.
        /// </summary>
        protected double MarqueeSelectionDelta {
            get { return 3 * CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor; }
        }
        /// <summary>
        /// Uses the Euclidean distance and requires it to be strictly greater. A move of (3,4) has
        /// length 5, which starts a marquee at scale 1.
        /// </summary>
        protected virtual bool ShouldStartMarqueeSelection(Point point) {
            Point diff = new Point(point.X - DownPoint.X, point.Y - DownPoint.Y);
            return Math.Sqrt(diff.X * diff.X + diff.Y * diff.Y) > MarqueeSelectionDelta;
        }
        protected CalendarNavigationGrid NavigationGrid { get { return ViewInfo.NavigationGrid; } }
        /// <summary>
        /// If the pointer is over a cell, that cell is returned. Otherwise the code walks the
        /// navigation grid from the start cell toward the pointer, using Point.X as the row and
        /// Point.Y as the column. A zero direction is treated as positive.
        /// </summary>
        protected virtual CalendarCellViewInfo CalcEndCell(System.Windows.Forms.MouseEventArgs e) {
            CalendarHitInfo hitInfo = Calendar.GetHitInfo(e);
            if (hitInfo.IsInCell)
                return hitInfo.Cell;
            int directionX = Math.Sign(e.Location.X - DownPoint.X);
            int directionY = Math.Sign(e.Location.Y - DownPoint.Y);
            if (directionX == 0)
                directionX = 1;
            if (directionY == 0)
                directionY = 1;
            Point startCell = CalcStartCell();
            Point endCell = new Point(-1, -1);
            // Rows with empty bounds are skipped. The walk stops at the first row lying past the
            // pointer. In each row it scans columns until one lies past the pointer, and the last
            // position visited becomes the candidate.
            for (int i = startCell.X; i >= 0 && i < NavigationGrid.RowCount; i += directionY) {
                if (NavigationGrid.RowsBounds[i].IsEmpty)
                    continue;
                if (directionY < 0) {
                    if (NavigationGrid.RowsBounds[i].Bottom < e.Location.Y)
                        break;
                }
                if (directionY > 0) {
                    if (NavigationGrid.RowsBounds[i].Top > e.Location.Y)
                        break;
                }
                for (int j = startCell.Y; j >= 0 && j < NavigationGrid.ColumnCount; j += directionX) {
                    if (directionX < 0 && NavigationGrid.ColumnBounds[j].Right < e.X ||
                        (directionX > 0 && NavigationGrid.ColumnBounds[j].Left > e.X))
                        break;
                    endCell = new Point(i, j);
                }
            }
            // If no position was visited, there is no end cell and the caller treats the drag as
            // invalid.
            if (endCell.X == -1 || endCell.Y == -1)
                return null;
            // If the candidate slot holds no cell, the same row is scanned back toward the start
            // column for the first occupied slot.
            if (NavigationGrid[endCell.X, endCell.Y] == null) {
                directionX = (-directionX);
                for (int j = endCell.Y; j >= 0 && j < NavigationGrid.ColumnCount; j += directionX) {
                    if (NavigationGrid[endCell.X, j] != null)
                        return NavigationGrid[endCell.X, j];
                }
            }
            return NavigationGrid[endCell.X, endCell.Y];
        }

        /// <summary>
        /// Returns the pressed cell's grid position, adjusted for scrolling during the drag. The
        /// row is kept. If StartDate moved forward, the column becomes the first one; if it moved
        /// back, the last one. A position with -1 in it is returned unchanged.
        /// </summary>
        Point CalcStartCell() {
            if (StartNavigationPoint.X == -1 || StartNavigationPoint.Y == -1 || DownStartDateTime == Calendar.StartDate) {
                return StartNavigationPoint;
            }
            if (DownStartDateTime < Calendar.StartDate) {
                return new Point(StartNavigationPoint.X, 0);
            }
            if (DownStartDateTime > Calendar.StartDate) {
                return new Point(StartNavigationPoint.X, NavigationGrid.ColumnCount - 1);
            }
            return StartNavigationPoint;
        }
        /// <summary>
        /// Adds a one-date range for every day cell in the clicked header's column. Nothing happens
        /// unless multiselect is enabled.
        /// </summary>
        protected internal virtual void ProcessWeekDayAbbreviationClick(CalendarCellViewInfo cell) {
            if (!Calendar.IsMultiselectEnabled())
                return;
            Selection.BeginUpdate();
            try {
                if (!IsControlKeyPressed && !IsShiftKeyPressed || !IsMultiselect) {
                    Selection.Clear();
                }
                foreach (CalendarCellViewInfo sampleCell in cell.ViewInfo.DayCells) {
                    if (cell.Column != sampleCell.Column)
                        continue;
                    AddSelection(new DateRange(sampleCell.Date));
                }
            }
            finally {
                Selection.EndUpdate();
            }
        }
        /// <summary>
        /// Passes the cell date to the caller's handler with false as its second argument and
        /// changes no selection here.
        /// </summary>
        protected internal virtual void ProcessDayNumberClick(CalendarCellViewInfo cell, Action<DateTime, bool> setEditDateHandler) {
            setEditDateHandler(cell.Date, false);
        }
        protected internal bool ShouldClearSelected {
            get { return shouldClearSelected; }
            set { shouldClearSelected = value; }
        }
        /// <summary>
        /// Selects the seven days starting at the week cell's date. With ShouldClearSelected false,
        /// existing ranges are kept even when no modifier is held.
        /// </summary>
        protected internal virtual void ProcessWeekNumberClick(CalendarCellViewInfo cell) {
            if (!Calendar.IsMultiselectEnabled()) return;
            Selection.BeginUpdate();
            try {
                if (!IsControlKeyPressed && !IsShiftKeyPressed && ShouldClearSelected || !IsMultiselect)
                    Selection.Clear();
                DateTime end = CalendarControlHelper.AddDays(cell.Date, 7);

                // An unchanged sum becomes an open end, and the result is then capped at the
                // calendar's MaxValue.
                if (end == cell.Date) {
                    end = DateTime.MaxValue;
                }
                end = end > Calendar.MaxValue ? Calendar.MaxValue : end;

                AddSelection(new DateRange(cell.Date, end));
            }
            finally {
                Selection.EndUpdate();
            }
        }
        /// <summary>
        /// Returns false in this class. Subclasses may override it to allow scrolling on mouse up.
        /// </summary>
        protected internal virtual bool CanScrollCalendarOnMouseUp(CalendarHitInfoType hitInfoType) {
            return false;
        }
        /// <summary>
        /// Empty hook that subclasses can override.
        /// </summary>
        protected internal virtual void ApplySelectionRestrictions() {
        }
    }

    /// <summary>
    /// Runs the base mouse handling first and then asks the DirectX provider to render while
    /// lighting is enabled. A null provider is skipped through the ?. operator.
    /// </summary>
    public class FluentCalendarControlHandler : CalendarControlHandler {
        public FluentCalendarControlHandler(CalendarControlBase calendar) : base(calendar) { }


        protected bool IsLightEnabled => Calendar.IsLightEnabled;


        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsLightEnabled)
                Calendar.GetDirectXProvider()?.Render();
        }

        public override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (IsLightEnabled)
                Calendar.GetDirectXProvider()?.Render();
        }

        public override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (IsLightEnabled)
                Calendar.GetDirectXProvider()?.Render();
        }

        /// <summary>
        /// Both month buttons call OnArrowClick with false as its second argument; only the sign of
        /// MonthDelta differs.
        /// </summary>
        protected internal override void OnMonthDecreaseButtonClick(object sender, EventArgs e)
        {
            OnArrowClick(-MonthDelta, false);
        }

        protected internal override void OnMonthIncreaseButtonClick(object sender, EventArgs e)
        {
            OnArrowClick(MonthDelta, false);
        }
    }
}
