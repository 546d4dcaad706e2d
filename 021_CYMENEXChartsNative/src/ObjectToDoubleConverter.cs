/*
 * Converts an object to double, giving NaN for null, unparsable strings or types that are neither
 * numerical nor strings.
 */
using System;

namespace CYMENEX.Charts.Native {
    public static class ObjectToDoubleConverter {
        public static double ObjectToDouble(object obj) {
            if (obj != null) {
                if (PredefinedTypesHelper.IsNumericalType(obj.GetType()))
                    return Convert.ToDouble(obj);
                else {
                    if (obj is string) {
                        double doubleValue;
                        // Parses with the current culture's number format, as double.TryParse does
                        // without a format provider.
                        if (double.TryParse((string)obj, out doubleValue))
                            return doubleValue;
                    }
                }
            }
            return double.NaN;
        }
    }
}
