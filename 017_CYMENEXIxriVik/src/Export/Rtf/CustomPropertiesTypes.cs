/*
 * Integer type codes for custom property values in RTF export, one each for integer, double,
 * boolean, text and date.
 */
namespace CYMENEX.IxriVik.Export.Rtf {
    #region CustomPropertiesTypes
    public static class CustomPropertiesTypes {
        public const int Integer = 3;
        public const int Double = 5;
        public const int Boolean = 11;
        public const int Text = 30;
        public const int Date = 64;
    }
    #endregion
}
