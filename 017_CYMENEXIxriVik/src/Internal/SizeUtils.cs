/*
 * Computes one side of a size from the other while keeping the ratio of a previous size, with
 * integer rounding away from zero.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Internal {
    public static class SizeUtils {
        public static float CalculateHeightKeepAspectRatio(SizeF previousSize, float width) {
            // Computed in double: a previous 200×100 with width 50 gives 25. A zero previous width
            // returns the input width unchanged.
            if (previousSize.Width != 0)
                return (float)((double)width * previousSize.Height / previousSize.Width);
            return width;
        }

        public static int CalculateHeightKeepAspectRatioRound(SizeF previousSize, float width) {
            float result = CalculateHeightKeepAspectRatio(previousSize, width);
            return Round(result);
        }

        public static float CalculateWidthKeepAspectRatio(SizeF previousSize, float height) {
            // A zero previous height returns the input height unchanged.
            if (previousSize.Height != 0)
                return (float)((double)height * previousSize.Width / previousSize.Height);
            return height;
        }

        public static int CalculateWidthKeepAspectRatioRound(SizeF previousSize, float height) {
            float result = CalculateWidthKeepAspectRatio(previousSize, height);
            return Round(result);
        }

        public static Size Round(SizeF size) {
            return new Size(Round(size.Width), Round(size.Height));
        }

        /// <summary>
        /// Halves round away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
        /// </summary>
        static int Round(float value) {
            if (value >= 0)
                return (int)(value + 0.5f);
            else
                return (int)(value - 0.5f);
        }
    }
}
