/*
 * Builds Office 2003-style default appearances for cell-header captions and caption lines,
 * returning AppearanceDefaultInfo objects under the same keys the flat helper uses. The regular
 * caption and line derive their colours from Office 2003 bar-item colours lightened through
 * WinForms ControlPaint. The alternate caption matches the flat helper's alternate caption, and
 * the alternate line uses the bar-item border colour. Each method is independent and builds a new
 * appearance on every call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    #region CellHeaderAppearanceOffice2003Helper
    public sealed class CellHeaderAppearanceOffice2003Helper {
        /// <summary>
        /// The private constructor blocks instantiation, because every member is static.
        /// </summary>
        private CellHeaderAppearanceOffice2003Helper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // ControlPaint.LightLight lightens strongly. The second colour comes from the pressed
            // item border, the fourth from the pressed item background, and they are joined by a
            // vertical gradient mode.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, 
                ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBorder]), System.Drawing.Color.Transparent, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("CellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // This uses ControlPaint.Light, which lightens less than LightLight, on the pressed
            // item background for both colours. As a result the line comes out darker than the
            // caption above it.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]), System.Drawing.Color.Transparent, ControlPaint.Light(Office2003Colors.Default[Office2003Color.BarItemPressedBackground]));
            return new AppearanceDefaultInfo("CellHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign) {
            // These are the same colours, gradient mode and key as the flat helper's alternate
            // caption.
            AppearanceDefault captionAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarActiveItemBackground], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarPressedItemBackground], LinearGradientMode.Vertical, hAlign, VertAlignment.Center);
            return new AppearanceDefaultInfo("TodayCellHeaderCaption", captionAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // Both background colours come from BarItemBorder, not from the pressed background
            // that the flat helper uses.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(System.Drawing.SystemColors.ControlText, Office2003Colors.Default[Office2003Color.BarItemBorder], System.Drawing.Color.Transparent, Office2003Colors.Default[Office2003Color.BarItemBorder]);
            return new AppearanceDefaultInfo("TodayCellHeaderCaptionLine", captionLineAppearance);
        }
    }
    #endregion
}
