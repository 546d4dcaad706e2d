/*
 * Minutes field of a TimeSpan mask, which supplies minute-specific values to the range logic of
 * TimeSpanNumericRangeFormatElementEditable. When minutes are the senior unit, its bounds are the
 * floored TotalMinutes of MinValue and MaxValue. Otherwise the bounds are the Minutes component,
 * used only while both the day and hour counts of the edited value equal the bound's; in every
 * other case the range is MinMinutes to MaxMinutes - 1.
 */
using System;
using CYMENEX.Data.Mask.Internal;
using System.Globalization;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Mask
{
    public class TimeSpanMaskFormatElement_Min : TimeSpanNumericRangeFormatElementEditable
    {
        public TimeSpanMaskFormatElement_Min(string mask, DateTimeFormatInfo dateTimeFormatInfo,
            RepositoryItemTimeSpanEdit properties)
            : base(mask, dateTimeFormatInfo, properties) {
        }
        /// <summary>
        /// Example: with MaxValue 0.03:20, a current value at 3 hours caps minutes at 20, while a
        /// current value at 2 hours leaves them unrestricted.
        /// </summary>
        protected override bool CanLimitedTop(TimeSpan currentValue) {
            return Properties.MaxValue.HasValue ?
                    Properties.MaxValue.Value.Days == currentValue.Days
                    && Properties.MaxValue.Value.Hours == currentValue.Hours : false;
        }
        protected override bool CanLimitedBottom(TimeSpan currentValue) {
            return Properties.MinValue.HasValue ?
                    Properties.MinValue.Value.Days == currentValue.Days
                    && Properties.MinValue.Value.Hours == currentValue.Hours : false;
        }
        protected override double MinValueCoreAsSenior {
            get { return MinValueCore.TotalMinutes; }
        }
        protected override int MinValueCoreAsJunior {
            get { return MinValueCore.Minutes; }
        }
        protected override double MaxValueCoreAsSenior {
            get { return MaxValueCore.TotalMinutes; }
        }
        protected override int MaxValueCoreAsJunior {
            get { return MaxValueCore.Minutes; }
        }
        protected override int MinValueNotLimiter {
            get { return Properties.MinMinutes; }
        }
        /// <summary>
        /// If MaxMinutes is 60, the unrestricted top is 59.
        /// </summary>
        protected override int MaxValueNotLimiter {
            get { return Properties.MaxMinutes - 1; }
        }
        protected override int GetInitialValue(DateTime value) {
            return GetMinutes(value);
        }
        protected override SeniorFormat CurrentFormat {
            get { return SeniorFormat.Minutes; }
        }
    }
}
