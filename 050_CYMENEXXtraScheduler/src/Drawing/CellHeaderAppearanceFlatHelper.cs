/*
 * Builds the flat-style default appearances for cell-header captions and caption lines, each
 * wrapped in an AppearanceDefaultInfo under a fixed string key. The regular pair uses system
 * control colours with a transparent third colour. The alternate pair switches to Office 2003
 * bar-item colours and passes a vertical LinearGradientMode for the caption. Every call builds a
 * new AppearanceDefault, and the methods share no state.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region CellHeaderAppearanceFlatHelper
    public sealed class CellHeaderAppearanceFlatHelper {
        /// <summary>
        /// The private constructor stops instances from being created; callers use only the static
        /// factory methods.
        /// </summary>
        private CellHeaderAppearanceFlatHelper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The caller's hAlign sets the horizontal caption alignment, and vertical alignment is
            // always centred.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("CellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // No alignment arguments are passed here, so only the four colours are set for the
            // line.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("CellHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The second and fourth colours differ here (active versus pressed bar-item
            // background), and the vertical gradient mode is passed. The key is
            // "TodayCellHeaderCaption" rather than a name built from "Alternate".
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("TodayCellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // The second and fourth colours are the same pressed bar-item background, so this line
            // has no colour pair to blend.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground]);
            return new AppearanceDefaultInfo("TodayCellHeaderCaptionLine", captionLineAppearance);
        }
    }
    #endregion
}
