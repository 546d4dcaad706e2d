/*
 * Groups time-zone helpers and scheduler support types. It includes a comparer that orders zones
 * by base UTC offset, and a routine that turns a TimeZoneInfo transition rule into a concrete date
 * for a given year. It also includes an engine that converts between an optional default
 * appointment zone and the operation zone, and a validator that checks ids against a system zone
 * list read once. A timer-tick router forwards ticks only while its listener is alive, and the
 * reminder collections include one that mirrors a pattern appointment's reminders and rejects
 * every change.
 */
namespace CYMENEX.XtraScheduler.Native {
    
    using CYMENEX.Portable;
    using CYMENEX.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    
    public class TimeZoneComparer : IComparer<TimeZoneInfo> {
        
        public static TimeZoneComparer Default = new TimeZoneComparer();
        
        /// <summary>
        /// Only BaseUtcOffset is compared, so zones with equal standard offsets but different
        /// daylight rules compare as equal. Math.Sign turns the long tick difference into -1, 0 or
        /// 1 without casting the difference itself to int.
        /// </summary>
        public int Compare(TimeZoneInfo firstTimeZone, TimeZoneInfo lastTimeZone) {
            return Math.Sign((firstTimeZone.BaseUtcOffset.Ticks - lastTimeZone.BaseUtcOffset.Ticks));
        }
    }
    
    public static class TimeZoneInfoUtils {
        
        /// <summary>
        /// Turns a fixed or floating transition rule into a date in the given year, with the rule's
        /// time of day attached; the result has DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime CalculateDateTimeFromTransitionTime(int year, TimeZoneInfo.TransitionTime transition) {
            int dayInCurrentMonth = DateTime.DaysInMonth(year, transition.Month);
            // A fixed day beyond the month's length is clamped to the last day, so a day-30 rule
            // in February 2023 gives February 28.
            if (transition.IsFixedDateRule) {
                if ((dayInCurrentMonth >= transition.Day)) {
                    dayInCurrentMonth = transition.Day;
                }
                return CreateDateTime(year, dayInCurrentMonth, transition);
            }
            DateTime currentMonth;
            int weekDays = 0;
            // Week 5 means the last such weekday: start from the month's last day and step back.
            // For example, with a Friday target in March 2024, the 31st is a Sunday, so 5 - 0 = 5
            // becomes -2, giving March 29.
            if ((transition.Week == 5)) {
                currentMonth = CreateDateTime(year, dayInCurrentMonth, transition);
                weekDays = CalculateWeekDayOffset(currentMonth, transition);
                if ((weekDays > 0)) {
                    weekDays = (weekDays - 7);
                }
                if ((weekDays > 0)) {
                    weekDays = 0;
                }
            }
            else {
                // Start from day 1, move forward 0 to 6 days to the target weekday, then add whole
                // weeks. For the second Sunday of March 2024, the 1st is a Friday, so -5 becomes
                // 2, plus 7 gives 9, which is March 10.
                currentMonth = CreateDateTime(year, 1, transition);
                weekDays = CalculateWeekDayOffset(currentMonth, transition);
                if ((weekDays < 0)) {
                    weekDays = (weekDays + 7);
                }
                weekDays = (weekDays + (7 * (transition.Week - 1)));
                // A Week value below 1 could make the offset negative; it is pinned to the first
                // of the month.
                if ((weekDays < 0)) {
                    weekDays = 0;
                }
            }
            return currentMonth.AddDays(weekDays);
        }
        
        /// <summary>
        /// DayOfWeek runs 0 (Sunday) to 6, so the result lies between -6 and 6; callers fold it
        /// into one week.
        /// </summary>
        private static int CalculateWeekDayOffset(DateTime date, TimeZoneInfo.TransitionTime transition) {
            return (int)(transition.DayOfWeek) - (int)(date.DayOfWeek);
        }
        
        /// <summary>
        /// Only the clock fields of TimeOfDay are used; its date part is ignored.
        /// </summary>
        private static DateTime CreateDateTime(int year, int day, TimeZoneInfo.TransitionTime transition) {
            DateTime time = transition.TimeOfDay;
            return new DateTime(year, transition.Month, day, time.Hour, time.Minute, time.Second, time.Millisecond);
        }
    }
    
    
    
    public class DaylightTransition {
        
        /// <summary>
        /// Values are fixed after construction because the setters are private.
        /// </summary>
        public DaylightTransition(DateTime end, TimeSpan delta) {
            this.End = end;
            this.Delta = delta;
        }
        
        public DateTime End { get; private set; }
        
        public TimeSpan Delta { get; private set; }
    }
    
    /// <summary>
    /// Represents a time zone engine that is mostly used as central provider of time zone principles
    /// </summary>
    public class TimeZoneEngine : TimeZoneEngineBase {
        
        /// <summary>
        /// Null means no zone was set explicitly; the getter then falls back to OperationTimeZone.
        /// </summary>
        TimeZoneInfo defaultAppointmentTimeZone;
        
        /// <summary>
        /// Gets the local time zone.
        /// </summary>
        internal static TimeZoneInfo Local {
            get { return TimeZoneInfo.Local; }
        }
        
        /// <summary>
        /// Gets or sets the time zone for newly created appointments. By default, it is the operation time zone.
        /// </summary>
        public TimeZoneInfo DefaultAppointmentTimeZone {
            get {
                if ((this.defaultAppointmentTimeZone == null))
                    return this.OperationTimeZone;
                return this.defaultAppointmentTimeZone;
            }
            set {
                this.defaultAppointmentTimeZone = value;
            }
        }
        
        /// <summary>
        /// True only for an explicit assignment, not for the OperationTimeZone fallback.
        /// </summary>
        internal bool UseDefaultAppointmentTimeZone {
            get { return (this.defaultAppointmentTimeZone != null); }
        }
        
        /// <summary>
        /// Without an explicit zone, source and target would both be the operation zone, so the
        /// value is returned unchanged.
        /// </summary>
        internal DateTime ToOperationTimeFromDefaultAppointmentTimeZone(DateTime val) {
            if (this.UseDefaultAppointmentTimeZone) {
                return TimeZoneEngineBase.ConvertTime(val, this.DefaultAppointmentTimeZone, this.OperationTimeZone);
            }
            return val;
        }
        
        /// <summary>
        /// This is the inverse of ToOperationTimeFromDefaultAppointmentTimeZone, and it has the
        /// same pass-through when no zone was set.
        /// </summary>
        internal DateTime FromOperationTimeToDefaultAppointmentTimeZone(DateTime val) {
            if (this.UseDefaultAppointmentTimeZone) {
                return TimeZoneEngineBase.ConvertTime(val, this.OperationTimeZone, this.DefaultAppointmentTimeZone);
            }
            return val;
        }
    }
    
    
    
    public static class TimeZoneIdValidator {
        
        /// <summary>
        /// Filled once by the static constructor, so zones that appear on the system later are not
        /// recognised.
        /// </summary>
        private static List<string> systemTimeZones;
        
        static TimeZoneIdValidator() {
            systemTimeZones = TimeZoneInfo.GetSystemTimeZones().Select(tzi => tzi.Id).ToList<string>();
        }
        
        /// <summary>
        /// List.Contains compares ids with ordinal, case-sensitive string equality, so ids
        /// differing only in case are rejected, and a null id returns false.
        /// </summary>
        public static bool IsIdValid(string timeZoneId) {
            return systemTimeZones.Contains(timeZoneId);
        }
    }
    
    
    
    public class LeakSafeTimerTickEventRouter : GenericEventListenerWrapper<ITimerTickHandler, PortableDispatchedTimer> {
        
        public LeakSafeTimerTickEventRouter(ITimerTickHandler engine, PortableDispatchedTimer timer) : 
                base(engine, timer) {
            // The base constructor has already received the timer by the time this check runs.
            Guard.ArgumentNotNull(timer, "timer");
        }
        
        protected override void SubscribeEvents() {
            this.SubscribeTimerTickEvent();
        }
        
        protected override void UnsubscribeEvents() {
            this.UnsubscribeTimerTickEvent();
        }
        
        protected virtual void SubscribeTimerTickEvent() {
            // A null EventSource leaves nothing subscribed, and unsubscribing then does nothing as
            // well.
            if ((base.EventSource != null)) {
                base.EventSource.Tick += this.OnTimerTick;
            }
        }
        
        protected virtual void UnsubscribeTimerTickEvent() {
            if ((base.EventSource != null)) {
                base.EventSource.Tick -= this.OnTimerTick;
            }
        }
        
        /// <summary>
        /// Each tick asks whether the listener is still alive. If it is, the same sender and args
        /// are passed to it; otherwise CleanUp runs instead of a forward.
        /// </summary>
        void OnTimerTick(object sender, EventArgs e) {
            if (this.IsAlive()) {
                base.ListenerInstance.OnTimerTick(sender, e);
            }
            else {
                this.CleanUp();
            }
        }
    }
    
    /// <summary>
    /// Represents a reminder base collection.
    /// </summary>
    public class ReminderBaseCollection : NotificationCollection<ReminderBase> {
        
        /// <summary>
        /// The MaximizePerformance uniqueness provider keeps an index that FastContains queries.
        /// </summary>
        public ReminderBaseCollection() : 
                base(DXCollectionUniquenessProviderType.MaximizePerformance) {
        }
        
        /// <summary>
        /// The uniqueness provider is asked for the object's index instead of scanning the list;
        /// any negative index counts as absent.
        /// </summary>
        protected internal virtual bool FastContains(ReminderBase value) {
            int index = base.UniquenessProvider.LookupObjectIndex(value);
            return (index >= 0);
        }
    }
    
    /// <summary>
    /// Represents a read-only reminder collection. The reminder collection of the occurrence reflects 
    /// the reminder collection of the recurrence appointment that forms this occurrence. 
    /// So, you cannot change the reminder collection of an occurrence. 
    /// You should change the reminder collection of the respective recurring appointment.
    /// </summary>
    public class ReminderReadOnlyCollection : ReminderCollection {
        
        readonly Appointment pattern;
        
        static readonly Reminder[] emptyReminderArray = EmptyArray<Reminder>.Instance;
        
        public ReminderReadOnlyCollection(Appointment pattern) {
            Guard.ArgumentNotNull(pattern, "pattern");
            this.pattern = pattern;
        }
        
        /// <summary>
        /// Reads go straight to the pattern's own list, so this collection always shows the
        /// pattern's current reminders.
        /// </summary>
        protected override IList<Reminder> InnerList {
            get {
                if (this.pattern == null)
                    return null;
                return this.pattern.Reminders.ObtainInnerList();
            }
        }
        
        internal ReminderCollection SourceCollection {
            get { return this.pattern.Reminders; }
        }
        
        protected override bool CanSet {
            get { return false; }
        }
        
        /// <summary>
        /// Delegates to the pattern collection's ToArray, so the array reflects the pattern at the
        /// moment of the call.
        /// </summary>
        public override Reminder[] ToArray() {
            if (this.pattern != null)
                return this.pattern.Reminders.ToArray();
            else
                return emptyReminderArray;
        }
        
        /// <summary>
        /// Each mutation hook throws before returning; the false return only satisfies the
        /// signature.
        /// </summary>
        protected override bool OnClear() {
            this.ThrowReadOnlyException();
            return false;
        }
        
        protected override bool OnInsert(int index, Reminder value) {
            this.ThrowReadOnlyException();
            return false;
        }
        
        protected override bool OnRemove(int index, Reminder value) {
            this.ThrowReadOnlyException();
            return false;
        }
        
        protected override bool OnSet(int index, Reminder oldValue, Reminder newValue) {
            this.ThrowReadOnlyException();
            return false;
        }
        
        /// <summary>
        /// Changing events are cancelled and changed events are swallowed, so no subscriber sees a
        /// modification of this collection.
        /// </summary>
        protected override void RaiseCollectionChanging(CollectionChangingEventArgs<Reminder> e) {
            e.Cancel = true;
        }
        
        protected override void RaiseCollectionChanged(CollectionChangedEventArgs<Reminder> e) {
        }
        
        /// <summary>
        /// Virtual, so a derived class can replace the exception thrown by every mutation hook.
        /// </summary>
        protected internal virtual void ThrowReadOnlyException() {
            throw new Exception("You cannot modify Reminders collection for occurrence or exception appointment. You should modify recurrence pattern instead.");
        }
    }
}
