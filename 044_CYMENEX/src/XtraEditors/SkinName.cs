/*
 * Skin names as exact string constants. Some values, such as "The Bezier", differ from their
 * identifiers, so comparisons must use the value.
 */
namespace CYMENEX.XtraEditors
{
    internal static class SkinName
    {
        public const string Basic = "Basic";
        public const string Bezier = "The Bezier";
        public const string Office2019Colorful = "Office 2019 Colorful";
        public const string Office2019Black = "Office 2019 Black";
        public const string Office2019White = "Office 2019 White";
        public const string Office2019DarkGray = "Office 2019 Dark Gray";
    }
}
