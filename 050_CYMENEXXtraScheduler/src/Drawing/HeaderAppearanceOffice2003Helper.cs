/*
 * Supplies the Office 2003-style defaults for the same header keys as the flat helper, from
 * captions and lines to selection and tab-area entries. Regular, additional and resource captions,
 * as well as the tab-area entries, share one pair of ControlPaint.LightLight colours built from
 * Office 2003 pressed bar-item colours, with a vertical gradient mode. Their lines use the milder
 * ControlPaint.Light. Selection and the shadow selection entries are identical to the flat
 * helper's. Each method builds a new appearance per call, and no state is shared.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region HeaderAppearanceOffice2003Helper
    public sealed class HeaderAppearanceOffice2003Helper {
        /// <summary>
        /// The private constructor prevents instantiation; all members are static.
        /// </summary>
        private HeaderAppearanceOffice2003Helper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The second colour is the lightened pressed item border and the fourth is the
            // lightened pressed item background, joined by a vertical gradient mode.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, 
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("HeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAdditionalHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The colours, gradient and alignment are the same as the header caption; only the key
            // differs.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, 
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AdditionalHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateAdditionalHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The active and pressed bar-item backgrounds are used without lightening, matching
            // the flat helper's alternate additional caption.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AlternateAdditionalHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // ControlPaint.Light on the pressed item background fills both background positions,
            // giving a line less pale than the LightLight caption.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), System.Drawing.Color.Transparent, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]));
            return new AppearanceDefaultInfo("HeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // These are the same arguments as the alternate additional caption, under the key
            // "AlternateHeaderCaption".
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("AlternateHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // BarItemBorder supplies both background colours, where the flat helper uses the
            // pressed item background.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarItemBorder], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarItemBorder]);
            return new AppearanceDefaultInfo("AlternateHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateResourceHeaderCaptionAppearance(HorzAlignment hAlign) {
            // The resource caption repeats the header caption's lightened colours and vertical
            // gradient.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, 
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("ResourceHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateResourceHeaderCaptionLineAppearance() {
            // The arguments are identical to CreateHeaderCaptionLineAppearance, under the key
            // "ResourceHeaderCaptionLine".
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), System.Drawing.Color.Transparent, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]));
            return new AppearanceDefaultInfo("ResourceHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateSelectionAppearance(HorzAlignment hAlign) {
            // Selection uses system highlight colours, exactly as in the flat helper, so it does
            // not change with this style.
            AppearanceDefault selectionAppearance = new AppearanceDefault(System.Drawing.SystemColors.HighlightText, System.Drawing.SystemColors.Highlight, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("Selection", selectionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderSelectionAppearance(HorzAlignment hAlign) {
            // The second string "Selection" matches the key that CreateSelectionAppearance
            // registers.
            return new Internal.ShadowAppearanceDefaultInfo("HeaderSelection", "Selection");
        }
        public static AppearanceDefaultInfo CreateHeaderAlternateSelectionAppearance(HorzAlignment hAlign) {
            // This also names "Selection", so the alternate header selection points to the same
            // entry as the plain header selection.
            return new Internal.ShadowAppearanceDefaultInfo("HeaderAlternateSelection", "Selection");
        }
        public static AppearanceDefaultInfo CreateTabAreaAppearance(HorzAlignment hAlign) {
            // Unlike the flat helper's tab area, this takes hAlign and uses the header caption's
            // lightened colours with the vertical gradient mode.
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, 
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("TabArea", appearance);
        }
        public static AppearanceDefaultInfo CreateTabAreaButtonAppearance(HorzAlignment hAlign) {
            // The tab-area button repeats the tab area's arguments exactly, under the key
            // "TabAreaButton".
            AppearanceDefault appearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText,
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("TabAreaButton", appearance);
        }
    }
    #endregion
}
