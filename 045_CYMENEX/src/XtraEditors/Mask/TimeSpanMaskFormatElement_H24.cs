/*
 * Hours field of a TimeSpan mask, which supplies hour-specific values to the range logic of
 * TimeSpanNumericRangeFormatElementEditable. When hours are the senior unit, its bounds come from
 * the TotalHours of MinValue and MaxValue. Otherwise they come from the Hours component, applied
 * only while the edited value's day count matches the bound's day count.
 */
using System;
using CYMENEX.Data.Mask.Internal;
using System.Globalization;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Mask
{
    public class TimeSpanMaskFormatElement_H24 : TimeSpanNumericRangeFormatElementEditable
    {
        public TimeSpanMaskFormatElement_H24(string mask, DateTimeFormatInfo dateTimeFormatInfo,
            RepositoryItemTimeSpanEdit properties)
            : base(mask, dateTimeFormatInfo, properties) {
        }
        /// <summary>
        /// Example: with MaxValue 2.05:00 and a current value of 2 days, this returns true, so
        /// hours stop at 5. With 1 day it returns false and the range runs up to MaxHours - 1.
        /// </summary>
        protected override bool CanLimitedTop(TimeSpan currentValue) {
            return Properties.MaxValue.HasValue ? Properties.MaxValue.Value.Days == currentValue.Days : false;
        }
        protected override bool CanLimitedBottom(TimeSpan currentValue) {
            return Properties.MinValue.HasValue ? Properties.MinValue.Value.Days == currentValue.Days : false;
        }
        protected override double MinValueCoreAsSenior {
            get { return MinValueCore.TotalHours; }
        }
        protected override int MinValueCoreAsJunior {
            get { return MinValueCore.Hours; }
        }
        protected override double MaxValueCoreAsSenior {
            get { return MaxValueCore.TotalHours; }
        }
        protected override int MaxValueCoreAsJunior {
            get { return MaxValueCore.Hours; }
        }
        protected override int MinValueNotLimiter {
            get { return Properties.MinHours; }
        }
        protected override int MaxValueNotLimiter {
            get { return Properties.MaxHours - 1; }
        }
        /// <summary>
        /// GetHours yields the floored total hours when hours are senior, and the 0–23 component
        /// when a larger unit is senior.
        /// </summary>
        protected override int GetInitialValue(DateTime value) {
            return GetHours(value);
        }
        protected override SeniorFormat CurrentFormat {
            get { return SeniorFormat.Hours; }
        }
    }
}
