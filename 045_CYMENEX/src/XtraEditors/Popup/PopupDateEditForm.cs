/*
 * Popup window of a DateEdit that hosts a calendar and relays between the two. The constructor
 * creates the calendar, copies the owner's repository settings, initial date and selected ranges
 * onto it, and subscribes to its events. Dispose removes those handlers before disposing the
 * calendar. Drawing, disabled-date, special-date, week-number, day-abbreviation and Today events
 * are forwarded to the owner's RepositoryItemDateEdit, while commit, OK and Cancel close or cancel
 * the popup. ResetState runs before the popup is shown and before it is measured; it re-applies
 * appearance and format and moves the calendar to the initial date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Popup {
	[System.ComponentModel.ToolboxItem(false)]
	public class PopupDateEditForm : PopupBaseForm  {
	    CalendarControl calendar;
        public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit) {
		    // The calendar must exist before the next three calls, since each of them reads
		    // Calendar.
		    calendar = CreateCalendar();
			AssignCalendarProperties();
			SubscribeCalendarEvents();
			Controls.Add(Calendar);
		}
		protected override void Dispose(bool disposing) {
			// Handlers are removed first, then the calendar that this form created is disposed.
			if(disposing && Calendar != null) {
				UnsubscribeCalendarEvents();
				Calendar.Dispose();
			}
			base.Dispose (disposing);
		}
		protected virtual void UnsubscribeCalendarEvents() {
			Calendar.DateTimeCommit -= new EventHandler(OnCalendar_EditDateModified);
			Calendar.CustomDrawDayNumberCell -= new CustomDrawDayNumberCellEventHandler(OnCalendar_CustomDrawDayNumberCell);
			Calendar.OkClick -= new EventHandler(OnCalendarOkClick);
			Calendar.CancelClick -= new EventHandler(OnCalendarCancelClick);
			Calendar.TodayClick -= new EventHandler(Calendar_TodayClick);
			Calendar.CustomWeekNumber -= new CYMENEX.XtraEditors.Repository.CustomWeekNumberEventHandler(Calendar_CustomWeekNumber);
			Calendar.CustomWeekDayAbbreviation -= new CustomWeekDayAbbreviationEventHandler(Calendar_CustomWeekDayAbbreviation);
			Calendar.DisableCalendarDate -= new DisableCalendarDateEventHandler(Calendar_DisableCalendarDate);
			Calendar.SpecialCalendarDate -= new SpecialCalendarDateEventHandler(Calendar_SpecialCalendarDate);
		}
		void OnCalendarCancelClick(object sender, EventArgs e) {
			if(OwnerEdit != null) OwnerEdit.CancelPopup();
		}
		protected internal virtual DateTime CalcCalendarInitialDate() {
			// An empty value opens on NullDateCalendarValue unless that equals DateTime.MinValue,
			// which is read here as unset; in that case the calendar's today date is used. A
			// non-empty value opens on the owner's DateTime.
			if(IsEditValueEmpty) {
				if(!object.Equals(OwnerEdit.Properties.NullDateCalendarValue, DateTime.MinValue))
					return OwnerEdit.Properties.NullDateCalendarValue;
				return Calendar.GetTodayDate();
			}
			return OwnerEdit.DateTime;
		}
		protected bool IsEditValueEmpty {
			// The value counts as empty when it is null, equals NullDate, or its DateTime or
			// DateOnly form equals MinValue. For example, an EditValue whose DateTime is
			// DateTime.MinValue is empty even when NullDate is something else.
			get { return OwnerEdit.EditValue == null || Object.Equals(OwnerEdit.EditValue, OwnerEdit.Properties.NullDate) || Object.Equals(OwnerEdit.DateTime, DateTime.MinValue) || Object.Equals(OwnerEdit.DateOnly, DateOnly.MinValue); }
		}
		protected internal virtual void AssignCalendarAppearance() {
			CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit properties = (CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties;
			Calendar.AssignCalendarAppearance(properties);
		}
		protected internal virtual void AssignDateFormat() {
			CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit properties = (CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties;
			Calendar.AssignDateFormat(properties);
		}
		protected override bool AllowMouseClickCore(Control control, Point mousePosition) {
			// While the calendar reports ShouldSuppressFormDeactivation, every click is allowed
			// without consulting the base class.
			if(Calendar != null && Calendar.ShouldSuppressFormDeactivation) return true;
			return base.AllowMouseClickCore(control, mousePosition);
		}
		protected internal virtual void AssignCalendarProperties() {
			CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit properties = (CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties;
			Calendar.AssignProperties(properties);
			Calendar.BorderStyle = BorderStyles.NoBorder;
			Calendar.EditValue = CalcCalendarInitialDate();
			Calendar.RightToLeft = WindowsFormsSettings.GetRightToLeft(OwnerEdit);
			Calendar.SyncSelectionWithEditValue = OwnerEdit.SyncSelectionWithEditValue;
			Calendar.UpdateSelectionWhenNavigating = OwnerEdit.UpdateSelectionWhenNavigating;
			// Selected ranges are assigned last, after the sync and navigation flags have been
			// copied from the owner.
			AssignSelectedRanges();
		}
		void AssignSelectedRanges() {
			// The Clear and Add calls are wrapped in BeginUpdate and closed with CancelUpdate, not
			// with the EndUpdate that SyncSelectionWithCalendar uses.
			Calendar.SelectedRanges.BeginUpdate();
			Calendar.SelectedRanges.Clear();
			// An empty value with a set NullDateCalendarValue selects just that one date;
			// otherwise the owner's ranges are copied as they are.
			if(IsEditValueEmpty && OwnerEdit.Properties.NullDateCalendarValue != DateTime.MinValue) {
				Calendar.SelectedRanges.Add(new DateRange(OwnerEdit.Properties.NullDateCalendarValue));
			} else Calendar.SelectedRanges.AddRange(OwnerEdit.SelectedRanges);
			Calendar.SelectedRanges.CancelUpdate();
		}
		protected virtual void SubscribeCalendarEvents() {
			Calendar.DateTimeCommit += new EventHandler(OnCalendar_EditDateModified);
			Calendar.CustomDrawDayNumberCell += new CustomDrawDayNumberCellEventHandler(OnCalendar_CustomDrawDayNumberCell);
			Calendar.DisableCalendarDate += new DisableCalendarDateEventHandler(Calendar_DisableCalendarDate);
			Calendar.CustomWeekNumber += new CYMENEX.XtraEditors.Repository.CustomWeekNumberEventHandler(Calendar_CustomWeekNumber);
			Calendar.CustomWeekDayAbbreviation += new CustomWeekDayAbbreviationEventHandler(Calendar_CustomWeekDayAbbreviation);
			Calendar.SpecialCalendarDate += new SpecialCalendarDateEventHandler(Calendar_SpecialCalendarDate);
			Calendar.OkClick += new EventHandler(OnCalendarOkClick);
			Calendar.CancelClick += new EventHandler(OnCalendarCancelClick);
			Calendar.TodayClick += new EventHandler(Calendar_TodayClick);
		}
		private void Calendar_CustomWeekDayAbbreviation(object sender, CustomWeekDayAbbreviationEventArgs e) {
			CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit props = Properties as CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit;
			if (props != null) {
				props.RaiseCustomWeekDayAbbreviation(e);
			}
		}
		private void Calendar_TodayClick(object sender, EventArgs e) {
			((CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties).RaiseTodayClick();
		}
		private void Calendar_CustomWeekNumber(object sender, CYMENEX.XtraEditors.Repository.CustomWeekNumberEventArgs e) {
			((CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties).RaiseCustomWeekNumber(e);
		}
		private void Calendar_DisableCalendarDate(object sender, DisableCalendarDateEventArgs e) {
			((CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties).RaiseDisableCalendarDate(e);
		}
		private void Calendar_SpecialCalendarDate(object sender, SpecialCalendarDateEventArgs e) {
			((CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties).RaiseSpecialCalendarDate(e);
		}
		protected virtual bool AllowAutoCloseOnDateChanged {
			get {
				CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit properties = OwnerEdit.Properties;
				// In Vista mode the popup closes on a date pick only when time editing is off.
				// Otherwise it closes when OK is hidden, or when calendar time editing is anything
				// but True; for example, ShowOk False closes it whatever the time-editing setting.
				if(properties.IsVistaDisplayMode()) return !properties.GetVistaEditTime();
				if(properties.ShowOk == DefaultBoolean.False) return true;
				return properties.GetCalendarTimeEditing() != DefaultBoolean.True;
			}
		}
		protected internal void BeginClosePopup() {
			if(OwnerEdit != null)
				OwnerEdit.BeginClosePopup();
		}
		protected internal void EndClosePopup() {
			if(OwnerEdit != null)
				OwnerEdit.EndClosePopup();
		}
		protected virtual void OnCalendarOkClick(object sender, EventArgs e) {
			if(OwnerEdit != null)
				OwnerEdit.ClosePopup();
		}
		protected virtual void OnCalendar_EditDateModified(object sender, EventArgs e) {
			SyncSelectionWithCalendar();
			// The popup stays open only when all three hold: auto-close is off, the date was not
			// cleared, and the calendar does not allow closing. Any one of them failing lets the
			// close go ahead.
			if(!AllowAutoCloseOnDateChanged && !Calendar.IsDateCleared && !Calendar.CanClosePopup) return;
			// The Today click is raised through the handler when it asks for it, before the popup
			// is closed.
			if (Calendar.Handler.ShouldRaiseTodayClickEvent)
				Calendar.Handler.RaiseTodayClick();
			if(OwnerEdit != null) {
				// A cancelled close-up query keeps the popup open, and a read-only editor cancels
				// the popup instead of closing it.
				if(OwnerEdit.IsQueryCloseUpCancelled) return;
				if(OwnerEdit.Properties.ReadOnly) { OwnerEdit.CancelPopup(); return; }
				OwnerEdit.ClosePopup();
			}
		}
		protected internal void SyncSelectionWithCalendar() {
			if(OwnerEdit == null) return;
			// The owner's ranges are replaced with the calendar's; EndUpdate sits in finally, so
			// it runs even if AddRange throws.
			OwnerEdit.SelectedRanges.BeginUpdate();
			try {
				OwnerEdit.SelectedRanges.Clear();
				OwnerEdit.SelectedRanges.AddRange(Calendar.SelectedRanges);
			} finally {
				OwnerEdit.SelectedRanges.EndUpdate();
			}
		}
	    /// <summary>
	    /// The default calendar type calls back into SyncSelectionWithCalendar when multiselect is
	    /// on.
	    /// </summary>
	    protected virtual CalendarControl CreateCalendar() {
		    return new PopupCalendarControl();
	    }
		protected virtual void OnCalendar_CustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e) {
			this.OwnerEdit.Properties.RaiseCustomDrawDayNumberCell(e);
		}		
		protected virtual void ResetState() {
			AssignCalendarAppearance();
			AssignDateFormat();
			DateTime todayDateTime = GetTodayDateTime();
			var initialDate = CalcCalendarInitialDate();
			// A MinValue initial date falls back to today. When EditValue is non-null, the date
			// takes the Kind of the owner's DateTime, and its ticks are kept unchanged.
			if(initialDate == DateTime.MinValue) initialDate = todayDateTime;
			if(OwnerEdit.EditValue != null)
				initialDate = new DateTime(initialDate.Ticks, OwnerEdit.DateTime.Kind);
			// Animation is turned off just for the reset so the calendar jumps straight to the
			// date; the previous setting is restored in finally.
			bool allowAnimatedChange = Calendar.AllowAnimatedContentChange;
			try {
				Calendar.AllowAnimatedContentChange = false;
				Calendar.ResetState(initialDate, initialDate);
			}
			finally {
				Calendar.AllowAnimatedContentChange = allowAnimatedChange;
			}
		}
		protected virtual DateTime GetTodayDateTime() {
			// The calendar's TodayDate is used when it is set; otherwise today's local date at
			// midnight. Either way, Kind comes from NullDateCalendarValue.
			if (Calendar.TodayDate != DateTime.MinValue)
				return new DateTime(Calendar.TodayDate.Ticks, OwnerEdit.Properties.NullDateCalendarValue.Kind);
			return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, OwnerEdit.Properties.NullDateCalendarValue.Kind);
		}
		public override void ShowPopupForm() {
			ResetState();
			base.ShowPopupForm();
		}
		public override void ProcessKeyDown(KeyEventArgs e) {
			// When tab-out is allowed, Tab goes to ProcessTabPopupKey and is marked handled, but
			// the key still reaches the calendar and the base form afterwards.
			if (e.KeyCode == Keys.Tab && OwnerEdit.AllowPopupTabOut) {
				Calendar.ProcessTabPopupKey();
				e.Handled = true;
			}
			Calendar.ProcessKeyDown(e);
			base.ProcessKeyDown (e);			
		}
        protected override Control EmbeddedControl { get { return Calendar; } }
		protected override Size CalcFormSizeCore() {
			// State is reset before measuring, so the best size reflects the current appearance,
			// format and date.
			ResetState();
			return CalcFormSize(Calendar.CalcBestSize());
		}
		[DXCategory(CategoryName.Appearance)]
		public override object ResultValue {
			get {
				// A cleared calendar yields the repository's NullDate instead of the calendar's
				// EditValue.
				if(Calendar.IsDateCleared) return ((CYMENEX.XtraEditors.Repository.RepositoryItemDateEdit)Properties).NullDate;
				return Calendar.EditValue;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public CalendarControl Calendar { get { return calendar; } }
		[System.ComponentModel.Browsable(false)]
		public DateEdit OwnerEdit { get { return base.OwnerEdit as DateEdit; } }
	}
}
