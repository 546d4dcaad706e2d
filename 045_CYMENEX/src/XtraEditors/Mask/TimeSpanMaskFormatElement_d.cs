/*
 * Days field of a TimeSpan mask. No higher part exists to match, so both limit checks return
 * false. When days are the senior unit, the bounds are the floored TotalDays of MinValue and
 * MaxValue; otherwise they are MinDays and MaxDays - 1. The field pads to as many digits as its
 * mask has characters, and can hide a zero count.
 */
using System;
using CYMENEX.Data.Mask.Internal;
using System.Globalization;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Mask
{
    public class TimeSpanMaskFormatElement_d : TimeSpanNumericRangeFormatElementEditable
    {
        public TimeSpanMaskFormatElement_d(string mask, DateTimeFormatInfo dateTimeFormatInfo,
            RepositoryItemTimeSpanEdit properties)
            : base(mask, dateTimeFormatInfo, properties) {
        }
        protected override double MinValueCoreAsSenior {
            get { return MinValueCore.TotalDays; }
        }
        protected override int MinValueCoreAsJunior {
            get { return MinValueCore.Days; }
        }
        protected override double MaxValueCoreAsSenior {
            get { return MaxValueCore.TotalDays; }
        }
        protected override int MaxValueCoreAsJunior {
            get { return MaxValueCore.Days; }
        }
        protected override bool CanLimitedTop(TimeSpan currentValue) {
            return false;
        }
        protected override bool CanLimitedBottom(TimeSpan currentValue) {
            return false;
        }
        protected override int MinValueNotLimiter {
            get { return Properties.MinDays; }
        }
        protected override int MaxValueNotLimiter {
            get { return Properties.MaxDays - 1; }
        }
        protected override int GetInitialValue(DateTime value) {
            return GetDays(value);
        }
        protected override SeniorFormat CurrentFormat {
            get { return SeniorFormat.Days; }
        }
        protected override int MinDigits {
            get {
                return Mask.Length;
            }
        }
        /// <summary>
        /// When Unstable is set, a day count of zero or below formats as an empty string instead of
        /// padded zeros.
        /// </summary>
        protected override bool CanOutput(int value) {
            return Unstable ? value > 0 : true;
        }
    }
}
