/*
 * Supplies the flat-style defaults for scheduler headers: captions, caption lines, additional and
 * resource headers, selection, and tab-area elements. Each is returned as an AppearanceDefaultInfo
 * under a string key. Most entries use system control colours with a transparent third colour. The
 * alternate captions use Office 2003 bar-item colours with a vertical gradient mode. Header
 * selection entries are ShadowAppearanceDefaultInfo objects that name "Selection", the key
 * CreateSelectionAppearance uses, instead of carrying colours of their own. No state is kept
 * between calls.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region HeaderAppearanceFlatHelper
    public sealed class HeaderAppearanceFlatHelper {
        /// <summary>
        /// The private constructor blocks instantiation, because every member is static.
        /// </summary>
        private HeaderAppearanceFlatHelper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // This uses control colours with a transparent third colour, the caller's hAlign, and
            // centred vertical alignment.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("HeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAdditionalHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The colours and alignment are identical to the header caption; only the key
            // "AdditionalHeaderCaption" differs.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AdditionalHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment hAlign) {
            // These are the same colours and gradient as CreateAlternateHeaderCaptionAppearance,
            // under the key "AlternateAdditionalHeaderCaption".
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AlternateAdditionalHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // Only colours are passed, so the line carries no alignment.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("HeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The second and fourth colours are the active and pressed bar-item backgrounds,
            // passed with the vertical gradient mode.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AlternateHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // The pressed bar-item background fills both background colour positions.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground]);
            return new AppearanceDefaultInfo("AlternateHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateResourceHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The resource header caption repeats the plain header caption's values under its own
            // key.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("ResourceHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateResourceHeaderCaptionLineAppearance() {
            // The values match CreateHeaderCaptionLineAppearance; only the key
            // "ResourceHeaderCaptionLine" differs.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("ResourceHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateSelectionAppearance(HorzAlignment hAlign) {
            // Selection uses the system highlight colours: HighlightText for the first colour and
            // Highlight for the second and fourth.
            AppearanceDefault selectionAppearance = new AppearanceDefault(System.Drawing.SystemColors.HighlightText, System.Drawing.SystemColors.Highlight, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("Selection", selectionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderSelectionAppearance(HorzAlignment hAlign) {
            // No colours are built here. The object holds its own key and "Selection", the key
            // that CreateSelectionAppearance registers.
            return new Internal.ShadowAppearanceDefaultInfo("HeaderSelection", "Selection");
        }
        public static AppearanceDefaultInfo CreateHeaderAlternateSelectionAppearance(HorzAlignment hAlign) {
            // Like the header selection, this also names "Selection" as its second string, not a
            // separate alternate entry.
            return new Internal.ShadowAppearanceDefaultInfo("HeaderAlternateSelection", "Selection");
        }
        public static AppearanceDefaultInfo CreateTabAreaAppearance() {
            // The two-colour constructor sets only the fore and back colours, with no border,
            // gradient or alignment.
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("TabArea", appearance);
        }
        public static AppearanceDefaultInfo CreateTabHeaderAppearance() {
            // Tab headers always centre text both ways; this method takes no alignment parameter.
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, HorzAlignment.Center, VertAlignment.Center);
            return new AppearanceDefaultInfo("TabHeader", appearance);
        }
        public static AppearanceDefaultInfo CreateTabAreaButtonAppearance() {
            // The values are identical to the tab area, under the key "TabAreaButton".
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, System.Drawing.SystemColors.Control);
            return new AppearanceDefaultInfo("TabAreaButton", appearance);
        }
        public static AppearanceDefaultInfo CreateTabHeaderButtonAppearance() {
            // The fore colour is Color.Empty here, unlike the ControlText used by every other
            // entry in this class.
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.Color.Empty, System.Drawing.SystemColors.Control, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Control, HorzAlignment.Center, VertAlignment.Center);
            return new AppearanceDefaultInfo("TabHeaderButton", appearance);
        }
    }
    #endregion
}
