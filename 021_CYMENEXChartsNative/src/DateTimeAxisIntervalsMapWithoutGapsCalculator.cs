/*
 * Converts between DateTime values, millisecond "refined" values counted from
 * DateTimeUtilsExt.MinDateTime, and internal axis positions from which the gaps between data
 * ranges have been removed. Positions come from a DateTimeAxisIntervalsContainer. The base
 * MapWithoutGapsCalculator drives the protected overrides, which ignore the measure unit and
 * multiplier and delegate to the container. The public helpers call the base conversions with unit
 * 0 and multiplier 1.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    internal class DateTimeAxisIntervalsMapWithoutGapsCalculator : MapWithoutGapsCalculator<DateTime, byte>
    {
        readonly DateTimeAxisIntervalsContainer intervalsContainer;

        public DateTimeAxisIntervalsMapWithoutGapsCalculator(DateTimeAxisIntervalsContainer intervalsContainer, List<DoubleLimits> dataLimits)
            : base(dataLimits)
        {
            this.intervalsContainer = intervalsContainer;
        }

        protected override List<ValuesContainer> CalculateValuesByMeasureUnit(byte measureUnit, int measureUnitMultiplier)
        {
            List<ValuesContainer> result = new List<ValuesContainer>();

            // Each data range after the first adds to currentOffset the gap between the previous
            // end and its own start, minus one, so ranges end up one position apart. Example: the
            // previous end is at 10 and the next start is at 15, so the offset grows by 4 and that
            // start maps to 11.
            double start, end, previousEnd = 0, currentOffset = 0;
            for (int i = 0; i < DataLimits.Count; i++)
            {
                intervalsContainer.RefinedToInternal(DataLimits[i].Start, out start);
                if (i > 0)
                    currentOffset += Math.Max(start - previousEnd - 1, 0);
                intervalsContainer.InternalToNativeValue(start, out object startValue);
                result.Add(new ValuesContainer(start - currentOffset, (DateTime)startValue, currentOffset));

                intervalsContainer.RefinedToInternal(DataLimits[i].End, out end);
                previousEnd = end;
                intervalsContainer.InternalToNativeValue(end, out object endValue);
                result.Add(new ValuesContainer(end - currentOffset, (DateTime)endValue, currentOffset));
            }
            // A closing container at the container's Count minus the total offset, paired with
            // MaxDateTime, caps the list after the last data range.
            double value = intervalsContainer.Count - currentOffset;
            result.Add(new ValuesContainer(value, DateTimeUtilsExt.MaxDateTime, currentOffset));
            return result;
        }

        protected override double NativeToRefinedSimple(DateTime value)
        {
            return (value - DateTimeUtilsExt.MinDateTime).GetMilliseconds();
        }

        protected override DateTime InternalToNativeSimple(double value, byte measureUnit, int measureUnitMultiplier)
        {
            // If the container cannot convert the value, MinDateTime is returned instead.
            if (intervalsContainer.InternalToNativeValue(value, out object result))
                return (DateTime)result;
            return DateTimeUtilsExt.MinDateTime;
        }

        protected override double NativeToInternalSimple(DateTime value, byte measureUnit, int measureUnitMultiplier)
        {
            // If the container cannot convert the value, -1 is returned.
            if (intervalsContainer.RefinedToInternal((value - DateTimeUtilsExt.MinDateTime).GetMilliseconds(), out double result))
                return result;
            return -1D;
        }

        protected override DateTime RefinedToNativeSimple(double value)
        {
            return DateTimeUtilsExt.MinDateTime.AddMilliseconds(value);
        }

        public DateTime InternalToNative(double value)
        {
            return InternalToNative(value, 0, 1);
        }

        public object InternalToNativeInterval(double value, bool convertToString, IAxisData axis)
        {
            // The gap removed at this position is added back so the container receives its own
            // ungapped index. If that lookup fails, the result is an empty string when a string
            // was requested, otherwise null.
            double gapForInternalValue = GetGapForInternalValue(value, 0, 1);
            if (intervalsContainer.InternalToNativeInterval(value + gapForInternalValue, convertToString, axis, out object result))
                return result;
            return convertToString ? string.Empty : null;
        }

        public double RefinedToInternal(double value)
        {
            return RefinedToInternal(value, 0, 1);
        }

        public double NativeToInternal(DateTime value)
        {
            return NativeToInternal(value, 0, 1);
        }
    }
}
