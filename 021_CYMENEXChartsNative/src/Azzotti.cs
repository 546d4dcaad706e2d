/*
 * Holds fixed lists of placeholder names that tooltip and axis text patterns may contain, one list
 * per kind of series view or axis value. Later tooltip lists are built by spreading earlier ones
 * and appending names, so each derived list extends its base in order. Static readonly fields
 * initialize in textual order, and these spreads rely on that.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public static class ToolTipPatternUtils
    {
        public static readonly string[] BaseViewPointPatterns = ["A", "V", "S", "HINT"];

        /// <summary>
        /// The obsolete lists are written out in full rather than derived from
        /// BaseViewPointPatterns, so they lack the "HINT" entry that their derived counterparts
        /// carry.
        /// </summary>
        [Obsolete]
        public static readonly string[] PercentViewPointPatterns = ["A", "V", "S", "VP", "TV"];
        [Obsolete]
        public static readonly string[] StackedGroupViewPointPatterns = ["A", "V", "S", "G", "TV"];
        [Obsolete]
        public static readonly string[] FullStackedGroupViewPointPatterns = ["A", "V", "S", "VP", "G", "TV"];

        public static readonly string[] BubbleViewPointPatterns = ["A", "V", "S", "W"];
        public static readonly string[] RangeViewPointPatterns = ["A", "V", "V1", "V2", "VD", "S"];
        public static readonly string[] DateTimeRangeViewPointPatterns = ["A", "V", "V1", "V2", "VD", "VDTD", "VDTH", "VDTM", "VDTS", "VDTMS", "S"];
        public static readonly string[] FinancialViewPointPatterns = ["A", "HV", "LV", "OV", "CV", "S"];
        public static readonly string[] BoxPlotViewPointPatterns = ["A", "BP_MAX", "BP_AVG", "BP_MDN", "BP_MIN", "BP_Q1", "BP_Q3"];

        public static readonly string[] BaseViewSeriesPatterns = ["S"];
        public static readonly string[] StackedGroupViewSeriesPatterns = ["S", "G"];

        /// <summary>
        /// Any field spread here must be declared above it, because a field declared later would
        /// still be null and make type initialization throw. For example,
        /// WaterfallSeriesPointPatterns becomes A, V, S, HINT, TV, VABS.
        /// </summary>
        public static readonly string[] StackedSeriesPointPatterns = [.. BaseViewPointPatterns, "TV"];
        public static readonly string[] WaterfallSeriesPointPatterns = [.. StackedSeriesPointPatterns, "VABS"];
        public static readonly string[] FullStackedSeriesPointPatterns = [.. StackedSeriesPointPatterns, "VP"];
        public static readonly string[] SideBySideStackedPointPatterns = [.. StackedSeriesPointPatterns, "G"];
        public static readonly string[] SideBySideFullStackedPointPatterns = [.. FullStackedSeriesPointPatterns, "G"];
        public static readonly string[] PieFunnelDonutPointPatterns = [.. BaseViewPointPatterns, "VP", "TV"];
        public static readonly string[] NestedDonutPointPatterns = [.. PieFunnelDonutPointPatterns, "G"];
    }
    public static class AxisPatternUtils
    {
        /// <summary>
        /// IntervalPatterns shares "A1" with the overflow list and "A2" with the underflow list.
        /// </summary>
        public static readonly string[] IntervalPatterns = ["A1", "A2", "OB", "CB"];
        public static readonly string[] UnderflowValuePatterns = ["A2", "US"];
        public static readonly string[] OverflowValuePatterns = ["A1", "OS"];
    }
}
