/*
 * Holds string constants naming the property categories, so each name is written only once.
 */
namespace CYMENEX.XtraTreeMap.Native {
    public static class Categories {
        public const string Behavior = "Behavior";
        public const string Appearance = "Appearance";
        public const string Elements = "Elements";
        public const string Data = "Data";
        public const string Layout = "Layout";
    }
}
