using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.IxriVik.Internal {
    #region ColorComparer
    /// <summary>
    /// Compares colours by their packed ARGB value, so a named colour and an unnamed one with the
    /// same channels count as equal.
    /// </summary>
    public static class ColorComparer {
        static readonly int Empty; // Use static constructor to initialize this field from the System.Drawing.Color.Empty
        static readonly int Transparent; // Use static constructor to initialize this field from the System.Drawing.Color.Transparent
        public static bool IsTransparentOrEmpty(Color color) {
            int colorArgb = color.ToArgb();
            return colorArgb == Empty || colorArgb == Transparent;
        }
        public static bool EqualsByArgb(Color color1, Color color2) {
            return color1.ToArgb() == color2.ToArgb();
        }
        /// <summary>
        /// Caches the ARGB of Empty and Transparent once so each check is two integer comparisons.
        /// </summary>
        static ColorComparer() {
            Color empty = Color.Empty;
            Empty = empty.ToArgb();
            Transparent = Color.Transparent.ToArgb();
        }
    }
    #endregion
}
