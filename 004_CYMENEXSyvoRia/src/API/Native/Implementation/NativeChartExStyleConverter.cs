/*
 * Translates between the native numeric style ids of extended chart layouts and the ChartStyle
 * enum. Each layout has its own ordered id table, and ClusteredColumn and ParetoLine share one. An
 * id's position in its layout's table, offset by 101, gives the ChartStyle value, and any id that
 * is not listed becomes Custom. IsValidStyle limits a style by the length of that layout's table.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet.Charts;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
    internal static class NativeChartExStyleConverter {
        /// <summary>
        /// Only an id's position in its table matters, because that position selects the ChartStyle
        /// value. The tables differ in length, so each layout accepts a different number of styles.
        /// </summary>
        static readonly int[] histogram = new[] { 366, 367, 368, 369, 370, 371 };
        static readonly int[] waterfall = new[] { 395, 396, 397, 398, 399, 400, 372, 389 };
        static readonly int[] funnel = new[] { 419, 423, 424, 425, 426, 427, 428, 429, 430 };
        static readonly int[] boxwhisker = new[] { 406, 407, 408, 409, 373, 374 };
        static readonly int[] treemap = new[] { 410, 411, 412, 413, 414, 415, 416, 417, 418 };
        static readonly int[] sunburst = new[] { 381, 382, 383, 384, 385, 386, 387, 388 };
        public static ChartStyle ToChartStyle(SeriesExLayout layout, int styleId)
        {
            // Stays -1 when the layout has no table or the id is not in it.
            int i = -1;
            switch (layout)
            {
                case SeriesExLayout.BoxWhisker:
                    i = Array.IndexOf(boxwhisker, styleId);
                    break;
                case SeriesExLayout.Funnel:
                    i = Array.IndexOf(funnel, styleId);
                    break;
                case SeriesExLayout.Sunburst:
                    i = Array.IndexOf(sunburst, styleId);
                    break;
                case SeriesExLayout.TreeMap:
                    i = Array.IndexOf(treemap, styleId);
                    break;
                case SeriesExLayout.Waterfall:
                    i = Array.IndexOf(waterfall, styleId);
                    break;
                case SeriesExLayout.ClusteredColumn:
                case SeriesExLayout.ParetoLine:
                    i = Array.IndexOf(histogram, styleId);
                    break;
            }
            // For example, Funnel with id 424 is found at index 2 and yields (ChartStyle)103.
            return (i == -1) ? ChartStyle.Custom : (ChartStyle)(101 + i);
        }
        public static int FromChartStyle(ChartStyle style)
        {
            // Subtracts 100 from the enum's integer value, so a style with value 103 returns 3.
            return (int)style - 101 + 1;
        }

        public static bool IsValidStyle(SeriesExLayout layout, ChartStyle style) {
            // The upper bound is 100 plus the table length, so Funnel, with nine ids, accepts up
            // to (ChartStyle)109. A layout without a table is never valid.
            switch (layout)
            {
                case SeriesExLayout.BoxWhisker:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + boxwhisker.Length);
                case SeriesExLayout.Funnel:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + funnel.Length); ;
                case SeriesExLayout.Sunburst:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + sunburst.Length); ;
                case SeriesExLayout.TreeMap:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + treemap.Length); ;
                case SeriesExLayout.Waterfall:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + waterfall.Length); ;
                case SeriesExLayout.ClusteredColumn:
                case SeriesExLayout.ParetoLine:
                    return style >= ChartStyle.Style1 && style <= (ChartStyle)(100 + histogram.Length);
                default:
                    return false;
            }
        }
    }

}
