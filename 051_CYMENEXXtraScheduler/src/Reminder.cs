/*
 * Tracks when an appointment's reminder should alert and whether it may fire. Reminder serves
 * one-time appointments and RecurringReminder serves recurrence patterns, walking occurrences
 * through an OccurrenceCalculator and carrying the occurrence index in a RecurringAlertInfo. Each
 * reminder replaces its alert info through SetAlertInfo, and every time calculation uses the
 * appointment's TimeZoneEngine when it has one. Dismissal is forwarded to the appointment through
 * paired Begin, End and Cancel calls.
 */
using System;
using CYMENEX.Xpo;
using CYMENEX.XtraScheduler.Native;
using System.ComponentModel;
using CYMENEX.Data.Filtering;
using CYMENEX.XtraScheduler.Commands;

namespace CYMENEX.XtraScheduler {
    #region Reminder (for OneTime Appointment only)
    public class Reminder : ReminderBase {
        /// <summary>
        /// DST handling used when no other behavior is supplied.
        /// </summary>
        internal const DstBehaviorType DefaultAlertAfterDstShift = DstBehaviorType.AlertAfterDstShift;

        Appointment appointment;
        /// <summary>
        /// Stored through AppointmentId and carried over by CopyFrom.
        /// </summary>
        Object appointmentId;

        #region obsolete
        [Obsolete("Use the SchedulerStorage.ReminderDstBehaviorType property instead ")]
        public static DstBehaviorType DstBehavior { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Because CheckAppointmentType is virtual, a RecurringReminder being built runs its own
        /// override here, so this constructor rejects pattern appointments for Reminder and
        /// requires them for RecurringReminder.
        /// </summary>
        internal Reminder(Appointment appointment, DstBehaviorType dstBehaviorType)
            : base(dstBehaviorType) {
            if (appointment == null)
                Exceptions.ThrowArgumentException("appointment", appointment);
            CheckAppointmentType(appointment);
            this.appointment = appointment;
            Initialize();
        }
        /// <summary>
        /// Takes the appointment and TimeBeforeStart from the source. The new alert info is cloned
        /// from this instance's own AlertInfo, so its type comes from this reminder, and only its
        /// DateTime is taken from the source.
        /// </summary>
        internal Reminder(Reminder reminder): base(reminder.DstBehaviorType) { 
            if(reminder == null)
                Exceptions.ThrowArgumentException("reminder", reminder);
            Appointment oldAppointment = reminder.Appointment;
            CheckAppointmentType(oldAppointment);
            this.appointment = reminder.Appointment;
            SetTimeBeforeStart(reminder.TimeBeforeStart);
            SetAlertInfo(AlertInfo.CloneWithNewTime(reminder.AlertInfo.DateTime), false);
        }
        #endregion

        [Description("Gets the subject text of the appointment which the reminder is applied to.")]
        
        public string Subject { get { return appointment.Subject; } }

        [Description("Gets the appointment for which the reminder is set.")]
        
        public Appointment Appointment { get { return appointment; } }
        /// <summary>
        /// Works back from the alert: an AlertTime of 9:45 with a TimeBeforeStart of 15 minutes
        /// gives 10:00.
        /// </summary>
        internal DateTime AppointmentStartTime {
            get { return DateTimeHelper.AddTimeSpanWithoutOverfull(AlertTime, TimeBeforeStart); }
        }
        /// <summary>
        /// Start derived as above plus the appointment's Duration, e.g. 10:00 plus 30 minutes gives
        /// 10:30.
        /// </summary>
        internal virtual DateTime AppointmentEndTime {
            get { return DateTimeHelper.AddTimeSpanWithoutOverfull(AppointmentStartTime, appointment.Duration); }
        }

        protected internal Object AppointmentId { get { return appointmentId; } set { appointmentId = value; } }
        /// <summary>
        /// Converts the base clock from the local zone into the appointment's operation time, so
        /// alert comparisons use the same zone as AlertTime. Without a TimeZoneEngine the base
        /// value is returned unchanged.
        /// </summary>
        protected override DateTime Now { get {
            TimeZoneEngine timeZone = ((IInternalAppointment)Appointment).TimeZoneEngine;
            if(timeZone == null)
                return base.Now;
            return timeZone.ToOperationTime(base.Now, TimeZoneEngine.Local.Id);
        } }

        internal bool IsInPast { get { return AlertTime < Now; } }

        /// <summary>
        /// Overwrites every tracked field from the source. The alert info always becomes a
        /// RecurringAlertInfo with the source's AlertTime and index 0, whatever type the source
        /// held.
        /// </summary>
        internal void CopyFrom(Reminder reminder)
        {
            this.appointment = reminder.appointment;
            this.DstBehaviorType = reminder.DstBehaviorType;
            this.AppointmentId = reminder.AppointmentId;
            SetTimeBeforeStart(reminder.TimeBeforeStart);
            SetAlertInfo(new RecurringReminder.RecurringAlertInfo(reminder.AlertTime, 0), false);
        }

        protected virtual void CheckAppointmentType(Appointment appointment) {
            if(appointment.Type == AppointmentType.Pattern)
                Exceptions.ThrowArgumentException("appointment.Type", appointment.Type);
        }
        /// <summary>
        /// Ignores after, because a one-time appointment has only one start to remind about.
        /// </summary>
        protected internal override AlertInfoBase CalcFirstReminderInfo(DateTime after) {
            return new AlertInfoBase(appointment.Start);
        }
        /// <summary>
        /// Recalculates, then raises OnRemindTimeChanged only when the alert info differs under the
        /// == operator, so an unchanged recalculation raises nothing.
        /// </summary>
        public virtual void OnAppointmentChanged() {
            AlertInfoBase oldAlertInfo = this.AlertInfo;
            UpdateAlertInfo();
            if(oldAlertInfo != AlertInfo)
                OnRemindTimeChanged();
        }

        /// <summary>
        /// Throws if after precedes AlertTime. Normal and changed occurrences may always alert and
        /// deleted occurrences never may. Any other type may alert until the later of start plus
        /// checkInterval and the appointment end.
        /// </summary>
        public override bool CanAlert(DateTime after, int checkInterval) {
            if(after < AlertTime)
                Exceptions.ThrowArgumentException("after", after);
            if(Appointment.Type == AppointmentType.Normal)
                return true;

            if(Appointment.Type == AppointmentType.DeletedOccurrence)
                return false;

            if(Appointment.Type == AppointmentType.ChangedOccurrence)
                return true;

            // Example: start 10:00, duration 30 minutes, checkInterval 60000 ms gives max(10:01,
            // 10:30) = 10:30, so after = 10:15 returns true and after = 10:30 returns false.
            DateTime appointmentLowerBound = DateTimeHelper.Max(AppointmentStartTime + TimeSpan.FromMilliseconds(checkInterval), AppointmentEndTime);
            return after < appointmentLowerBound;
        }
        
        /// <summary>
        /// This hook and the next two forward dismissal to the appointment's BeginDismissReminder,
        /// EndDismissReminder and CancelDismissReminder. The int returned here is the appointment's
        /// value.
        /// </summary>
        protected override int OnDismissing() {
            return ((IInternalAppointment)appointment).BeginDismissReminder(this);
        }
        protected override void OnDismissed() {
            ((IInternalAppointment)appointment).EndDismissReminder(this);
        }

        protected override void OnCancelDismiss(int index) {
            ((IInternalAppointment)appointment).CancelDismissReminder(this, index);
        }
        /// <summary>
        /// A changed occurrence has no alert time of its own to fix, so it revalidates every
        /// reminder of its recurrence pattern. All other types do nothing.
        /// </summary>
        protected internal override void EnsureAlertTimeValid() {
            if(Appointment.Type == AppointmentType.ChangedOccurrence)
                Appointment.RecurrencePattern.Reminders.ForEach(delegate(Reminder reminder) {
                    reminder.EnsureAlertTimeValid();
                });
        }
        /// <summary>
        /// Row-handle property changes have no effect on this reminder.
        /// </summary>
        protected override void OnRowHandlePropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        /// <summary>
        /// Installs a ready alert info without recalculating it.
        /// </summary>
        internal void UpdateAlertInfo(AlertInfoBase alertInfo) {
            SetAlertInfo(alertInfo, false);
        }

        /// <summary>
        /// Times that exist in the operation zone go to the base check. A time skipped by a DST
        /// shift is rounded forward to the next valid time under DstBehaviorType.Alert, and
        /// otherwise passes through ValidateDateTime. A default TimeZoneEngine is used when the
        /// appointment has none.
        /// </summary>
        protected override DateTime ValidateForNonExistingTime(DateTime reminderTime)
        {
            TimeZoneEngine timeZone = ((IInternalAppointment)Appointment).TimeZoneEngine ?? new TimeZoneEngine();
            if(!timeZone.OperationTimeZone.IsInvalidTime(reminderTime))
                return base.ValidateForNonExistingTime(reminderTime);

            if (ActualDstBehaviorType == DstBehaviorType.Alert)
                return timeZone.RoundToNextValidDateTime(reminderTime, timeZone.OperationTimeZone);
            
            return timeZone.ValidateDateTime(reminderTime, timeZone.OperationTimeZone, false);
        }
    }
    #endregion

    #region RecurringReminder (for recurring appointments only)
    /// <summary>
    /// Reminder for a recurrence pattern. Each alert targets one occurrence, identified by the
    /// index in its RecurringAlertInfo.
    /// </summary>
    public class RecurringReminder : Reminder {
        protected internal RecurringReminder(Appointment appointment, DstBehaviorType dstBehaviorType) : base(appointment, dstBehaviorType) { }
        /// <summary>
        /// Hides the base property with a cast. The cast holds while every alert info assigned here
        /// is a RecurringAlertInfo.
        /// </summary>
        protected internal RecurringReminder.RecurringAlertInfo AlertInfo { get { return (RecurringReminder.RecurringAlertInfo)base.AlertInfo; } }

        /// <summary>
        /// A negative index means no occurrence was found, so there is no alert. Under
        /// DstBehaviorType.Dismiss, occurrences moved by a DST shift are skipped. Everything else
        /// falls to the base check, which for a pattern applies the end-time bound.
        /// </summary>
        public override bool CanAlert(DateTime after, int checkInterval) {
            if(AlertOccurrenceIndex < 0)
                return false;
            
            if (ActualDstBehaviorType == DstBehaviorType.Dismiss)
            {
                TimeZoneEngine timeZoneEngine = ((IInternalAppointment)Appointment).TimeZoneEngine;
                OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(Appointment.RecurrenceInfo, timeZoneEngine);
                if (calculator.IsDstShifted(AlertOccurrenceIndex))
                    return false;
            }

            return base.CanAlert(after, checkInterval);
        }

        /// <summary>
        /// Starts at tick 0 with index 0 so that the typed AlertInfo cast succeeds from the outset.
        /// </summary>
        protected override AlertInfoBase CreateAlertInfo()
        {
            var result = new RecurringReminder.RecurringAlertInfo(new DateTime(0), 0);
            return result;
        }
        [Description("Gets the index of an appointment in a recurring chain for which the reminder is invoked.")]
        public int AlertOccurrenceIndex { get { return AlertInfo.Index; } }
        /// <summary>
        /// ownerAppointment must be a pattern, or the constructor throws. The copy keeps this
        /// reminder's DST behavior, TimeBeforeStart, AlertTime and occurrence index.
        /// </summary>
        internal RecurringReminder CreateOwnerCopy(Appointment ownerAppointment) {
            RecurringReminder ownerReminder = new RecurringReminder(ownerAppointment, DstBehaviorType);
            ownerReminder.SetTimeBeforeStart(TimeBeforeStart);
            ownerReminder.SetAlertInfo(new RecurringReminder.RecurringAlertInfo(AlertTime, AlertOccurrenceIndex), false);
            return ownerReminder;
        }
        protected override void CheckAppointmentType(Appointment appointment) {
            if(appointment.Type != AppointmentType.Pattern)
                Exceptions.ThrowArgumentException("appointment.Type", appointment.Type);
        }
        protected internal override bool HasMultipleReminderTimes { get { return true; } }

        #region Calculation

        /// <summary>
        /// For a recurrence, the first alert is simply the next one after the given time.
        /// </summary>
        protected internal override AlertInfoBase CalcFirstReminderInfo(DateTime after) {
            return CalcNextReminderInfo(after);
        }
        /// <summary>
        /// Steps 1 ms past after so the search moves beyond the current alert, then validates that
        /// time in the recurrence's zone. A negative index is returned as is, and CanAlert later
        /// treats it as no alert. Under DstBehaviorType.Alert, a DST-shifted occurrence takes the
        /// time from CalcOccurrenceStartTime(index, false).
        /// </summary>
        protected internal override AlertInfoBase CalcNextReminderInfo(DateTime after) {
            TimeZoneEngine timeZoneEngine = ((IInternalAppointment)Appointment).TimeZoneEngine;
            OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(Appointment.RecurrenceInfo, timeZoneEngine);
            after = after.AddMilliseconds(1);
            if (timeZoneEngine != null)
                after = timeZoneEngine.ValidateDateTime(after, Appointment.RecurrenceInfo.TimeZoneId);
            int occurrenceIndex;
            DateTime nextAlertTime = calculator.FindNextOccurrenceTimeAfter(after, Appointment, out occurrenceIndex);

            if (occurrenceIndex >= 0)
            {
                if (calculator.IsDstShifted(occurrenceIndex) && ActualDstBehaviorType == DstBehaviorType.Alert)
                    nextAlertTime = calculator.CalcOccurrenceStartTime(occurrenceIndex, false);
            }
            
            return new RecurringReminder.RecurringAlertInfo(nextAlertTime, occurrenceIndex); 
        }
        #endregion 

        /// <summary>
        /// Forwards to the appointment only when no occurrence is targeted. Otherwise it returns -1
        /// and the appointment is not asked.
        /// </summary>
        protected override int OnDismissing() {
            if(AlertInfo.Index < 0)
                return base.OnDismissing();
            return -1;
        }
        protected override void OnDismissed() {
            if(AlertInfo.Index < 0)
                base.OnDismissed();
        }

        /// <summary>
        /// Advances until the next alert is later than currentTime or the calculation stops moving,
        /// which ends the loop when no later alert exists. Example with daily 9:00 alerts, current
        /// alert Monday, currentTime Wednesday 12:00: Tuesday and Wednesday are accepted, Thursday
        /// 9:00 stops the loop, and Wednesday 9:00 is set.
        /// </summary>
        protected internal override void SwitchToTheLatestExpiredAlertTime(DateTime currentTime) {
            AlertInfoBase prevAlertInfo = AlertInfo;
            while(true) {
                AlertInfoBase nextAlertInfo = CalcNextAlertInfo(prevAlertInfo);
                if(nextAlertInfo.DateTime > currentTime || nextAlertInfo == prevAlertInfo)
                    break;
                prevAlertInfo = nextAlertInfo;
            }
            SetAlertInfo(prevAlertInfo, false);
        }

        /// <summary>
        /// Keeps the alert time and re-derives the index from the occurrence nearest the implied
        /// start, AlertTime + TimeBeforeStart.
        /// </summary>
        internal void UpdateAlertOccurrenceIndexInternal() {
            int newIndex = OccurrenceCalculator.CreateInstance(Appointment.RecurrenceInfo, ((IInternalAppointment)Appointment).TimeZoneEngine).FindNearestOccurrenceIndex(Appointment, AlertTime + TimeBeforeStart);
            this.SetAlertInfo(new RecurringReminder.RecurringAlertInfo(AlertInfo.DateTime, newIndex), false);
        }
        /// <summary>
        /// When the targeted occurrence has an exception in the pattern, the alert info is
        /// recalculated.
        /// </summary>
        protected internal override void EnsureAlertTimeValid() {
            if(Appointment.FindException(AlertInfo.Index) != null)
                UpdateAlertInfo();
        }

        internal void MoveToNextAlertInfo()
        {
            SetAlertInfo(CalcNextAlertInfo(AlertInfo), false);
        }

        /// <summary>
        /// Finds the occurrence nearest the start of occurrence indx and targets that occurrence's
        /// start. The result goes through ValidateReminderAlertInfo before it is set.
        /// </summary>
        internal void UpdateAlertInfo(int indx)
        {
            OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(Appointment.RecurrenceInfo, ((IInternalAppointment)Appointment).TimeZoneEngine);
            DateTime occStart = calculator.CalcOccurrenceStartTime(indx);
            int newAlertOccurIndex = calculator.FindNearestOccurrenceIndex(Appointment, occStart);
            AlertInfoBase newAlertInfo = new RecurringReminder.RecurringAlertInfo(calculator.CalcOccurrenceStartTime(newAlertOccurIndex), newAlertOccurIndex);
            newAlertInfo = ValidateReminderAlertInfo(newAlertInfo);
            SetAlertInfo(newAlertInfo, false);
        }

        protected internal class RecurringAlertInfo : AlertInfoBase
        {
            private int index;

            public RecurringAlertInfo(DateTime dateTime, int index): base(dateTime)
            {
                this.index = index;
            }
            public int Index
            {
                get { return index; }
            }

            public override AlertInfoBase CloneWithNewTime(DateTime value)
            {
                var result = new RecurringReminder.RecurringAlertInfo(value, this.Index);
                return result;
            }
            /// <summary>
            /// Requires the other object to be a RecurringAlertInfo with the same time and index.
            /// </summary>
            public override bool Equals(object obj)
            {
                var alertInfo = obj as RecurringReminder.RecurringAlertInfo;
                if (alertInfo == null)
                    return false;
                return alertInfo.DateTime == this.DateTime && alertInfo.Index == this.Index;
            }
            /// <summary>
            /// Hashing the time alone stays consistent with Equals, because equal infos always
            /// share a DateTime.
            /// </summary>
            public override int GetHashCode()
            {
                return this.DateTime.GetHashCode();
            }
        }
    }
    #endregion
}
