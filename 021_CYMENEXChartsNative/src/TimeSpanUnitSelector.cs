/*
 * Describes TimeSpan units from millisecond to day by their size in milliseconds. It gives the
 * base selector parallel tables of measure steps and alignment steps and maps a unit to its size.
 * It also builds the next finer grid alignment together with a spacing for it.
 */
using System;
using System.Collections.Generic;
using static CYMENEX.Charts.Native.UnitContainer<CYMENEX.Charts.Native.TimeSpanMeasureUnitNative, CYMENEX.Charts.Native.TimeSpanGridAlignmentNative>;


namespace CYMENEX.Charts.Native
{
    public class TimeSpanUnitSelector : DateTimeUnitSelectorBase<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>
    {
        private const double sizeMillisecond = 1.0;
        private const double sizeSecond = sizeMillisecond * 1000;
        private const double sizeMinute = sizeSecond * 60;
        private const double sizeHour = sizeMinute * 60;
        /// <summary>
        /// One day is 86,400,000 milliseconds.
        /// </summary>
        private const double sizeDay = sizeHour * 24;

        public const double DefaultGridSpacing = 1;

        public static TimeSpanMeasureUnitNative DefaultMeasureUnit
        {
            get { return TimeSpanMeasureUnitNative.Second; }
        }

        public static TimeSpanGridAlignmentNative DefaultGridAlignment
        {
            get { return TimeSpanGridAlignmentNative.Minute; }
        }

        /// <summary>
        /// Millisecond is the finest alignment and maps to itself; any other value steps to the
        /// enum value one below it.
        /// </summary>
        private static TimeSpanGridAlignmentNative GetPreviousAlignment(TimeSpanGridAlignmentNative alignment) => alignment == TimeSpanGridAlignmentNative.Millisecond ? TimeSpanGridAlignmentNative.Millisecond : alignment - 1;

        /// <summary>
        /// The alignment is cast to the measure unit enum, so the two enums are matched by numeric
        /// value.
        /// </summary>
        public static double GetMeasureUnitValue(TimeSpanGridAlignmentNative alignment) => GetMeasureUnitValue((TimeSpanMeasureUnitNative)alignment);
        public static double GetMeasureUnitValue(TimeSpanMeasureUnitNative measureUnit)
        {
            switch (measureUnit)
            {
                case TimeSpanMeasureUnitNative.Millisecond:
                    return sizeMillisecond;
                case TimeSpanMeasureUnitNative.Second:
                    return sizeSecond;
                case TimeSpanMeasureUnitNative.Minute:
                    return sizeMinute;
                case TimeSpanMeasureUnitNative.Hour:
                    return sizeHour;
                case TimeSpanMeasureUnitNative.Day:
                    return sizeDay;
                default:
                    // Any enum value outside the five listed units throws.
                    throw new ArgumentException(null, nameof(measureUnit));
            }
        }
        public static GridAlignment GetPreviousGridAlignment(GridAlignment gridAlignment)
        {
            TimeSpanGridAlignmentNative prevAlignment = GetPreviousAlignment(gridAlignment.Unit);
            var prevUnitValue = GetMeasureUnitValue(prevAlignment);
            var unitValue = GetMeasureUnitValue(gridAlignment.Unit);
            // The target step lies 20% of the way from the finer unit up to the current one. For
            // Minute this is (60000 − 1000) × 0.2 + 1000 = 12,800 ms, which CalculateSpacing gets
            // along with the 1000 ms Second size. For Millisecond both sizes are 1, so the target
            // is 1 ms.
            var spacing = CalculateSpacing((unitValue - prevUnitValue) * 0.2 + prevUnitValue, prevUnitValue);
            return new GridAlignment(prevAlignment, spacing);
        }

        /// <summary>
        /// Both tables list the units in ascending size from millisecond to day.
        /// </summary>
        protected override List<MeasureItem> FillMeasureSteps() => new List<MeasureItem>()
        {
            new MeasureItem(sizeMillisecond, TimeSpanMeasureUnitNative.Millisecond),
            new MeasureItem(sizeSecond, TimeSpanMeasureUnitNative.Second),
            new MeasureItem(sizeMinute, TimeSpanMeasureUnitNative.Minute),
            new MeasureItem(sizeHour, TimeSpanMeasureUnitNative.Hour),
            new MeasureItem(sizeDay, TimeSpanMeasureUnitNative.Day),
        };

        protected override List<AlignmentItem> FillAlignmentSteps() => new List<AlignmentItem>()
        {
            new AlignmentItem(sizeMillisecond, TimeSpanGridAlignmentNative.Millisecond),
            new AlignmentItem(sizeSecond, TimeSpanGridAlignmentNative.Second),
            new AlignmentItem(sizeMinute, TimeSpanGridAlignmentNative.Minute),
            new AlignmentItem(sizeHour, TimeSpanGridAlignmentNative.Hour),
            new AlignmentItem(sizeDay, TimeSpanGridAlignmentNative.Day),
        };
    }
}
