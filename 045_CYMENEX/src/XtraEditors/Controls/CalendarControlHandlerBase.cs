/*
 * Keeps the calendar's selected date separate from the control's own value and writes changes back
 * to the control, with empty mouse, key and message hooks for subclasses to override. The
 * constructor seeds the date from the control, using today when the control holds no value. The
 * SelectedDate setter forwards each real change to the control, and a suppress flag blocks any
 * date write made while that update runs. RaiseTodayClick clears its pending flag and then raises
 * the event only when the calendar is a CalendarControl.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Controls {
	public class CalendarControlHandlerBase {
		bool shouldRaiseTodayClickEvent;
		public CalendarControlHandlerBase(CalendarControlBase calendar) {
			this.calendar = calendar;
			// Must follow the calendar assignment because GetCalendarDateTime reads Calendar;
			// being virtual, an override runs here before any derived constructor body.
			selectedDate = GetCalendarDateTime();
		}
		public virtual void PerformTodayClick() {
		}
		protected internal virtual DateTime CheckUpdateValidDate() { return SelectedDate; }
		CalendarControlBase calendar;
		protected virtual DateTime GetCalendarDateTime() {
			// Counts as empty only when both hold: a MinValue DateTime with a non-null EditValue
			// is returned as MinValue, not today.
			if(Calendar.EditValue == null && Calendar.DateTime == DateTime.MinValue) return DateTime.Today;
			return Calendar.DateTime;
		}
		public virtual CalendarControlBase Calendar { get { return calendar; } }
		DateTime selectedDate = DateTime.Today;
		protected internal virtual bool ShouldUpdateOnDateChange { get; internal set; }
		/// <summary>
		/// Stores the date without calling OnSelectedDateChanged, so the control is not updated; it
		/// is still ignored while suppressed.
		/// </summary>
		public void SetSelectedDateCore(DateTime dateTime) {
			if(SuppressChangeSelectedDate) return;
			selectedDate = dateTime;
		}
		public DateTime SelectedDate {
			get { return selectedDate; }
			set {
				if(SuppressChangeSelectedDate) return;
				// Assigning the current value does nothing, so no update reaches the control.
				if(SelectedDate == value) return;
				selectedDate = value;
				OnSelectedDateChanged();
			}
		}
		protected bool SuppressChangeSelectedDate { get; set; }
		protected virtual void OnSelectedDateChanged() {
			// On a read-only calendar the new date stays stored here but is not pushed to the
			// control.
			if(Calendar.ReadOnly) return;
			// Any write to SelectedDate or SetSelectedDateCore made while the control updates is
			// ignored; finally clears the flag even if the update throws.
			SuppressChangeSelectedDate = true;
			try {
				if(Calendar.UpdateDateTimeWhenNavigating) Calendar.DateTime = Calendar.ApplyTime(SelectedDate);
				else Calendar.OnEditValueChanged(true);
			}
			finally {
				SuppressChangeSelectedDate = false;
			}
		}
		public virtual void OnMouseEnter(EventArgs e) {
		}
		public virtual void OnMouseLeave(EventArgs e) {
		}
		public virtual void OnMouseDown(MouseEventArgs e) {
		}
		public virtual void OnMouseUp(MouseEventArgs e) {
		}
		public virtual void OnMouseMove(MouseEventArgs e) {
		}
		public virtual void OnMouseClick(MouseEventArgs e) {
		}
		public virtual void OnMouseWheel(MouseEventArgs e) {
		}
		public virtual bool OnKeyDown(KeyEventArgs e) {
			return false;
		}
		public virtual void OnKeyUp(KeyEventArgs e) {
		}
		public virtual void OnDoubleClick(EventArgs e) {
		}
		/// <summary>
		/// Matches keyData exactly, so Left returns false but Shift+Left, which carries a modifier
		/// bit, returns true.
		/// </summary>
		protected internal bool ShouldProcessDialogKey(Keys keyData) {
			switch(keyData) {
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Space:
				case Keys.Enter:
					return false;
			}
			return true;
		}
		protected internal virtual void UpdatePickContainer() {
		}
		protected internal virtual bool WndProc(ref Message m) {
			return false;
		}
		protected internal bool ShouldRaiseTodayClickEvent { 
			get { return shouldRaiseTodayClickEvent; }
			set { shouldRaiseTodayClickEvent = value; } 
		}
		protected internal void RaiseTodayClick() {
			// Cleared first, so the flag is reset even when Calendar is not a CalendarControl and
			// no event is raised.
			ShouldRaiseTodayClickEvent = false;
			CalendarControl calControl = Calendar as CalendarControl;
			if (calControl != null)
				calControl.RaiseTodayClick();
		}
	} 
}
