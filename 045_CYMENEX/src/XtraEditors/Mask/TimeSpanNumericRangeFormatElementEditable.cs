/*
 * Base for one editable numeric field of a TimeSpan mask, where the span travels as a DateTime
 * whose Ticks equal the span's ticks. Subclasses name their unit; this class reads the edit format
 * to find the senior unit, the largest one shown. The senior field is bounded by the floored
 * totals of MinValue and MaxValue. Junior fields are bounded by their components, and only while
 * the higher parts equal the bound. CreateElementEditor hands the range to a
 * TimeSpanNumericRangeElementEditor, ApplyElement writes an edited number back and clamps the
 * lower parts, and Format pads the number for display.
 */
using CYMENEX.Data.Mask.Internal;
using System;
using System.Linq;
using CYMENEX.XtraEditors.Repository;
using System.Globalization;

namespace CYMENEX.XtraEditors.Mask
{
    public abstract class TimeSpanNumericRangeFormatElementEditable : DateTimeMaskFormatElementEditable
    {
        /// <summary>
        /// Repository item that supplies MinValue, MaxValue, the per-unit limits, the IsSenior
        /// flags and the edit format.
        /// </summary>
        private RepositoryItemTimeSpanEdit properties;
        private DateTimeFormatInfo formatInfo;
        /// <summary>
        /// Raw mask text. Its length sets MinDigits, and its senior unit picks which part
        /// ApplyElement replaces.
        /// </summary>
        private string mask;

        public override DateTimePart DateTimePart { 
            get { return DateTimePart.Default; }
        }
        public TimeSpanNumericRangeFormatElementEditable(string mask, DateTimeFormatInfo formatInfo,
            RepositoryItemTimeSpanEdit properties)
            : base(mask, formatInfo) {
            this.properties = properties;
            this.formatInfo = formatInfo;
            this.mask = mask;

        }
        /// <summary>
        /// Both ends of the range are clamped at zero, and maxDigits is at least minDigits.
        /// Example: a junior hours field with no MaxValue, MaxHours 24 and mask "h" gets an upper
        /// limit of 23, minDigits 1 and maxDigits 2.
        /// </summary>
        public override DateTimeElementEditor CreateElementEditor(DateTimeMaskValueEnvelope editedDateTimeEnvelope) {
            DateTime value = (DateTime)editedDateTimeEnvelope.Unpack();
            // DateTime ticks count from 0001-01-01 and TimeSpan ticks count from zero, so this
            // recovers the span encoded in the carried DateTime.
            TimeSpan timeSpanValue = new TimeSpan(value.Ticks);
            int minValue = Math.Max(0, GetMinValue(timeSpanValue));
            int maxValue = Math.Max(0, GetMaxValue(timeSpanValue));
            int minDigits = MinDigits;
            int maxDigits = Math.Max(minDigits, maxValue.ToString().Length);
            return new TimeSpanNumericRangeElementEditor(GetInitialValue(value), minValue, maxValue, minDigits, maxDigits);
        }

        protected TimeSpan MinValueCore
        {
            // Reads MinValue.Value without a check; in this class it is reached only after
            // MinValue.HasValue has been confirmed.
            get { return Properties.MinValue.Value; }
        }
        /// <summary>
        /// Without a MinValue, the unit's own lower limit applies. A junior field takes the
        /// component: MinValue 1.12:00 gives 12 for hours. The senior field takes the floored
        /// total: the same value gives 36 hours.
        /// </summary>
        protected int MinValue {
            get { 
                if (!Properties.MinValue.HasValue) 
                    return MinValueNotLimiter;
                if (!IsSeniorFormat)
                    return MinValueCoreAsJunior;
                return (int)Math.Floor(MinValueCoreAsSenior);
            }
        }
        protected abstract double MinValueCoreAsSenior { get; }
        protected abstract int MinValueCoreAsJunior { get; }

        protected TimeSpan MaxValueCore {
            get { return Properties.MaxValue.Value; }
        }
        protected int MaxValue {
            get { 
                // For the senior part the limit is Floor(total). For example, 3.5 days gives
                // 3, and exactly 3 days gives 3.
                if (!Properties.MaxValue.HasValue) 
                    return MaxValueNotLimiter;
                if (!IsSeniorFormat)
                    return MaxValueCoreAsJunior;
                return (int)Math.Floor(MaxValueCoreAsSenior);
            }
        }
        protected abstract double MaxValueCoreAsSenior { get; }
        protected abstract int MaxValueCoreAsJunior { get; }

        /// <summary>
        /// The senior field always uses MaxValue. A junior field uses it only when CanLimitedTop
        /// says the higher parts sit on the bound; otherwise it gets the full unit range.
        /// </summary>
        protected int GetMaxValue(TimeSpan currentValue) {
            if (IsSeniorFormat) return MaxValue;
            return CanLimitedTop(currentValue) ? MaxValue : MaxValueNotLimiter;
        }
        /// <summary>
        /// Lower-bound counterpart of GetMaxValue, deciding with CanLimitedBottom.
        /// </summary>
        protected int GetMinValue(TimeSpan currentValue) {
            if (IsSeniorFormat) return MinValue;
            return CanLimitedBottom(currentValue) ? MinValue : MinValueNotLimiter;
        }

        protected abstract bool CanLimitedTop(TimeSpan currentValue);
        protected abstract bool CanLimitedBottom(TimeSpan currentValue);
        /// <summary>
        /// In the subclasses shown, this is one below the repository item's Max property for the
        /// unit, for example MaxHours - 1.
        /// </summary>
        protected abstract int MaxValueNotLimiter { get; }
        protected abstract int MinValueNotLimiter { get; }
        protected abstract int GetInitialValue(DateTime value);
        protected abstract SeniorFormat CurrentFormat { get; }
        /// <summary>
        /// Example: mask "hh" gives 2, so single-digit values are padded with a leading zero.
        /// </summary>
        protected virtual int MinDigits {
            get {
                return mask.Length;
            }
        }
        /// <summary>
        /// Hides the base FormatInfo with the instance passed to this constructor.
        /// </summary>
        public new DateTimeFormatInfo FormatInfo
        {
            get { return formatInfo; }
        }
        public RepositoryItemTimeSpanEdit Properties
        {
            get { return properties; }
        }
        protected virtual string FormatString
        {
            get { return Properties.EditFormat.FormatString.ToLower(); }
        }
        /// <summary>
        /// A non-empty edit format decides through TimeSpanParser. Otherwise the repository item's
        /// IsSenior flags are checked from days down to milliseconds, the first true flag wins, and
        /// None is returned if all are false.
        /// </summary>
        protected SeniorFormat SeniorFormat { 
            get {
                if (!string.IsNullOrEmpty(FormatString))
                    return TimeSpanParser.GetSeniorFormat(FormatString);
                if (Properties.IsSeniorDay)
                    return SeniorFormat.Days;
                if (Properties.IsSeniorHour)
                    return SeniorFormat.Hours;
                if (Properties.IsSeniorMinute)
                    return SeniorFormat.Minutes;
                if (Properties.IsSeniorSecond)
                    return SeniorFormat.Seconds;
                if (Properties.IsSeniorMillisecond)
                    return SeniorFormat.Milliseconds;
                return SeniorFormat.None;
            }
        }
        /// <summary>
        /// The Core getters come in pairs, component versus floored total. For 1 day, 2 hours and
        /// 30 minutes, GetHoursCore gives 2 and GetTotalHoursCore gives 26.
        /// </summary>
        protected virtual int GetDaysCore(DateTime value){
            return new TimeSpan(value.Ticks).Days;
        }
        protected virtual int GetHoursCore(DateTime value) {
            return new TimeSpan(value.Ticks).Hours;
        }
        protected virtual int GetMinutesCore(DateTime value) {
            return new TimeSpan(value.Ticks).Minutes;
        }
        protected virtual int GetSecondsCore(DateTime value) {
            return new TimeSpan(value.Ticks).Seconds;
        }
        protected virtual int GetMillisecondsCore(DateTime value) {
            return new TimeSpan(value.Ticks).Milliseconds;
        }
        protected virtual int GetTotalDaysCore(DateTime value) {
            return (int)Math.Floor(new TimeSpan(value.Ticks).TotalDays);
        }
        protected virtual int GetTotalHoursCore(DateTime value) {
            return (int)Math.Floor(new TimeSpan(value.Ticks).TotalHours);
        }
        protected virtual int GetTotalMinutesCore(DateTime value) {
            return (int)Math.Floor(new TimeSpan(value.Ticks).TotalMinutes);
        }
        protected virtual int GetTotalSecondsCore(DateTime value) {
            return (int)Math.Floor(new TimeSpan(value.Ticks).TotalSeconds);
        }
        protected virtual int GetTotalMillisecondsCore(DateTime value) {
            return (int)Math.Floor(new TimeSpan(value.Ticks).TotalMilliseconds);
        }
        /// <summary>
        /// SeniorFormat values are compared by their order. When the senior unit ranks below Days,
        /// days are not shown and count as 0; otherwise the day component is returned.
        /// </summary>
        protected virtual int GetDays(DateTime value) {
            if(SeniorFormat  < SeniorFormat.Days)return 0;
            return GetDaysCore(value);
        }
        /// <summary>
        /// Returns 0 when the senior unit ranks below Hours. It returns the floored total when
        /// hours are senior (26 for 1 day 2 hours), and otherwise the 0–23 component (2). Minutes,
        /// seconds and milliseconds below follow the same pattern.
        /// </summary>
        protected virtual int GetHours(DateTime value) {
            if (SeniorFormat < SeniorFormat.Hours) return 0;
            if (SeniorFormat == SeniorFormat.Hours)
                return GetTotalHoursCore(value);
            return GetHoursCore(value);
        }
        protected virtual int GetMinutes(DateTime value){
            if (SeniorFormat < SeniorFormat.Minutes) return 0;
            if (SeniorFormat == SeniorFormat.Minutes)
                return GetTotalMinutesCore(value);
            return GetMinutesCore(value);
        }
        protected virtual int GetSeconds(DateTime value){
            if (SeniorFormat < SeniorFormat.Seconds) return 0;
            if (SeniorFormat == SeniorFormat.Seconds)
                return GetTotalSecondsCore(value);
            return GetSecondsCore(value);
        }
        protected virtual int GetMilliseconds(DateTime value){
            if (SeniorFormat < SeniorFormat.Milliseconds) return 0;
            if (SeniorFormat == SeniorFormat.Milliseconds)
                return GetTotalMillisecondsCore(value);
            return GetMillisecondsCore(value);
        }
        public override DateTimeMaskValueEnvelope ApplyElement(int result, DateTimeMaskValueEnvelope editedDateTime) {
            return DateTimeMaskValueEnvelope.CreateFromDateTime(
                ApplyElement(result, (DateTime)editedDateTime.Unpack()));
        }
        /// <summary>
        /// Exactly one part takes result: the one matching the senior unit of this element's own
        /// mask, as reported by TimeSpanParser.GetSeniorFormat. The other parts are read from the
        /// edited value.
        /// </summary>
        DateTime ApplyElement(int result, DateTime editedDateTime) {
            int days = TimeSpanParser.GetSeniorFormat( mask ) == SeniorFormat.Days ? result : GetDays(editedDateTime);
            int hours = TimeSpanParser.GetSeniorFormat(mask) == SeniorFormat.Hours ? result : GetHours(editedDateTime);
            int minutes = TimeSpanParser.GetSeniorFormat(mask) == SeniorFormat.Minutes ? result : GetMinutes(editedDateTime);
            int seconds = TimeSpanParser.GetSeniorFormat(mask) == SeniorFormat.Seconds ? result : GetSeconds(editedDateTime);
            int milliseconds = TimeSpanParser.GetSeniorFormat(mask) == SeniorFormat.Milliseconds ? result : GetMilliseconds(editedDateTime);
            
            // Clamping cascades downward: a part is raised to the bound's part only while every
            // higher part equals the bound's. Example: with MinValue 1.06:00, days 1 and hours 3
            // give hours 6, while days 2 leave the hours unchanged. Days themselves are not
            // clamped here.
            if(Properties.MinValue.HasValue){
                TimeSpan minValue = Properties.MinValue.Value;
                if (days == minValue.Days)
                    hours = Math.Max(hours, minValue.Hours);
                if (days == minValue.Days && hours == minValue.Hours)
                    minutes = Math.Max(minutes, minValue.Minutes);
                if (days == minValue.Days && hours == minValue.Hours && minutes == minValue.Minutes)
                    seconds = Math.Max(seconds, minValue.Seconds);
                if (days == minValue.Days && hours == minValue.Hours && minutes == minValue.Minutes && seconds == minValue.Seconds)
                    milliseconds = Math.Max(milliseconds, minValue.Milliseconds);
            }
            // Same cascade against MaxValue, using Math.Min. Example: with MaxValue 2.05:00, days
            // 2 and hours 9 give hours 5.
            if(Properties.MaxValue.HasValue){
                TimeSpan maxValue = Properties.MaxValue.Value;
                if (days == maxValue.Days)
                    hours = Math.Min(hours, maxValue.Hours);
                if (days == maxValue.Days && hours == maxValue.Hours)
                    minutes = Math.Min(minutes, maxValue.Minutes);
                if (days == maxValue.Days && hours == maxValue.Hours && minutes == maxValue.Minutes)
                    seconds = Math.Min(seconds, maxValue.Seconds);
                if (days == maxValue.Days && hours == maxValue.Hours && minutes == maxValue.Minutes && seconds == maxValue.Seconds)
                    milliseconds = Math.Min(milliseconds, maxValue.Milliseconds);
            }
            // The TimeSpan constructor sums all the parts, so a part above its usual range carries
            // into the higher units; for example, 0 days and 26 hours become 1.02:00.
            return new DateTime(new TimeSpan(days, hours, minutes, seconds, milliseconds ).Ticks);
        }
        /// <summary>
        /// A senior field pads to MinDigits, capped by the digit count of MaxValueNotLimiter, while
        /// a junior field always uses that full count. Example: a junior minutes field with
        /// MaxMinutes 60 has a limit of 59, which gives the format "{0:00}", so 5 shows as "05".
        /// </summary>
        public override string Format(DateTimeMaskValueEnvelope formattedEnvelope) {
            DateTime value = (DateTime)formattedEnvelope.Unpack();
            int maxLength = MaxValueNotLimiter.ToString().Length;
            int digits = IsSeniorFormat ? Math.Min(MinDigits, maxLength) : maxLength;
            string format = "{0:";
            for (int i = 0; i < digits; i++) format += "0";
            format += "}";
            int outValue = GetInitialValue(value);
            if (CanOutput(outValue))
                return string.Format(format, outValue);
            return string.Empty;
        }
        /// <summary>
        /// Hook for hiding a value; the base implementation shows every value.
        /// </summary>
        protected virtual bool CanOutput(int value) {
            return true;
        }
        /// <summary>
        /// Read by CanOutput overrides; the days field uses it to blank out a zero count.
        /// </summary>
        public bool Unstable { get; set; }
        /// <summary>
        /// True when this element's unit is the senior unit of the current format.
        /// </summary>
        protected virtual bool IsSeniorFormat {
            get { return SeniorFormat == CurrentFormat; }
        }
    }
}
