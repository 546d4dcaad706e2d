/*
 * Turns a look-and-feel's touch scale factor into a uniform scale of 1.4 plus a tenth of it, so 2
 * gives 1.6 for both width and height.
 */
using System.Drawing;
using CYMENEX.LookAndFeel;

namespace CYMENEX.Utils {
    public static class TouchUIAdapter {
        public static float GetFactor(UserLookAndFeel lookAndFeel) {
            return 1.4f + (lookAndFeel.GetTouchScaleFactor() / 10f);
        }
        public static SizeF GetSize(UserLookAndFeel lookAndFeel) {
            float factor = GetFactor(lookAndFeel);
            return new SizeF(factor, factor);
        }
    }
}
