/*
 * Turns numeric options into a standard .NET numeric format string and formats values with it in
 * the current culture.
 */
using System;
using System.Globalization;

namespace CYMENEX.Charts.Native {
    public static class NumericOptionsHelper {
        public static string GetFormatString(INumericOptions options) {
            // Precision is appended to every format except General. For example, FixedPoint with
            // precision 2 gives "F2", so 3.14159 formats as 3.14.
            string precision = Convert.ToString(options.Precision);
            switch(options.Format) {
                case NumericOptionsFormat.General:
                    return "G";
                case NumericOptionsFormat.Scientific:
                    return "E" + precision;
                case NumericOptionsFormat.FixedPoint:
                    return "F" + precision;
                case NumericOptionsFormat.Currency:
                    return "C" + precision;
                case NumericOptionsFormat.Percent:
                    return "P" + precision;
                case NumericOptionsFormat.Number:
                    return "N" + precision;
                default:
                    // An unknown format triggers a debug failure and falls back to "G".
                    ChartDebug.Fail("Incorrect format.");
                    return "G";
            }
        }

        public static string GetValueText(double value, INumericOptions options) {
            return value.ToString(GetFormatString(options), CultureInfo.CurrentCulture);
        }
    }
}
