using CYMENEX.XtraEditors.Controls;
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.Calendar {

    /// <summary>
    /// Shared base for per-date calendar events; the date and view are fixed when created and
    /// cannot be changed by handlers.
    /// </summary>
    public class SpecialCalendarBaseDateEventArgs : EventArgs {
        DateEditCalendarViewType view;
        public SpecialCalendarBaseDateEventArgs(DateTime date, DateEditCalendarViewType view) {
            this.DateTime = date;
            this.view = view;
        }
        /// <summary>
        /// Gets the date being processed.
        /// </summary>
        public DateTime DateTime { get; }
        /// <summary>
        /// Gets the date being processed.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public DateTime Date { get { return DateTime; } }
        /// <summary>
        /// Built anew from DateTime on each read and keeps only the calendar date, dropping the
        /// time of day.
        /// </summary>
        public DateOnly DateOnly { get { return DateOnly.FromDateTime(DateTime); } }
        /// <summary>
        /// Gets the type of the small calendar.
        /// </summary>
        public DateEditCalendarViewType View { get { return view; } }
    }
}
