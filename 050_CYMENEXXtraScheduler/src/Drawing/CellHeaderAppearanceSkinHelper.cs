/*
 * Builds skin-aware default appearances for cell-header captions. It starts from system colours
 * and then lets SkinPainterHelper.UpdateAppearance overlay values from the current UserLookAndFeel
 * skin. Fore colour, horizontal alignment and font-size delta are looked up before the overlay, so
 * they go into the appearance the skin then updates. The enhancedBorderCalculation flag chooses
 * between the week-cell header elements and the plain header elements. The caption-line methods
 * ignore the skin and return fixed system colours.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
    #region CellHeaderAppearanceSkinHelper
    public sealed class CellHeaderAppearanceSkinHelper {
        /// <summary>
        /// The private constructor prevents instantiation, because every member is static.
        /// </summary>
        private CellHeaderAppearanceSkinHelper() { }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(HorzAlignment hAlign, UserLookAndFeel lookAndFeel, bool enhancedBorderCalculation) {
            // The lookup is keyed by the header element name plus "_ForeColor". The lambda tells
            // GetOrLoadSkinValue how to read the header element's fore colour from a skin.
            Color foreColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.SkinHeader + "_ForeColor", 
                skin => skin[SchedulerSkins.SkinHeader].Color.GetForeColor());
            // The caller's hAlign is passed through HeaderAppearanceSkinHelper, so the look and
            // feel can alter the alignment that is actually used.
            HorzAlignment cellHorzAlignment = HeaderAppearanceSkinHelper.GetCellHorzAlignment(lookAndFeel, hAlign);
            AppearanceDefault captionAppearance = new AppearanceDefault(foreColor, SystemColors.Control, System.Drawing.Color.Transparent, SystemColors.Control,
                cellHorzAlignment, VertAlignment.Center);
            // The font-size delta is set before UpdateAppearance, so it reaches the skin overlay
            // as part of the starting appearance.
            captionAppearance.FontSizeDelta = HeaderAppearanceSkinHelper.GetCellFontSizeDelta(lookAndFeel);
            // When enhancedBorderCalculation is true, the SkinWeekCellHeader element is used;
            // otherwise SkinHeader is used. The result returned by the call, not
            // captionAppearance, is wrapped below.
            AppearanceDefault result = SkinPainterHelper.UpdateAppearance(enhancedBorderCalculation ? SchedulerSkins.SkinWeekCellHeader : SchedulerSkins.SkinHeader, captionAppearance, lookAndFeel);
            return new AppearanceDefaultInfo("CellHeaderCaption", result);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionAppearanceMonth(HorzAlignment hAlign, UserLookAndFeel lookAndFeel, bool enhancedBorderCalculation) {
            // This month variant skips the skin fore-colour lookup and starts from
            // SystemColors.ControlText.
            Color foreColor = SystemColors.ControlText;
            HorzAlignment cellHorzAlignment = HeaderAppearanceSkinHelper.GetCellHorzAlignment(lookAndFeel, hAlign);
            AppearanceDefault captionAppearance = new AppearanceDefault(foreColor, SystemColors.Control, System.Drawing.Color.Transparent, SystemColors.Control,
                cellHorzAlignment, VertAlignment.Center);
            captionAppearance.FontSizeDelta = HeaderAppearanceSkinHelper.GetCellFontSizeDelta(lookAndFeel);
            AppearanceDefault result = SkinPainterHelper.UpdateAppearance(enhancedBorderCalculation ? SchedulerSkins.SkinWeekCellHeader : SchedulerSkins.SkinHeader, captionAppearance, lookAndFeel);
            // If the skin overlay leaves ForeColor as Color.Empty, ControlText is put back, so the
            // month caption always ends with a concrete fore colour. The other two caption methods
            // have no such fallback.
            if(result.ForeColor == System.Drawing.Color.Empty)
                result.ForeColor = foreColor;
            return new AppearanceDefaultInfo("CellHeaderCaption", result);
        }
        public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
            // No skin lookup happens here; the line always gets system control colours with a
            // transparent third colour.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, 
                System.Drawing.Color.Transparent, SystemColors.Control);
            return new AppearanceDefaultInfo("CellHeaderCaptionLine", captionLineAppearance);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(HorzAlignment hAlign, UserLookAndFeel lookAndFeel, bool enhancedBorderCalculation) {
            // This mirrors CreateHeaderCaptionAppearance but reads from the SkinHeaderAlternate
            // element under its own cache key.
            Color foreColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.SkinHeaderAlternate + "_ForeColor",
                skin => skin[SchedulerSkins.SkinHeaderAlternate].Color.GetForeColor());
            HorzAlignment cellHorzAlignment = HeaderAppearanceSkinHelper.GetCellHorzAlignment(lookAndFeel, hAlign);
            AppearanceDefault captionAppearance = new AppearanceDefault(foreColor, SystemColors.Control, System.Drawing.Color.Transparent, SystemColors.Control, cellHorzAlignment, VertAlignment.Center);
            captionAppearance.FontSizeDelta = HeaderAppearanceSkinHelper.GetCellFontSizeDelta(lookAndFeel);
            // The flag picks SkinWeekCellHeaderAlternate or SkinHeaderAlternate. The result is
            // stored under "TodayCellHeaderCaption".
            AppearanceDefault result = SkinPainterHelper.UpdateAppearance(enhancedBorderCalculation ? SchedulerSkins.SkinWeekCellHeaderAlternate : SchedulerSkins.SkinHeaderAlternate, captionAppearance, lookAndFeel);
            return new AppearanceDefaultInfo("TodayCellHeaderCaption", result);
        }
        public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
            // The colours are identical to CreateHeaderCaptionLineAppearance; only the key
            // differs.
            AppearanceDefault captionLineAppearance = new AppearanceDefault(SystemColors.ControlText, 
                SystemColors.Control, System.Drawing.Color.Transparent, SystemColors.Control);
            return new AppearanceDefaultInfo("TodayCellHeaderCaptionLine", captionLineAppearance);
        }
    }
    #endregion
}
