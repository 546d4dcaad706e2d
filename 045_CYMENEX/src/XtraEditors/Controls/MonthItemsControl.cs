/*
 * Specialises the dynamic items control for months. Values are DateTime, neighbours lie one month
 * apart via AddMonths, and InvalidValue marks any step past MinValue or MaxValue or any value that
 * cannot be converted. Items show the current culture's month name and a four-digit year. The view
 * info makes default appearances bold and horizontally centred. Only when both bounds differ from
 * the DateTime extremes is the visible count capped at the number of months in range.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Controls {
    using System;
    using System.Globalization;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.ViewInfo;
    internal class MonthItemsControlViewInfo : DynamicItemsControlViewInfo {
        public MonthItemsControlViewInfo(MonthItemsControl owner): base(owner) {
        }
        protected override AppearanceDefault CreateDefaultAppearance() {
            var defaultAppearance = base.CreateDefaultAppearance();
            defaultAppearance.FontStyleDelta = FontStyle.Bold;
            defaultAppearance.HAlignment = HorzAlignment.Center;
            return defaultAppearance;
        }
        protected override AppearanceDefault CreateDefaultAppearance(Color foreColor, Color backColor) {
            // Copies the alignment of the current PaintAppearance, so the coloured state defaults
            // line up with the normal items.
            return new AppearanceDefault(foreColor, backColor) { 
                HAlignment = PaintAppearance.HAlignment, 
                VAlignment = PaintAppearance.TextOptions.VAlignment, 
                FontStyleDelta = FontStyle.Bold, 
            };
        }
    }
    internal class MonthItemsControl : DynamicItemsControl {
        public MonthItemsControl() {
            MinValue = DateTime.MinValue;
            MaxValue = DateTime.MaxValue;
            // The base constructor already stored the same date, so this assignment normally finds
            // an equal value and returns early.
            SelectedValue = DateTime.Today.Date;
        }
        protected internal override bool GetIsBestFit() {
            // Best fit applies only when both ends are bounded and every month in the range fits
            // within MaxItemsCount.
            if(MaxValue == DateTime.MaxValue || MinValue == DateTime.MinValue) return false;
            return GetAvailMonthsCount()  <= MaxItemsCount;
        }
        protected int GetAvailMonthsCount() {
            var min = MinValue.Month;
            // Counts months inclusively across years. For MinValue in November and MaxValue in
            // February of the next year: max = 2 + 12 = 14, min = 11, so 14 - 11 + 1 = 4. Max(1,
            // ...) keeps the result at least 1 when MaxValue precedes MinValue.
            var max = MaxValue.Month + (MaxValue.Year - MinValue.Year) * 12;
            return Math.Max(1, max - min + 1);
        }
        public override int GetActualMaxItemsCount() {
            var res = base.GetActualMaxItemsCount();
            if(MaxValue == DateTime.MaxValue || MinValue == DateTime.MinValue) return res;
            return Math.Min(GetAvailMonthsCount(), res);
        }
        protected override BaseStyleControlViewInfo CreateViewInfo() { return new MonthItemsControlViewInfo(this); }
        public DateTime SelectedDate {
            get { return Convert.ToDateTime(SelectedValue); }
            set { SelectedValue = value; }
        }
        protected internal override object GetPrevValue(object value) {
            try {
                // InvalidValue passes through unchanged, so stepping repeatedly past an end stays
                // invalid.
                if(object.Equals(value, DynamicItemsControl.InvalidValue)) return value;
                // Convert.ToDateTime turns null into DateTime.MinValue. AddMonths(-1) on that
                // value throws, and the catch then returns InvalidValue.
                var date = (DateTime)Convert.ToDateTime(value);
                date = date.AddMonths(-1);
                // The full date is compared, not only the month. With MinValue on the 15th, a
                // value on the 10th of the following month steps back to the 10th, which is below
                // MinValue, so the result is invalid.
                if(date < MinValue) return DynamicItemsControl.InvalidValue;
                return date;
            }
            catch(Exception) {
                return DynamicItemsControl.InvalidValue;
            }
        }
        protected internal override object GetNextValue(object value) {
            try {
                if(object.Equals(value, DynamicItemsControl.InvalidValue)) return value;
                var date = (DateTime)Convert.ToDateTime(value);
                date = date.AddMonths(1);
                if(date > MaxValue) return DynamicItemsControl.InvalidValue;
                return date;
            }
            catch(Exception) {
                return DynamicItemsControl.InvalidValue;
            }
        }
        protected internal override string GetDisplayText(object value) {
            try {
                var date = (DateTime)Convert.ToDateTime(value);
                // For example, month 3 with year 987 prints the month name followed by "0987".
                return string.Format("{0} {1:D4}", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(date.Month), date.Year);
            }
            catch(Exception) {
                return string.Empty;
            }
        }
        protected override object GetDefaultValue() { return DateTime.Today.Date; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue {get; set;}
        /// <summary>
        /// The first day of MinValue's month, so the earliest item is aligned to a month start.
        /// </summary>
        protected internal override object MinValueItem { get { return new DateTime(MinValue.Year, MinValue.Month, 1); } }
    }
}

#pragma warning restore 1591
