/*
 * Immutable half-open span of integer time units, [Begin, End).
 */
using System;

namespace CYMENEX.Charts.Native
{
    public struct TimeIntervalInMeasureUnits
    {
        readonly int begin;
        readonly int end;

        public int Begin { get { return begin; } }
        public int End { get { return end; } }
        public int Length { get { return end - begin; } }

        public TimeIntervalInMeasureUnits(int begin, int end)
        {
            // Rejecting begin > end keeps Length from ever being negative. begin == end gives an
            // empty interval.
            if (begin > end)
                throw new ArgumentException("The End value of a interval can not be greater than the Begin value.");
            this.begin = begin;
            this.end = end;
        }
        public bool Contains(int timeInMeasureUnits)
        {
            // End is excluded, so [2,5) contains 2, 3 and 4.
            return Begin <= timeInMeasureUnits && timeInMeasureUnits < End;
        }
    }
}
