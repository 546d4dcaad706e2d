/*
 * Widens an axis range by side margins, then keeps it inside the internal values of the smallest
 * and largest TimeSpan. A range that ends up with zero width falls back to default margins.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using CYMENEX.Charts.Native;
using System.Collections;

namespace CYMENEX.Charts.Native
{
    public class TimeSpanAxisRangeUpdateStrategy : NumericalAxisRangeUpdateStrategy
    {
        public TimeSpanAxisRangeUpdateStrategy(IAxisData axis, MinMaxValues minMaxInternal, MinMaxValues minMaxRefined, ICollection<RefinedSeries> refinedSeries, bool scaleMapWasChanged) : base(axis, minMaxInternal, minMaxRefined, refinedSeries, scaleMapWasChanged)
        {
        }

        protected override InternalRange ApplySideMargins(MinMaxValues internalValues, MinMaxValues sideMargins, bool autoCorrectionMin, bool autoCorrectionMax)
        {
            InternalRange rangeWithS = base.ApplySideMargins(internalValues, sideMargins, autoCorrectionMin, autoCorrectionMax);

            // Clamping is skipped for interval scale maps; for other maps, each end that passes
            // the TimeSpan limit is pinned to it.
            if (!(Map is IIntervalScaleMap))
            {
                double maxValue = Map.NativeToInternal(DateTimeUtilsExt.MaxTimeSpan);
                double minValue = Map.NativeToInternal(DateTimeUtilsExt.MinTimeSpan);

                bool clampedByMin = rangeWithS.Values.Min < minValue;
                bool clampedByMax = rangeWithS.Values.Max > maxValue;
                if (clampedByMin || clampedByMax)
                {
                    MinMaxValues newValues = rangeWithS.Values;
                    MinMaxValues newSideMargins = rangeWithS.SideMargins;

                    if (clampedByMin)
                    {
                        newValues.Min = minValue;
                        // The margin becomes the gap left between the data minimum and the limit,
                        // and is never negative. For example, a data minimum of 5 and a limit of 2
                        // give a margin of 3.
                        newSideMargins.Min = Math.Max(internalValues.Min - minValue, 0);
                    }

                    if (clampedByMax)
                    {
                        newValues.Max = maxValue;
                        newSideMargins.Max = Math.Max(maxValue - internalValues.Max, 0);
                    }

                    rangeWithS = new InternalRange(newValues, newSideMargins, newSideMargins);
                }
            }

            // A zero-width range, such as a single value with no margins, gets the default margins
            // around the data so the axis still has a span.
            if (rangeWithS.Delta == 0)
                return new InternalRange(new MinMaxValues(internalValues.Min - DefaultSideMarginsValue.Min, internalValues.Max + DefaultSideMarginsValue.Max), DefaultSideMarginsValue);

            return rangeWithS;
        }
    }
}
