/*
 * Converts in both directions between a point view kind and a label pattern built from the
 * placeholders {A}, {V} and {S}.
 */
using System;

namespace CYMENEX.Charts.Native {
    public static class PointOptionsHelper {
        public const string DefaultPattern = "{V}";
        public const PointViewKind DefaultPointView = PointViewKind.Values;

        public static string ConvertToPattern(PointViewKind pointView) {
            switch(pointView) {
                case PointViewKind.Argument:
                    return "{A}";
                case PointViewKind.Values:
                    return DefaultPattern;
                case PointViewKind.ArgumentAndValues:
                    return "{A}: " + DefaultPattern;
                case PointViewKind.SeriesName:
                    return "{S}";
                default:
                    // Kinds without a pattern of their own map to an empty string.
                    return String.Empty;
            }
        }

        public static PointViewKind ConvertToPointView(string pattern) {
            // A null or empty pattern maps to Values, the same kind that DefaultPattern stands
            // for.
            if(String.IsNullOrEmpty(pattern))
                return PointViewKind.Values;

            bool isArgument = pattern.IndexOf("{A}") >= 0 || pattern.IndexOf("{A" + "}".ToLower()) >= 0;
            bool isValues = pattern.IndexOf("{V}") >= 0 || pattern.IndexOf("{V" + "}".ToLower()) >= 0;
            bool isSeries = pattern.IndexOf("{S}") >= 0 || pattern.IndexOf("{S" + "}".ToLower()) >= 0;

            // {S} combined with any other placeholder cannot be expressed as one kind. "{S} {V}"
            // gives Undefined, "{A}: {V}" gives ArgumentAndValues, and text with no placeholder
            // gives Undefined.
            if(isSeries)
                return isArgument || isValues ? PointViewKind.Undefined : PointViewKind.SeriesName;
            if(isArgument)
                return isValues ? PointViewKind.ArgumentAndValues : PointViewKind.Argument;
            return isValues ? PointViewKind.Values : PointViewKind.Undefined;
        }
    }
}
