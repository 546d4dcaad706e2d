/*
 * Holds the shared sentinel values that mark a missing date, time span, number or data member,
 * with checks for each. NaN is the missing-number marker, so its check must use double.IsNaN,
 * because NaN never compares equal to itself.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public static class BoxPlotConventions
    {
        public static readonly double MissingNumericNativeValue = double.NaN;
        public static readonly DateTime MissingDateTimeNativeValue = DateTime.MinValue;
        public static readonly TimeSpan MissingTimeSpanNativeValue = TimeSpan.Zero;
        public static readonly double MissingRefinedValue = double.NaN;
        public static readonly string MissingDataMember = null;
        public const int BoxPlotOutliersMemberIndex = 6;

        public static bool IsMissingDateTimeNativeValue(DateTime dtValue)
        {
            return dtValue == MissingDateTimeNativeValue;
        }
        public static bool IsMissingTimeSpanNativeValue(TimeSpan tsValue)
        {
            return tsValue == MissingTimeSpanNativeValue;
        }
        public static bool IsMissingNumericNativeValue(double dValue)
        {
            return double.IsNaN(dValue);
        }
        public static bool IsMissingDataMember(string dataMember)
        {
            // Both null and an empty string count as missing, though the marker field itself is
            // null.
            return string.IsNullOrEmpty(dataMember);
        }
    }
}
