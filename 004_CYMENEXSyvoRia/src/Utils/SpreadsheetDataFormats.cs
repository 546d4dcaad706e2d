/*
 * Names of data formats as strings. They are static readonly fields rather than constants, so
 * other assemblies read the values at run time instead of copying them in.
 */
namespace CYMENEX.SyvoRia.Utils {
    public static class SpreadsheetDataFormats {
        public static readonly string Unicode = "Unicode";
        public static readonly string Text = "Text";
        public static readonly string CommaSeparatedValue = "Csv";
        public static readonly string Biff5 = "Biff5";
        public static readonly string Biff8 = "Biff8";
        public static readonly string Biff12 = "Biff12";
        public static readonly string Link = "Link";
    }
}
