/*
 * Adapts the calendar's generic selection handling to the date navigator. A click on a day number
 * sets the edit date while the navigator's SyncSelectionLocker is held, and the manager records
 * whether that click changed the navigator's view. CanScrollCalendarOnMouseUp reads that flag to
 * stop scrolling on the following mouse-up, and Clear resets it. Selection restrictions and
 * start/end adjustment are handed to the navigator and its controller.
 */
using System;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler {
    public class DateNavigatorSelectionManager : CalendarSelectionManager {
        public DateNavigatorSelectionManager(CalendarControlBase calendar)
            : base(calendar) {
            // The calendar must be a DateNavigator: otherwise the as-cast yields null and reading
            // Controller on the next line throws NullReferenceException.
            DateNavigator = Calendar as DateNavigator;
            this.Controller = DateNavigator.Controller;
        }
        protected internal new SchedulerDateRangeCollection Selection { get { return (SchedulerDateRangeCollection)base.Selection; } }
        DateNavigator DateNavigator { get; }
        DateNavigatorController Controller { get; }
        bool ViewWasDecremented { get; set; }
        public override void Clear() {
            base.Clear();
            ViewWasDecremented = false;
        }

        protected override void ProcessDayNumberClick(CalendarCellViewInfo cell, Action<DateTime, bool> setEditDateHandler) {
            // The view is captured before the date is set so that a view change caused by this
            // click can be detected afterwards.
            var currrentViewType = DateNavigator.View;
            DateNavigator.SyncSelectionLocker.DoLockedAction(delegate {
                setEditDateHandler(cell.Date, false);
            });
            ViewWasDecremented = currrentViewType != DateNavigator.View;
        }
        /// <summary>
        /// Scrolls only when the click did not change the view, hit a day number, selection sync is
        /// allowed and the view is MonthInfo.
        /// </summary>
        protected override bool CanScrollCalendarOnMouseUp(CalendarHitInfoType hitInfoType) {
            if (ViewWasDecremented)
                return false;
            if (hitInfoType != CalendarHitInfoType.DayNumber)
                return false;
            if (!DateNavigator.CanSyncSelection)
                return false;
            return (DateNavigator.View == CYMENEX.XtraEditors.Controls.DateEditCalendarViewType.MonthInfo);
        }
        protected override void ApplySelectionRestrictions() {
            this.Controller.SyncSelection(true);
        }
        /// <summary>
        /// The cell under the mouse-down point is the anchor passed to the navigator; with no down
        /// cell, the start value itself is used as the anchor.
        /// </summary>
        protected override DateTime AdjustSelectionStart(DateTime start, DateTime end) {
            return DateNavigator.AdjustSelectionStart(DownInfo?.Cell?.Date ?? start, start, end);
        }
        protected override DateTime AdjustSelectionEnd(DateTime start, DateTime end) {
            return DateNavigator.AdjustSelectionEnd(DownInfo?.Cell?.Date ?? start, start, end);
        }
    }
}
