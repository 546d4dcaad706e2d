/*
 * Holds icon size selectors and a small-icon class index for native window calls.
 */
namespace CYMENEX.Utils.Drawing.Helpers {
    class Constants {
        public const int ICON_SMALL = 0;
        public const int ICON_BIG = 1;
        public const int ICON_SMALL2 = 2;
        public const int GCL_HICONSM = -34;
    }
}
