/*
 * Holds the rich edit appearance name constant, whose value is "Text".
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
    public static class RichEditAppearanceNames {
        public const string Text = "Text";
    }
}

#pragma warning restore 1591
