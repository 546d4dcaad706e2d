/*
 * Formats values for display, using one double format chosen per process.
 */
using System;
using CYMENEX.Data.Utils;

namespace CYMENEX.Charts.Native
{
    public static class FormatUtils
    {
        static readonly string format;

        public static string Format { get { return format; } }

        static FormatUtils()
        {
            // On .NET Core 3.0 and later, plain G prints the shortest round-trippable digits, such
            // as 0.30000000000000004. G15 keeps 15-digit output.
            format = FrameworkVersions.IsNetCore3AndAbove() ? "G15" : "G";
        }

        public static string ToString(object value)
        {
            if (value is double)
            {
                double doubleValue = (double)value;
                // Negative zero equals 0.0, so it is replaced by positive zero and does not print
                // as -0.
                if (doubleValue == 0.0)
                    doubleValue = Math.Abs(0);
                return doubleValue.ToString(Format);
            }
            else
                return value.ToString();

        }
    }
}
