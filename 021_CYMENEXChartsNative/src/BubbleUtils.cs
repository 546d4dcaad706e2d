/*
 * Computes default bubble min and max sizes, either in pixels from the pane's shorter side or in
 * axis value units. In value units the size is raised so that a bubble still covers a minimum
 * number of pixels. The public methods choose the unit, and the private ones map the pane's
 * shorter side onto the matching share of the value range.
 */
using CYMENEX.Charts;
using System;

namespace CYMENEX.Charts.Native
{
    public static class BubbleUtils
    {
        internal const int MinimumMinSizeInPixels = 4;
        internal const int MinimumMaxSizeInPixels = 12;
        
        /// <summary>
        /// Fractions of the shorter side, in pixels or in value range, used for the automatic max
        /// and min sizes.
        /// </summary>
        public const double MaxAutoSize = 0.2;
        public const double MinAutoSize = 0.05;

        /// <summary>
        /// Returns the shorter pane side and the value range scaled to it. For a 400x200 pane and
        /// rangeDelta 100 this is (200, 50). It returns null when GeometricUtils.IsValidDouble
        /// rejects rangeDelta.
        /// </summary>
        static Tuple<double, double> GetMinAxisLengthAndRange(GRealSize2D paneSize, double rangeDelta)
        {
            if (GeometricUtils.IsValidDouble(rangeDelta))
            {
                if (paneSize.Height < paneSize.Width)
                {
                    double aspectRatio = paneSize.Height / paneSize.Width;
                    return new Tuple<double, double>(paneSize.Height, rangeDelta * aspectRatio);                    
                }
                return new Tuple<double, double>(paneSize.Width, rangeDelta);
            }
            return null;
        }

        /// <summary>
        /// relation is pixels per value unit. If percent of the range would draw below
        /// minimumPixels, the size is raised to exactly that many pixels. For a 40x20 pane, range
        /// 100 and the min percent, relation is 0.4 and 2.5 units would be 1 pixel, so 4 / 0.4 = 10
        /// is returned.
        /// </summary>
        static double GetAutomaticSize(GRealSize2D paneSize, double rangeDelta, double percent, int minimumPixels)
        {
            
            if (!paneSize.IsEmpty && paneSize.Width > 0.0 && paneSize.Height > 0.0)
            {
                Tuple<double, double> minAxisLengthAndRange = GetMinAxisLengthAndRange(paneSize, rangeDelta);
                if (minAxisLengthAndRange != null)
                {
                    double valueSize = percent * minAxisLengthAndRange.Item2;
                    double relation = minAxisLengthAndRange.Item1 / minAxisLengthAndRange.Item2;
                    if (relation * valueSize < minimumPixels)
                        return minimumPixels / relation;
                    else
                        return valueSize;
                }
            }
            return double.NaN;
        }

        public static double GetAutomaticMinSize(BubbleSizeUnitCore sizeUnit, GRealSize2D paneSize, double rangeDelta)
        {
            // Pixel size is 5% of the shorter side but at least 4, and NaN on an empty pane.
            if (sizeUnit == BubbleSizeUnitCore.Pixel)
                return paneSize.IsEmpty ? double.NaN : Math.Max(MinimumMinSizeInPixels, Math.Min(paneSize.Width, paneSize.Height) * MinAutoSize);
            else
                return GetAutomaticSize(paneSize, rangeDelta, MinAutoSize, MinimumMinSizeInPixels);
        }

        public static double GetAutomaticMaxSize(BubbleSizeUnitCore sizeUnit, GRealSize2D paneSize, double rangeDelta)
        {
            // Pixel size is at least 12, otherwise 20% of the shorter side. The pane is not
            // checked for emptiness here.
            if (sizeUnit == BubbleSizeUnitCore.Pixel)
                return Math.Max(MinimumMaxSizeInPixels, Math.Min(paneSize.Width, paneSize.Height) * MaxAutoSize);
            else
                return GetAutomaticSize(paneSize, rangeDelta, MaxAutoSize, MinimumMaxSizeInPixels);
        }
    }
}
