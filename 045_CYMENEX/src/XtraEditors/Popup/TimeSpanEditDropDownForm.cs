/*
 * Implements a drop-down form for a time span editor. It hosts either the custom control from the
 * editor's properties or a default time span control it creates itself. Size and sizing permission
 * come from the hosted control through ITimeSpanDropDownControl. The result value is read back
 * from the default control, or the previous value is kept on cancel or failure. A custom control
 * is removed from the form before disposal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class TimeSpanEditDropDownForm : TouchPopupTimeEditForm {
		public TimeSpanEditDropDownForm(PopupBaseEdit ownerEdit) : base(ownerEdit) { }
		public TimeSpanEdit TimeSpanEdit { get { return (TimeSpanEdit)OwnerEdit; } }
		protected virtual CustomTimeSpanDropDownControl CustomDropDown { get { return TimeSpanEdit.Properties.CustomDropDownControl; } }
		protected virtual ITimeSpanDropDownControl PopupControl { get { return (ITimeSpanDropDownControl)EmbeddedControl; } }
		/// <summary>
		/// A custom control from the properties takes precedence over the base embedded control.
		/// </summary>
		protected override Control EmbeddedControl { get { return CustomDropDown ?? base.EmbeddedControl; } }
		protected internal override object QueryResultValue() {
			return ((TimeSpanEditTouchCalendarHandler)TouchCalendar.Handler).GetTimeSpanFromContainer();
		}
		protected override Size CalcBestSize() { return PopupControl.GetSize(); }
		public override object ResultValue {
			get {
				var timeSpanControl = TouchCalendar as DefaultTimeSpanDropDownControl;
				// Without the default control the result is null, so a custom drop-down returns no
				// value here.
				if(timeSpanControl == null)
					return null;
				if(IsCancel) return OldEditValue;
				try {
					return timeSpanControl.GetTimeSpanFromContainer();
				}
				catch {
					// If the time span cannot be read from the container, the value from before
					// the popup opened is returned instead.
					return OldEditValue;
				}
			}
		}
		protected override bool IsNull(object value) {
			return !(value is TimeSpan);
		}
		public override void SetDate(Object val) {
			// Any value that is not a TimeSpan, including null, is shown as TimeSpan.Zero.
			TimeSpan value = IsNull(val) ? TimeSpan.Zero : (TimeSpan)val;
			((TimeSpanEditTouchCalendarHandler)TouchCalendar.Handler).TimeSpan = value;
			// The control is refreshed and the old value recorded only when the touch calendar is
			// initialized.
			if(TouchCalendar.IsInitialized) {
				TouchCalendar.Handler.SetDate();
				OldEditValue = value;
			}
		}
		public override bool AllowSizing { get { return PopupControl.AllowSizing; } set { } }
		protected override void CreateProviders() {
			// Providers and the default touch calendar are created only when no custom drop-down
			// is set.
			if(CustomDropDown == null)
				TouchCalendar.CreateProviders();
		}
		protected override void CreateTouchCalendar() {
			if(CustomDropDown == null)
				TouchCalendar = new DefaultTimeSpanDropDownControl(this);
		}
		protected override void Dispose(bool disposing) {
			// The custom control is removed before base disposal, so that disposing the form's
			// controls leaves it alone.
			if(Controls.Contains(CustomDropDown))
				Controls.Remove(CustomDropDown);
			base.Dispose(disposing);
		}
	}
	[ToolboxItem(false)]
	public class CustomTimeSpanDropDownControl : XtraUserControl, ITimeSpanDropDownControl {
		public CustomTimeSpanDropDownControl() { }
		/// <summary>
		/// The default best size is 400 by 200 pixels.
		/// </summary>
		protected virtual Size CalcBestSize() { return new Size(400, 200); }
		protected virtual TimeSpan SelectedTimeSpan { get; set; }
		protected virtual bool AllowSizing { get { return true; } }
		DateTime ITimeSpanDropDownControl.SelectedDate { 
			// The span is mapped to a DateTime by adding it to the minimum DateTime and mapped
			// back by subtraction. For example, 1 hour 30 minutes becomes 01:30 on that first day.
			// A negative span cannot be represented this way, because the addition throws.
			get { return new DateTime(0L) + SelectedTimeSpan; }
			set { SelectedTimeSpan = value - new DateTime(0L); }
		}
		Size ITimeSpanDropDownControl.GetSize() { return CalcBestSize(); }
		bool ITimeSpanDropDownControl.AllowSizing { get { return AllowSizing; } }
	}
}
