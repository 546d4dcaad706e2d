/*
 * Builds ultra-flat default appearances for cell-header captions and caption lines under the same
 * keys as the flat and Office 2003 helpers. The colours match the flat helper except the third
 * colour, which is SystemColors.ControlDarkDark instead of Transparent in every method here. The
 * alternate pair uses Office 2003 bar-item colours, with a vertical gradient mode for the caption.
 * The methods are independent and build a new appearance per call.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region CellHeaderAppearanceUltraFlatHelper
    public sealed class CellHeaderAppearanceUltraFlatHelper {
        /// <summary>
        /// The private constructor prevents instantiation; all members are static.
        /// </summary>
        private CellHeaderAppearanceUltraFlatHelper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The third colour is ControlDarkDark rather than the flat helper's Transparent, and
            // the other arguments are unchanged.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlDarkDark, System.Drawing.SystemColors.Control, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("CellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // The line keeps the caption's system colours, including the dark third colour.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlDarkDark, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("CellHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The second and fourth colours are the active and pressed bar-item backgrounds,
            // joined by a vertical gradient mode, with hAlign and centred vertical alignment.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.SystemColors.ControlDarkDark, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("TodayCellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // The pressed bar-item background is used for both background colours, together with
            // the ControlDarkDark third colour.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], System.Drawing.SystemColors.ControlDarkDark, Office2003Colors.Default[Office2003Color.BarPressedItemBackground]);
            return new AppearanceDefaultInfo("TodayCellHeaderCaptionLine", captionLineAppearance);
        }
    }
    #endregion
}
