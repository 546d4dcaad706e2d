/*
 * Drives the touch popup of a time editor. The form seeds a touch calendar with the editor's
 * current time. The calendar reads step sizes and a min/max range from the editor's properties.
 * Its handler builds one scrolling panel per editable mask element and clips each panel to that
 * range. When no TimeEdit is attached, the calendar's getters fall back to step 1 and the full
 * DateTime range.
 */
namespace CYMENEX.XtraEditors.Popup {
	using CYMENEX.XtraEditors.Popups;
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using CYMENEX.Data;
	using CYMENEX.Data.Mask;
	using CYMENEX.Data.Mask.Internal;

	[ToolboxItem(false)]
	public class TouchPopupTimeEditForm: TouchPopupForm {
		public TouchPopupTimeEditForm(PopupBaseEdit ownerEdit): base(ownerEdit) { }
		public TimeEdit TimeEdit { get { return (TimeEdit)OwnerEdit; } }
		protected override void CreateTouchCalendar() {
			TouchCalendar = new TimeEditTouchCalendar(this);
		}
		/// <summary>
		/// A null value selects the current clock time, and any other value is ignored in favour of
		/// the editor's Time. The panels are filled and OldEditValue is recorded only once the
		/// calendar is initialized; before that the date is just stored.
		/// </summary>
		public override void SetDate(object val) {
			DateTime dateTime = IsNull(val) ? DateTime.Now : this.TimeEdit.Time;
			TouchCalendar.Handler.SelectedDate = dateTime;
			if(TouchCalendar.IsInitialized) {
				TouchCalendar.Handler.SetDate();
				OldEditValue = dateTime;
			}
		}
	}
	public class TimeEditTouchCalendar: TouchCalendar {
		protected TouchPopupTimeEditForm Form { get; set; }
		public TimeEditTouchCalendar(TouchPopupTimeEditForm form) {
			this.Form = form;
		}
		protected internal TimeEdit TimeEdit {
			get {
				return Form == null ? null : Form.TimeEdit;
			}
		}
		protected override BaseControl OwnerEdit {
			get {
				return TimeEdit;
			}
		}
		protected override TouchCalendarHandler CreateHandler() {
			return new TimeEditTouchCalendarHandler(this);
		}
		/// <summary>
		/// After a resize the panels are refilled with the selected date and re-clipped when a
		/// range is set.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			Handler.SetDate();
			((TimeEditTouchCalendarHandler)Handler).ForceUpdatePanels();
		}
		/// <summary>
		/// Each getter returns a neutral default when the form or its TimeEdit is null.
		/// </summary>
		protected internal int GetSecondIncrement() {
			return this.TimeEdit == null ? 1 : this.TimeEdit.Properties.TouchUISecondIncrement;
		}
		protected internal int GetMinuteIncrement() {
			return this.TimeEdit == null ? 1 : this.TimeEdit.Properties.TouchUIMinuteIncrement;
		}
		protected internal DateTime GetMinValue() {
			return this.TimeEdit == null ? DateTime.MinValue : this.TimeEdit.Properties.TouchUIMinValue;
		}
		protected internal DateTime GetMaxValue() {
			return this.TimeEdit == null ? DateTime.MaxValue : this.TimeEdit.Properties.TouchUIMaxValue;
		}
	}
	public class TimeEditTouchCalendarHandler: TouchCalendarHandler {
		public TimeEditTouchCalendarHandler(TouchCalendar calendar): base(calendar) { }
		public new TimeEditTouchCalendar Calendar { get { return base.Calendar as TimeEditTouchCalendar; } }
		public override Boolean ShowTime() {
			return true;
		}
		/// <summary>
		/// OnDateChanged is raised only after the pick container reports it is ready.
		/// </summary>
		protected internal override void CheckContainer() {
			if(this.PickContainer.IsReady) {
				this.OnDateChanged();
			}
		}
		/// <summary>
		/// A null provider from the factory is neither added nor counted. With right-to-left layout
		/// the AM/PM panel goes first instead of last.
		/// </summary>
		public override void AddNewProvider(DateTimeMaskFormatElementEditable editableFormat) {
			IItemsProvider provider = this.CreateNewProvider(editableFormat);
			if(provider != null) {
				if(this.ShouldInsertProvider(provider)) {
					this.Providers.Insert(0, provider);
				} else {
					this.Providers.Add(provider);
				}
				this.TotalProviders++;
			}
		}
		protected Boolean ShouldInsertProvider(IItemsProvider provider) {
			return provider is MeridiemItemsProvider && this.Calendar.TimeEdit != null && this.Calendar.TimeEdit.IsRightToLeft;
		}
		public override void UpdateMaskManager() {
			if(this.Calendar.TimeEdit == null) return;
			MaskManager = new DateTimeMaskManager(this.Calendar.TimeEdit.Properties.EditMask, true, CultureInfo.CurrentCulture, false, null, null);
		}
		protected internal override int GetSecondIncrement() {
			return this.Calendar.GetSecondIncrement();
		}
		protected internal override int GetMinuteIncrement() {
			return this.Calendar.GetMinuteIncrement();
		}
		/// <summary>
		/// Clipping is needed only when the editor narrows the range away from DateTime.MinValue or
		/// MaxValue.
		/// </summary>
		protected override Boolean ShouldUpdatePanels {
			get {
				if(this.Calendar.TimeEdit == null) return false;
				return this.Calendar.GetMinValue() != DateTime.MinValue || this.Calendar.GetMaxValue() != DateTime.MaxValue;
			}
		}
		/// <summary>
		/// Returns the first selectable index for the minimum time, or -1 for other providers. A
		/// StartIndex of 0 marks a 24-hour panel. On other hour panels the minimum applies only
		/// when it and the selected hour share a half of the day. For example, min 14:30 with
		/// selected 15:00 gives 14 % 12 = 2, while selected 09:00 gives 0.
		/// </summary>
		protected override int GetStartItemIndex(BaseCalendarItemsProvider provider) {
			DateTime min = this.Calendar.GetMinValue();
			if(provider is MeridiemItemsProvider) {
				return min.TimeOfDay > new TimeSpan(11, 59, 59) ? 1 : 0;
			}
			if(provider is HoursItemsProvider) {
				Boolean isForwardProvider = ((HoursItemsProvider)provider).StartIndex == 0;
				if(min.TimeOfDay > new TimeSpan(0, 59, 59)) {
					if(isForwardProvider) {
						return min.Hour;
					}
					if(this.SelectedDate.Hour < 12 && min.Hour < 12) {
						return Math.Max(min.Hour, 0);
					} else if(this.SelectedDate.Hour > 11 && min.Hour > 11) {
						return Math.Max(min.Hour % 12, 0);
					} else {
						return 0;
					}
				}
				return 0;
			}
			// Minutes start at min.Minute whenever the minimum lies after hh:00:59 of the selected
			// hour. For example, with a selected hour of 10, min 10:15 gives 15 and min 09:15
			// gives 0.
			if(provider is MinsItemsProvider) {
				return min.TimeOfDay > new TimeSpan(this.SelectedDate.Hour, 0, 59) ? min.Minute : 0;
			}
			if(provider is SecondsItemsProvider) {
				return min.TimeOfDay > new TimeSpan(this.SelectedDate.Hour, this.SelectedDate.Minute, 0) ? min.Second : 0;
			}
			return -1;
		}
		/// <summary>
		/// Mirrors GetStartItemIndex for the upper bound, reading a max of DateTime.MinValue as
		/// unset. For example, max 17:45 on a 12-hour panel with selected 16:00 gives 5, and a max
		/// at or after 23:00 leaves the full 23 or 11.
		/// </summary>
		protected override int GetLastItemIndex(BaseCalendarItemsProvider provider) {
			DateTime max = this.Calendar.GetMaxValue();
			if(max == DateTime.MinValue) max = DateTime.MaxValue;
			if(provider is MeridiemItemsProvider) {
				return max.TimeOfDay < new TimeSpan(12, 0, 0) ? 0 : 1;
			}
			if(provider is HoursItemsProvider) {
				Boolean isForwardProvider = ((HoursItemsProvider)provider).StartIndex == 0;
				if(max.TimeOfDay < new TimeSpan(23, 0, 0)) {
					if(isForwardProvider) {
						return max.Hour;
					}
					if(this.SelectedDate.Hour < 12 && max.Hour < 12) {
						return max.Hour;
					} else if(this.SelectedDate.Hour > 11 && max.Hour > 11) {
						return max.Hour % 12;
					} else {
						return 11;
					}
				}
				return isForwardProvider ? 23 : 11;
			}
			if(provider is MinsItemsProvider) {
				return max.TimeOfDay < new TimeSpan(this.SelectedDate.Hour, 59, 0) ? max.Minute : 59;
			}
			if(provider is SecondsItemsProvider) {
				return max.TimeOfDay < new TimeSpan(this.SelectedDate.Hour, this.SelectedDate.Minute, 59) ? max.Second : 59;
			}
			return -1;
		}
		/// <summary>
		/// Date panels are skipped when panels are updated.
		/// </summary>
		protected override Boolean ShouldUpdatePanel(IItemsProvider provider) { return !provider.IsDateProvider; }
		protected internal void ForceUpdatePanels() {
			if(this.ShouldUpdatePanels) this.UpdatePanels();
		}
	}
}
