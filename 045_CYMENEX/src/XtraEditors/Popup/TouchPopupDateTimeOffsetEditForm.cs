/*
 * Touch popup for a DateTimeOffsetEdit that edits a date and an offset as two separate parts.
 * SetDate splits an incoming value into the calendar handler's date and offset. ResultValue
 * recombines them, or returns OldEditValue when the popup was cancelled.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraEditors.Popups;

namespace CYMENEX.XtraEditors.Popup {
    [ToolboxItem(false)]
    public class TouchPopupDateTimeOffsetEditForm : TouchPopupForm {
        public TouchPopupDateTimeOffsetEditForm(PopupBaseEdit ownerEdit)
            : base(ownerEdit) {
        }
        public DateTimeOffsetEdit DateTimeOffsetEdit { get { return (DateTimeOffsetEdit)OwnerEdit; } }

        protected override void CreateTouchCalendar() {
            TouchCalendar = new DateTimeOffsetEditTouchCalendar(this);
        }
        public override object ResultValue {
            get {
                if(IsCancel) 
                    return OldEditValue;
                return GetCurrentValue();
            }
        }
        /// <summary>
        /// Combines the calendar's date and offset. The DateTimeOffset constructor throws when the
        /// offset is outside ±14 hours, is not whole minutes, or disagrees with a UTC or local
        /// DateTime. In that case the previous value is returned if it was a DateTimeOffset,
        /// otherwise null.
        /// </summary>
        internal object GetCurrentValue() {
            var calendar = TouchCalendar as DateTimeOffsetEditTouchCalendar;
            if(calendar == null)
                return null;
            DateTime dateTime = calendar.GetDateTimeFromContainer();
            TimeSpan offset = calendar.GetOffsetFromContainer();
            try {
                return new DateTimeOffset(dateTime, offset);
            }
            catch {
                return (OldEditValue is DateTimeOffset) ? (DateTimeOffset)OldEditValue : (DateTimeOffset?)null;
            }
        }
        /// <summary>
        /// Any value that is not a DateTimeOffset, including null, counts as empty.
        /// </summary>
        protected override bool IsNull(object value) {
            return !(value is DateTimeOffset);
        }
        public override void SetDate(object val) {
            // An empty value becomes today at midnight with the local time zone offset, because
            // DateTime.Now.Date is a local-kind DateTime.
            DateTimeOffset dateTimeOffset = (IsNull(val)) ? new DateTimeOffset(DateTime.Now.Date) : (DateTimeOffset)val;
            DateTimeOffsetEditTouchCalendarHandler handler = (DateTimeOffsetEditTouchCalendarHandler)TouchCalendar.Handler;
            handler.SelectedDate = dateTimeOffset.DateTime;
            handler.Offset = dateTimeOffset.Offset;
            // The date is pushed to the calendar and recorded as the old value only once the
            // calendar is initialized; before that, only the handler's fields are set.
            if(TouchCalendar.IsInitialized) {
                TouchCalendar.Handler.SetDate();
                OldEditValue = dateTimeOffset;
            }
        }
    }
}
