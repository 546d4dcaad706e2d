/*
 * Maps DateTime values to gap-free internal positions counted in steps of a date-time measure unit
 * times a multiplier. Positions are measured from DateTimeUtilsExt.MinDateTime, and week-based
 * units use a configured first day of the week. The base MapWithoutGapsCalculator calls the
 * overrides with the unit in use. The calculator's own unit and multiplier decide, in
 * InternalToNativeAligned, whether a coarse result is pushed to the next aligned date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native
{
    internal class DateTimeMapWithoutGapsCalculator : MapWithoutGapsCalculator<DateTime, DateTimeMeasureUnitNative>
    {
        readonly DayOfWeek firstDayOfWeek;

        DayOfWeek FirstDayOfWeek { get { return firstDayOfWeek; } }

        readonly DateTimeMeasureUnitNative currentMeasureUnit;

        readonly int currentMeasureUnitMultiplier;

        public DateTimeMapWithoutGapsCalculator(DateTimeMeasureUnitNative dateTimeMeasureUnit, int measureUnitMultiplier, List<DoubleLimits> dataLimits, DayOfWeek firstDayOfWeek)
            : base(dataLimits)
        {
            this.firstDayOfWeek = firstDayOfWeek;
            this.currentMeasureUnit = dateTimeMeasureUnit;
            this.currentMeasureUnitMultiplier = measureUnitMultiplier;
        }

        /// <summary>
        /// Converts the date to refined milliseconds and asks the base to align it. If alignment
        /// moved the value, the aligned date is floored to the calculator's own unit and
        /// multiplier; otherwise the input is returned unchanged.
        /// </summary>
        private object AlignToNextValue(DateTime dateTime)
        {
            double refinedValue = NativeToRefinedSimple(dateTime);
            double alignedRefinedValue = AlignToNextRefinedValue(refinedValue);
            if (refinedValue != alignedRefinedValue)
                return DateTimeUtilsExt.MinDateTime.AddMilliseconds(alignedRefinedValue).Floor(currentMeasureUnit, currentMeasureUnitMultiplier, FirstDayOfWeek);
            return dateTime;
        }

        /// <summary>
        /// Each data range contributes two containers, one for its start and one for its end, after
        /// both dates are floored to the requested unit. Positions are unit counts from MinDateTime
        /// minus the offset accumulated so far. If Difference reports 5 units between the previous
        /// end and the next start, the offset grows by 4, leaving the ranges one unit apart.
        /// </summary>
        protected override List<ValuesContainer> CalculateValuesByMeasureUnit(DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier)
        {
            DayOfWeek firstDayOfWeek = FirstDayOfWeek;
            List<ValuesContainer> result = new List<ValuesContainer>();
            DateTime startValue;

            DateTime previousValue = DateTimeUtilsExt.MinDateTime;
            double currentOffset = 0;
            for (int i = 0; i < DataLimits.Count; i++)
            {
                startValue = DateTimeUtilsExt.MinDateTime.AddMilliseconds(DataLimits[i].Start).Floor(measureUnit, measureUnitMultiplier, firstDayOfWeek);
                if (i > 0)
                    currentOffset += Math.Max(DateTimeUtilsExt.Difference(previousValue, startValue, measureUnit, measureUnitMultiplier, firstDayOfWeek) - 1, 0);
                double relativeValue = DateTimeUtilsExt.Difference(DateTimeUtilsExt.MinDateTime, startValue,
                                                                   measureUnit, measureUnitMultiplier, firstDayOfWeek) -
                                       currentOffset;
                result.Add(new ValuesContainer(relativeValue, startValue, currentOffset));

                previousValue = DateTimeUtilsExt.MinDateTime.AddMilliseconds(DataLimits[i].End).Floor(measureUnit, measureUnitMultiplier, firstDayOfWeek);
                relativeValue = DateTimeUtilsExt.Difference(DateTimeUtilsExt.MinDateTime,
                                                                   previousValue,
                                                                   measureUnit,
                                                                   measureUnitMultiplier,
                                                                   firstDayOfWeek) - currentOffset;
                result.Add(new ValuesContainer(relativeValue, previousValue, currentOffset));
            }
            // A closing container at MaxDateTime covers everything after the last data range and
            // carries the final offset.
            double value = DateTimeUtilsExt.Difference(DateTimeUtilsExt.MinDateTime, DateTimeUtilsExt.MaxDateTime, measureUnit, measureUnitMultiplier, firstDayOfWeek) - currentOffset;
            result.Add(new ValuesContainer(value, DateTimeUtilsExt.MaxDateTime, currentOffset));
            return result;
        }

        protected override double NativeToRefinedSimple(DateTime value)
        {
            return (value - DateTimeUtilsExt.MinDateTime).GetMilliseconds();
        }

        protected override DateTime InternalToNativeSimple(double value, DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier)
        {
            // A null result from Add falls back to MinDateTime.
            return DateTimeUtilsExt.MinDateTime.Add(measureUnit, measureUnitMultiplier, value, FirstDayOfWeek) ?? DateTimeUtilsExt.MinDateTime;
        }

        protected override double NativeToInternalSimple(DateTime value, DateTimeMeasureUnitNative measureUnit, int measureUnitMultiplier)
        {
            return DateTimeUtilsExt.Difference(DateTimeUtilsExt.MinDateTime, value, measureUnit, measureUnitMultiplier, FirstDayOfWeek);
        }

        protected override DateTime RefinedToNativeSimple(double value)
        {
            return DateTimeUtilsExt.MinDateTime.AddMilliseconds(value);
        }

        /// <summary>
        /// Converts using the alignment's unit and multiplier. When the alignment is coarser than
        /// Day but the calculator itself works in Day or finer, the date is moved to the next
        /// aligned value. The comparisons depend on the ordering of the enum members.
        /// </summary>
        public object InternalToNativeAligned(double alignedValue, DateTimeMeasureUnitNative alignment, double measureUnitMultiplier)
        {
            object result = InternalToNative(alignedValue, alignment, (int)measureUnitMultiplier);
            DateTime castResult = (DateTime)result;
            if (alignment > DateTimeMeasureUnitNative.Day && currentMeasureUnit <= DateTimeMeasureUnitNative.Day)
                result = AlignToNextValue(castResult);
            return result;
        }
    }
}
