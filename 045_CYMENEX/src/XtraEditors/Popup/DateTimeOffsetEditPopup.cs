/*
 * Provides a touch popup calendar for a date-time-offset editor, with extra scrolling panels for a
 * signed offset hour and offset minutes beside the date and time panels. The calendar gets its
 * editor from the popup form and creates its own handler. The handler builds a mask manager from
 * the editor's edit mask and turns each editable mask element into an items provider. It also
 * converts between its Offset property and the two panels' selected indices. Panel changes return
 * through CheckContainer and OnDateChanged, which read the date and offset back and refresh the
 * non-date panels.
 */
namespace CYMENEX.XtraEditors.Popup {
    using System;
    using System.Globalization;
    using CYMENEX.XtraEditors.Popups;
    using CYMENEX.Data.Mask.Internal;
    using System.ComponentModel;
    using CYMENEX.Data.Mask;

    /// <summary>
    /// Date Time controll. In this control user can change Date and Time
    /// </summary>
    [ToolboxItem(false)]
    public class DateTimeOffsetEditTouchCalendar : TouchCalendar {

        /// <summary>
        /// PopUp Calendar Form
        /// </summary>
        protected TouchPopupDateTimeOffsetEditForm Form { get; set; }

        /// <summary>
        /// Calendar control constructor
        /// </summary>
        /// <param name="form">Calendar PopUp</param>
        public DateTimeOffsetEditTouchCalendar(TouchPopupDateTimeOffsetEditForm form) {
            this.Form = form;
        }

        protected internal DateTimeOffsetEdit DateTimeOffsetEdit {
            get {
                // Null when no form was given, so OwnerEdit and UpdateMaskManager must allow for a
                // missing editor.
                return this.Form == null ? null : this.Form.DateTimeOffsetEdit;
            }
        }

        protected override BaseControl OwnerEdit {
            get {
                return this.DateTimeOffsetEdit;
            }
        }

        /// <summary>
        /// OnSizeChanged and GetOffsetFromContainer cast Handler to this type, so they rely on this
        /// override.
        /// </summary>
        protected override TouchCalendarHandler CreateHandler() {
            return new DateTimeOffsetEditTouchCalendarHandler(this);
        }

        /// <summary>
        /// When controll size changed
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/></param>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Re-applies the date after a resize, then refreshes every panel whose provider is not
            // a date provider.
            this.Handler.SetDate();
            ((DateTimeOffsetEditTouchCalendarHandler)this.Handler).ForceUpdatePanels();
        }

        protected internal TimeSpan GetOffsetFromContainer() {
            return ((DateTimeOffsetEditTouchCalendarHandler)this.Handler).GetOffsetFromContainer();
        }
    }

    public class DateTimeOffsetEditTouchCalendarHandler : TouchCalendarHandler {

        private DateTime lastSelectedDate;
        private TimeSpan lastSelectedOffset;

        public DateTimeOffsetEditTouchCalendarHandler(TouchCalendar calendar)
            : base(calendar) {
            
        }

        public TimeSpan Offset { get; set; }
        public DateTimeOffsetEditTouchCalendar Calendar {
            get {
                return base.Calendar as DateTimeOffsetEditTouchCalendar;
            }
        }

        public override bool ShowTime() {
            return true;
        }

        protected internal override void CheckContainer() {
            // Panel events are ignored until the pick container reports it is ready.
            if (this.PickContainer.IsReady) {
                this.OnDateChanged();
            }
        }

        public override void AddNewProvider(DateTimeMaskFormatElementEditable editableFormat) {
            var provider = this.CreateNewProvider(editableFormat);
            if (provider != null) {
                Providers.Add(provider);
                // TotalProviders is raised only when a provider was created, so it matches the
                // number actually added.
                this.TotalProviders++;
            }
        }

        public override IItemsProvider CreateNewProvider(DateTimeMaskFormatElementEditable editableFormat) {
            var form = editableFormat as DateTimeMaskFormatElement_OffsetSignedHour;
            if (form != null) {
                // The 30 indices run from 0 (−14 h) to 29 (+14 h), with index 14 meaning −0 and 15
                // meaning +0, so negative offsets under an hour keep their sign.
                return new SignedHourItemsProvider(30);                
            }
            var item = editableFormat as DateTimeMaskFormatElement_OffsetMin;
            if (item != null) {
                return new MinsOffsetItemsProvider(60);                
            }
            return base.CreateNewProvider(editableFormat);
        }

        protected override int GetValueForPanel(IItemsProvider iItemsProvider) {
            if (iItemsProvider is SignedHourItemsProvider) {
                // Maps Offset to an hour index. For example, +3:00 gives 3 + 15 = 18, −5:45 gives
                // 14 + (−5) = 9, and −0:30 gives 14.
                return this.Offset >= TimeSpan.Zero ? this.Offset.Hours + 15 : 14 + this.Offset.Hours;
            } else {
                var mins = iItemsProvider as MinsOffsetItemsProvider;
                if (mins != null) {
                    // The minutes panel shows only the magnitude, because the hour index already
                    // carries the sign.
                    return Math.Abs(this.Offset.Minutes);
                }
            }
            return base.GetValueForPanel(iItemsProvider);
        }

        public override void UpdateMaskManager() {
           if (this.Calendar.DateTimeOffsetEdit == null){
               return;
           }
           // The manager is rebuilt from the current edit mask and culture, so the panels follow
           // the editor's mask.
           this.MaskManager = new DateTimeOffsetMaskManager(Calendar.DateTimeOffsetEdit.Properties.EditMask, true, CultureInfo.CurrentCulture, false, null);
        }

        protected DateTimeOffsetMaskManager MaskManager {
            get;
            set;
        }

        protected internal System.Collections.Generic.IEnumerable<DateTimeMaskFormatElement> Formats {
            get {
                if (this.MaskManager == null) {
                    return null;
                }
                return DateTimeMaskManagerHelper.GetFormatInfo(this.MaskManager.Nested);
            }
        }

        protected override void InitializeItemsControl() {
            // Clearing first keeps repeated initialization from duplicating providers.
            Providers.Clear();
            TotalProviders = 0;

            var formats = this.Formats;
            // With no mask manager, the method returns before adding any providers, so custom
            // providers are skipped as well.
            if (formats == null) {
                return;
            }

            foreach (var format in formats) {
                if (format.Editable) {
                    var editable = format as DateTimeMaskFormatElementEditable;
                    if (editable != null) {
                        AddNewProvider(editable);
                    }
                }
            }

            // Custom providers come after all mask-derived ones.
            this.AddCustomProviders();
        }

        /// <summary>
        /// Method called when date changed
        /// </summary>
        public override void OnDateChanged() {
            DateTime newDate = GetDateTimeFromContainer();
            TimeSpan newOffset = GetOffsetFromContainer();
            // The selection and panels are updated only when the date or the offset differs from
            // the values last read.
            if (!this.lastSelectedDate.Equals(newDate) ||
                !this.lastSelectedOffset.Equals(newOffset)) {
                this.lastSelectedDate = newDate;
                this.lastSelectedOffset = newOffset;
                SelectedDate = newDate;
                Offset = newOffset;

                if (PickContainer.IsReady) {
                    CheckSelectedDate();
                }
                
                if (ShouldUpdatePanels) {
                    UpdatePanels();
                }
            }
        }

        protected internal TimeSpan GetOffsetFromContainer() {
            var result = this.GetValueFromContainer(typeof(SignedHourItemsProvider));
            // A result of −1 means the hour panel gave no value, so the offset is treated as zero.
            if (result == -1) {
                return TimeSpan.Zero;
            }
            
            var mins = this.GetPanelFromType(typeof(MinsOffsetItemsProvider));
            var minuts = 0;
            if (mins != null) {
                minuts = this.GetValueFromContainer(typeof(MinsOffsetItemsProvider));
                // Indices 0 and 29 are the ±14 h limits, where only whole hours are allowed. There
                // the minutes are forced to 0 and the minutes panel shrinks to a single item;
                // elsewhere it holds 60 items.
                var isNotZeroHour = result != 0 && result != 29;
                var infinite = isNotZeroHour ? 60 : 1;
                if (!isNotZeroHour) {
                    if (minuts != 0) {
                        mins.SelectItem(0);
                        minuts = 0;
                    }
                }

                // The panel is marked not ready, and its item count is changed only when it
                // differs from the required count.
                if (mins.ItemsProvider.ItemsCount != infinite) {
                    mins.IsReady = false;
                    ((MinsOffsetItemsProvider) mins.ItemsProvider).SetItemsCount(infinite);
                }
            }
            
            // 36,000,000,000 ticks make one hour and 600,000,000 ticks make one minute. For
            // example, index 20 with 30 minutes gives +5:30.
            if (result >= 15) {
                return new TimeSpan(((result - 15)*36000000000L) + (minuts*600000000L));
            }
            // For example, index 9 with 45 minutes gives −5:45, and index 14 with 30 minutes gives
            // −0:30.
            return new TimeSpan(-(14-result)*36000000000L - minuts*600000000L);
        }

        protected override bool ShouldUpdatePanels {
            get {
                return true;
            }
        }

        protected override bool ShouldUpdatePanel(IItemsProvider provider) {
            // Only providers that are not date providers are refreshed when panels update.
            return !provider.IsDateProvider;
        }

        protected internal void ForceUpdatePanels() {
            if (this.ShouldUpdatePanels) {
                UpdatePanels();
            }
        }
    }
}
