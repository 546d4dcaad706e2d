/*
 * Maps a value to a pixel coordinate along an axis, using its interval layouts. If the combined
 * range lies entirely at or above zero, it returns 0; if it lies entirely at or below zero, it
 * returns the full length. Both of those cases are flagged as out of range. Otherwise the value is
 * mapped within the interval that contains it. Reversed axes mirror the result, so a coordinate of
 * 50 on a length of 200 becomes 150.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native {
    public class InterimValueCalculator {
        public static double? Calculate(double value, IAxisData axis, DXRectangle mappingBounds, List<AxisIntervalLayout> intervalsLayout, out bool outOfRange) {
            int length = axis.IsVertical ? mappingBounds.Height : mappingBounds.Width;
            double? coord = null;
            outOfRange = false;
            if(intervalsLayout != null && intervalsLayout.Count > 0) {
                // Assumes the intervals are ordered, so the first holds the minimum and the last
                // holds the maximum.
                double minRange = intervalsLayout[0].Range.Min;
                double maxRange = intervalsLayout[intervalsLayout.Count - 1].Range.Max;
                
                if (minRange >= 0) {
                    coord = 0;
                    outOfRange = true;
                } else if (maxRange <= 0) {
                    coord = length;
                    outOfRange = true;
                } else
                    coord = GetCoord(value, axis, intervalsLayout);

                if (coord.HasValue && axis.Reverse) { 
                    double max = length;
                    coord = max - coord;
                }
            }

            return coord;
        }

        static double? GetCoord(double value, IAxisData axis, List<AxisIntervalLayout> intervalsLayout) {
            foreach (AxisIntervalLayout interval in intervalsLayout) {
                // Null intervals are skipped and the first interval that contains the value wins.
                if (interval != null && interval.ValueWithinRange(value)) {
                    var mapping = new AxisIntervalLayoutMapping(interval, axis.AxisScaleTypeMap.Transformation);
                    return mapping.GetCoord(value);
                }
            }
            return null;
        }
    }
}
