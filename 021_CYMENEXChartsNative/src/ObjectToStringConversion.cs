/*
 * Maps null to an empty string and back, so empty text round-trips to null.
 */
namespace CYMENEX.Charts.Native {
    public static class ObjectToStringConversion {
        public static string ObjectToString(object obj) {
            return obj == null ? string.Empty : obj.ToString();
        }
        public static object StringToObject(string str) {
            return string.IsNullOrEmpty(str) ? null : str;
        }
    }
}
