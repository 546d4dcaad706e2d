/// <summary>
/// Contains arguments for the DateEdit.DisableCalendarDate event.
/// </summary>
using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.XtraEditors.Calendar {
    /// <summary>
    /// A handler sets IsDisabled to change whether this date's cell is disabled; the constructor
    /// value is the starting state the handler sees.
    /// </summary>
    public class DisableCalendarDateEventArgs : SpecialCalendarBaseDateEventArgs {
        bool disabled;
        public DisableCalendarDateEventArgs(DateTime date, bool disabled, DateEditCalendarViewType view) : base(date, view) {
            this.disabled = disabled;
        }
        /// <summary>
        /// Gets or sets whether to disable the day cell's date.
        /// </summary>
        public bool IsDisabled {
            get { return disabled; }
            set { disabled = value; }
        }
    }
}
