/*
 * Provides a touch popup for editing a signed TimeSpan. It reuses the time calendar but swaps in a
 * handler whose hours panel runs through negative and positive values and whose result is a
 * TimeSpan. When built with a TimeSpanUITypeEditor it acts as a design-time drop-down. In that
 * mode OK, Cancel and Enter set DialogResult and close that editor, the client area fills its
 * whole bounds, and the mouse wheel is forwarded to the calendar. Otherwise it keeps the base
 * popup behaviour. Values go in through SetTime and come out through ResultValue.
 */
namespace CYMENEX.XtraEditors.Popup {
	using CYMENEX.XtraEditors.Popups;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using CYMENEX.Data;
	using CYMENEX.Data.Mask.Internal;
	using CYMENEX.XtraEditors.Design;

	[ToolboxItem(false)]
	public class TouchTimeEditorPopupForm: TouchPopupTimeEditForm {
		TimeSpanUITypeEditor uiTypeEditor;
		Boolean isDesignTimeEditor;
		public TouchTimeEditorPopupForm(TimeSpanUITypeEditor uiTypeEditor, TimeEdit timeEdit)
			: this(timeEdit) {
			this.isDesignTimeEditor = true;
			this.uiTypeEditor = uiTypeEditor;
		}
		public TouchTimeEditorPopupForm(TimeEdit timeEdit): base(timeEdit) { }
		/// <summary>
		/// Returns null without a calendar, the previous value on cancel, and otherwise the span
		/// read from the panels.
		/// </summary>
		public override object ResultValue {
			get {
				if(TouchCalendar == null) return null;
				if(IsCancel) return OldEditValue;
				return ((TouchTimeSpanEditor)TouchCalendar).GetTimeSpanFromContainer();
			}
		}
		/// <summary>
		/// Dates are ignored here; the value is supplied through SetTime instead.
		/// </summary>
		public override void SetDate(object val) { }
		public void SetTime(TimeSpan timeSpan) {
			if(TouchCalendar == null) return;
			// The span is stored only when the handler is the time-span handler.
			TouchTimeSpanEditorHandler handler = TouchCalendar.Handler as TouchTimeSpanEditorHandler;
			if(handler != null) handler.SelectedTimeSpan = timeSpan;
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			if(this.IsDesignTimeEditor && this.TouchCalendar != null) {
				this.TouchCalendar.OnMouseWheelCore(e);
			}
		}
		protected override void CreateTouchCalendar() {
			TouchCalendar = new TouchTimeSpanEditor(this);
		}
		protected override PopupBaseFormViewInfo CreateViewInfo() {
			return new TouchTimeEditorPopupFormViewInfo(this);
		}
		protected override void OnOkButtonClick() {
			if(this.IsDesignTimeEditor) {
				CloseOwnerForm(DialogResult.OK);
			} else {
				base.OnOkButtonClick();
			}
		}
		protected override void OnCloseButtonClick() {
			if(this.IsDesignTimeEditor) {
				CloseOwnerForm(DialogResult.Cancel);
			} else {
				base.OnCloseButtonClick();
			}
		}
		protected override Boolean ProcessDialogKey(Keys keyData) {
			// In a design-time editor Enter confirms; otherwise it gets the normal handling.
			if(this.IsDesignTimeEditor && keyData == Keys.Return) {
				CloseOwnerForm(DialogResult.OK);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		protected void CloseOwnerForm(DialogResult result) {
			DialogResult = result;
			if(this.uiTypeEditor != null) {
				this.uiTypeEditor.CloseDropDown();
			}
		}
		protected override void Dispose(Boolean disposing) {
			// The editor reference is dropped so the disposed form no longer holds it.
			this.uiTypeEditor = null;
			base.Dispose(disposing);
		}
		protected internal Boolean IsDesignTimeEditor {
			get {
				return isDesignTimeEditor;
			}
		}
	}
	public class TouchTimeEditorPopupFormViewInfo: CustomBlobPopupFormViewInfo {
		public TouchTimeEditorPopupFormViewInfo(PopupBaseForm form): base(form) { }
		protected override void CalcClientRect(Rectangle bounds) {
			TouchTimeEditorPopupForm form = Form as TouchTimeEditorPopupForm;
			if(form != null && form.IsDesignTimeEditor) {
				fClientRect = bounds;
				return;
			}
			base.CalcClientRect(bounds);
		}
	}

	[ToolboxItem(false)]
	public class TouchTimeSpanEditor: TimeEditTouchCalendar {
		public TouchTimeSpanEditor(TouchPopupTimeEditForm form)
			: base(form) {
		}
		protected override TouchCalendarHandler CreateHandler() {
			return new TouchTimeSpanEditorHandler(this);
		}
		protected internal TimeSpan GetTimeSpanFromContainer() {
			return ((TouchTimeSpanEditorHandler)Handler).GetTimeSpanFromContainer();
		}
	}
	public class TouchTimeSpanEditorHandler: TimeEditTouchCalendarHandler {
		TimeSpan selectedTimeSpan;
		public TouchTimeSpanEditorHandler(TouchCalendar calendar)
			: base(calendar) {
		}
		public override IItemsProvider CreateNewProvider(DateTimeMaskFormatElementEditable editableFormat) {
			// Both 12- and 24-hour mask elements get the same 48-item hours panel starting at -23,
			// so a span is not split into AM and PM. Elements other than hours, minutes and
			// seconds yield null and get no panel.
			if(editableFormat is DateTimeMaskFormatElement_h12 || editableFormat is DateTimeMaskFormatElement_H24) {
				int maxCount = 23;
				return new HoursItemsProvider(maxCount * 2 + 2) { StartIndex = -maxCount, HasNegativeValue = true };
			}
			if(editableFormat is DateTimeMaskFormatElement_Min) {
				return new MinsItemsProvider(60);
			}
			if(editableFormat is DateTimeMaskFormatElement_s) {
				return new SecondsItemsProvider(60);
			}
			return null;
		}
		public override void OnDateChanged() {
			this.SelectedTimeSpan = GetTimeSpanFromContainer();
		}
		/// <summary>
		/// Hours indices 0 to 23 map to -23..0 with minutes and seconds negated, and indices 24 to
		/// 47 map to 0..23. For example, index 20 with 30 minutes gives -03:30:00, and index 26
		/// with 15 minutes gives 02:15:00.
		/// </summary>
		protected internal TimeSpan GetTimeSpanFromContainer() {
			int hours = GetValueFromContainer(typeof(HoursItemsProvider));
			int mins = GetValueFromContainer(typeof(MinsItemsProvider));
			int secs = GetValueFromContainer(typeof(SecondsItemsProvider));
			Boolean positive = hours < 24;
			hours = hours < 24 ? -23 + hours : hours - 24;
			if(positive) {
				mins = -mins;
				secs = -secs;
			}
			return new TimeSpan(hours, mins, secs);
		}
		public TimeSpan SelectedTimeSpan {
			get { return selectedTimeSpan; }
			set { selectedTimeSpan = value; }
		}
		/// <summary>
		/// Inverse of GetTimeSpanFromContainer. A span of -03:30 puts the hours panel at 23 - 3 =
		/// 20 and minutes at 30, while a zero or positive span maps hours to 24 + hours.
		/// </summary>
		protected override int GetValueForPanel(IItemsProvider iItemsProvider) {
			if(iItemsProvider is HoursItemsProvider) {
				Boolean positive = SelectedTimeSpan < TimeSpan.Zero;
				int hours = Math.Abs(SelectedTimeSpan.Hours);
				if(positive) return 23 - hours;
				return 24 + hours;
			}
			if(iItemsProvider is MinsItemsProvider) {
				return Math.Abs(SelectedTimeSpan.Minutes);
			}
			if(iItemsProvider is SecondsItemsProvider) {
				return Math.Abs(SelectedTimeSpan.Seconds);
			}
			return -1;
		}
	}
}
