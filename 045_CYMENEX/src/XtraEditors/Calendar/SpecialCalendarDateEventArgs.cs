/// <summary>
/// Contains data for the DateEdit.GetSpecialCalendarDate event.
/// </summary>
using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.XtraEditors.Calendar {
    /// <summary>
    /// A handler sets IsSpecial to mark the date as special; the constructor value is the state it
    /// starts from. The property is virtual, so subclasses may change how it is stored.
    /// </summary>
    public class SpecialCalendarDateEventArgs : SpecialCalendarBaseDateEventArgs {
        public SpecialCalendarDateEventArgs(DateTime date, bool isSpecial, DateEditCalendarViewType view) : base(date, view) {
            IsSpecial = isSpecial;
        }
        /// <summary>
        /// Gets or sets whether the date is treated as special.
        /// </summary>
        public virtual bool IsSpecial { get; set; }
    }
}
