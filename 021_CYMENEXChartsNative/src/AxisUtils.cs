/*
 * Helpers for the X axis: deciding whether range skipping must be recomputed, and turning an
 * internal scale coordinate back into a native value through a scale map.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public static class AxisUtils
    {
        /// <summary>
        /// True when the value range changed while skipping is on, or when a DateTime scale's
        /// SkipGaps no longer matches the skipping option.
        /// </summary>
        public static bool ShouldUpdateSkippingRangesWithoutPoints(IAxisData axisX, bool valueRangeChanged)
        {
            var skipRangesWithoutPoints = axisX.DateTimeScaleOptions.SkipRangesWithoutPoints;
            return (valueRangeChanged && skipRangesWithoutPoints) || 
                (axisX.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime && skipRangesWithoutPoints != axisX.AxisScaleTypeMap.SkipGaps);
        }

        public static object GetScaleMapNativeValue(IScaleMap map, double valueInternal)
        {
            // The transformation is undone first. Interval maps then use InternalToNativeValue,
            // and all other maps use InternalToNative.
            if (map is IIntervalScaleMap)
                return ((IIntervalScaleMap)map).InternalToNativeValue(map.Transformation.TransformBackward(valueInternal));
            else
                return map.InternalToNative(map.Transformation.TransformBackward(valueInternal));
        }
    }
}
