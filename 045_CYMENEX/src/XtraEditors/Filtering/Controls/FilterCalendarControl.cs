/*
 * Calendar used as a date filter editor, with the clear and today buttons hidden and mouse
 * selection enabled. It converts its SelectedRanges to and from interval collections of either
 * DateTime or DateOnly, replacing the whole selection each time it is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Filtering.Internal;

namespace CYMENEX.XtraEditors.Filtering.Controls {
    [ToolboxItem(false)]
    public partial class FilterCalendarControl : VistaCalendarControl {
        public FilterCalendarControl() {
            ShowClearButton = false;
            ShowTodayButton = false;
            SetStyle(ControlStyles.Selectable | ControlStyles.UserMouse, true);
        }
        public IReadOnlyCollection<Interval<DateTime>> GetDateTimeIntervals()
            => GetIntervals<DateTime>(SelectedRanges).ToArray();
        public IReadOnlyCollection<Interval<DateOnly>> GetDateOnlyIntervals()
            => GetIntervals<DateOnly>(SelectedRanges).ToArray();
        /// <summary>
        /// BeginUpdate and EndUpdate wrap the clear and refill so they apply as one batch; every
        /// interval must carry both Begin and End.
        /// </summary>
        public void SetSelection(IReadOnlyCollection<Interval<DateTime>> dateIntervals) {
            SelectedRanges.BeginUpdate();
            SelectedRanges.Clear();
            foreach(var item in dateIntervals) {
                var begin = item.Begin.Value;
                var end = item.End.Value;
                SelectedRanges.Add(new DateRange(begin, end));
            }
            SelectedRanges.EndUpdate();
        }
        public void SetSelection(IReadOnlyCollection<Interval<DateOnly>> dateIntervals) {
            SelectedRanges.BeginUpdate();
            SelectedRanges.Clear();
            foreach(var item in dateIntervals) {
                var begin = CreateDateTime(item.Begin.Value);
                var end = CreateDateTime(item.End.Value);
                SelectedRanges.Add(new DateRange(begin, end));
            }
            SelectedRanges.EndUpdate();
        }
        /// <summary>
        /// The result is midnight of that day with DateTimeKind.Unspecified, matching what the
        /// DateTime overload would receive for whole dates.
        /// </summary>
        static DateTime CreateDateTime(DateOnly dateOnly)
            => new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day);
    }
}
