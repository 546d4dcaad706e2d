/*
 * Snaps a millisecond value to a time span grid. It counts whole alignment units in the value and
 * rebuilds that span, then lets CorrectGridUnits adjust the unit count. The result is converted
 * back to whole milliseconds.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public  class TimeSpanRangeControlClientGridMapping : DateTimeRangeControlClientGridMapping
    {
        protected override double RoundValue(RangeControlGridUnit unit, double value, double offset, bool ceil)
        {
            AlignedRangeControlGridUnit<TimeSpanMeasureUnitNative> timeSpanUnit = (AlignedRangeControlGridUnit<TimeSpanMeasureUnitNative>)unit;
            TimeSpanMeasureUnitNative alignment = timeSpanUnit.Alignment;
            TimeSpan dt = TimeSpan.FromMilliseconds(value);
            double calcValue = dt.TimeSpanToMeasureUnit(alignment, 1);
            TimeSpan calcDate = alignment.AddRange(alignment, TimeSpan.Zero, (int)calcValue);
            // Ceiling is requested only when the rebuilt span is below the original, meaning the
            // value was not already on a unit boundary.
            var calcDateInMilliseconds = CorrectGridUnits(calcValue, timeSpanUnit, offset, ceil && calcDate < dt);
            TimeSpan resultDate = alignment.AddRange(alignment, TimeSpan.Zero, (int)calcDateInMilliseconds);
            return Math.Floor(resultDate.TimeSpanToMeasureUnit(TimeSpanMeasureUnitNative.Millisecond, 1));
        }

    }
}
