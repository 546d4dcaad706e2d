/*
 * Builds the default appearances for scheduler headers, header caption lines and selected cells
 * from the current skin. Most caption methods start from an AppearanceDefault based on
 * SystemColors.Control, pass it with one SchedulerSkins element to
 * SkinPainterHelper.UpdateAppearance, and wrap the result under a fixed appearance name. The
 * selection methods take their back color from the skin's HighlightColor instead, falling back to
 * the skin's mapping of SystemColors.Highlight when the skin has none. They share
 * GetCellHorzAlignment and GetCellFontSizeDelta, so selected cells and selected headers follow the
 * same skin options for alignment and font size. The caption line appearances take no
 * look-and-feel and use plain system colors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraLayout;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	#region HeaderAppearanceSkinHelper
	/// <summary>
	/// Only static factory methods are declared; the private constructor below keeps the class from
	/// being instantiated.
	/// </summary>
	public sealed class HeaderAppearanceSkinHelper {
		private HeaderAppearanceSkinHelper() {
		}
		#region Create tab header appearance
		/// <summary>
		/// Tab headers are always centered both ways; only the colors and font come from the
		/// SkinTabHeader element.
		/// </summary>
		public static AppearanceDefaultInfo CreateTabHeaderAppearance(UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("TabHeader", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinTabHeader, appearanceCore, lookAndFeel));
		}
		#endregion
		#region Create header caption appearance
		/// <summary>
		/// hAlign is used exactly as given here, whereas the selection methods may replace it with
		/// Near through GetCellHorzAlignment.
		/// </summary>
		public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("HeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeader, appearanceCore, lookAndFeel));
		}
		#endregion
		#region Create week header caption appearance
		/// <summary>
		/// Same starting appearance and the same "HeaderCaption" name as
		/// CreateHeaderCaptionAppearance, but styled from the week cell header element, so a week
		/// view gets its own look under the name the plain header uses.
		/// </summary>
		public static AppearanceDefaultInfo CreateWeekHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("HeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinWeekCellHeader, appearanceCore, lookAndFeel));
		}
		#endregion
		#region Tab header button appearance
		/// <summary>
		/// Like the tab header, the button is centered both ways and only SkinTabHeaderButton
		/// varies the result.
		/// </summary>
		public static AppearanceDefaultInfo CreateTabHeaderButtonAppearance(UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("TabHeaderButton", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinTabHeaderButton, appearanceCore, lookAndFeel));
		}
		#endregion
		#region Additional, alternate additional headers
		/// <summary>
		/// Styled from the same SkinHeader element as the ordinary header caption; only the
		/// appearance name differs.
		/// </summary>
		public static AppearanceDefaultInfo CreateAdditionalHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AdditionalHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeader, appearanceCore, lookAndFeel));
		}
		/// <summary>
		/// The alternate variant differs from the additional caption only in reading
		/// SkinHeaderAlternate and in its name.
		/// </summary>
		public static AppearanceDefaultInfo CreateAlternateAdditionalHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AlternateAdditionalHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderAlternate, appearanceCore, lookAndFeel));
		}
		#endregion
		#region Header caption line, alternate header caption
		/// <summary>
		/// No look-and-feel is taken: the line gets ControlText over Control, with no skin element
		/// and no alignment applied.
		/// </summary>
		public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
			return new AppearanceDefaultInfo("HeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control));
		}
		public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AlternateHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderAlternate, appearanceCore, lookAndFeel));
		}
		public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
			return new AppearanceDefaultInfo("AlternateHeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control));
		}
		#endregion
		#region Create resource header appearance
		/// <summary>
		/// Resource headers have their own SkinHeaderResource element, so a skin can style them
		/// apart from date headers.
		/// </summary>
		public static AppearanceDefaultInfo CreateResourceHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("ResourceHeaderCaption", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderResource, appearanceCore, lookAndFeel));
		}
		public static AppearanceDefaultInfo CreateResourceHeaderCaptionLineAppearance() {
			return new AppearanceDefaultInfo("ResourceHeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control));
		}
		#endregion
		#region Create cell selection appearance
		/// <summary>
		/// Convenience overload that passes false for useSystemForeColor.
		/// </summary>
		public static AppearanceDefaultInfo CreateSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign) {
			return CreateSelectionAppearance(lookAndFeel, hAlign, false);
		}
		/// <summary>
		/// Unlike the header selection methods, no skin element is applied here, and FontSizeDelta
		/// is always set; it is 0 when lookAndFeel is null or the skin defines no delta.
		/// </summary>
		public static AppearanceDefaultInfo CreateSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign, bool useSystemForeColor) {
			// The delegate yields Color.Empty when the skin has no HighlightColor entry, which is
			// exactly what the following check tests for.
			Color backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.HighlightColor, delegate (Skin skin) { return skin.Colors.GetColor(SchedulerSkins.HighlightColor, Color.Empty); });
			if (backColor == Color.Empty)
				backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, "SystemHighlightColor", delegate (Skin skin) { return skin.GetSystemColor(SystemColors.Highlight); });
			// For example, hAlign Center with OptUseNearCellAlignment set to true in the skin
			// becomes Near; without the option it stays Center.
			CYMENEX.Utils.HorzAlignment cellHAlign = GetCellHorzAlignment(lookAndFeel, hAlign);
			AppearanceDefault appearanceCore = new AppearanceDefault(Color.Empty, backColor, Color.Transparent, backColor, cellHAlign, CYMENEX.Utils.VertAlignment.Center);
			appearanceCore.FontSizeDelta = GetCellFontSizeDelta(lookAndFeel);
			return new AppearanceDefaultInfo("Selection", appearanceCore);
		}
		#endregion
		#region Create header selection appearance
		/// <summary>
		/// Starts from the same highlight back color and cell alignment as cell selection, then
		/// layers the SkinHeaderSelected element over it.
		/// </summary>
		public static AppearanceDefaultInfo CreateHeaderSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign) {
			Color backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.HighlightColor, delegate (Skin skin) { return skin.Colors.GetColor(SchedulerSkins.HighlightColor, Color.Empty); });
			if (backColor == Color.Empty)
				backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, "SystemHighlightColor", delegate (Skin skin) { return skin.GetSystemColor(SystemColors.Highlight); });
			CYMENEX.Utils.HorzAlignment cellHAlign = GetCellHorzAlignment(lookAndFeel, hAlign);
			AppearanceDefault fakeAppearance = new AppearanceDefault(Color.Empty, backColor, Color.Transparent, backColor, cellHAlign, CYMENEX.Utils.VertAlignment.Center);
			// The value this call returns is discarded; fakeAppearance itself is what gets wrapped
			// and returned below.
			SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderSelected, fakeAppearance, lookAndFeel);
			// When the skin has no SkinHeaderSelected element, the boldness of the font is taken
			// from SkinHeader instead.
			if (!SkinPainterHelper.HasSkinElement(SchedulerSkins.SkinHeaderSelected, lookAndFeel))
				SkinPainterHelper.UpdateAppearanceFontBold(SchedulerSkins.SkinHeader, fakeAppearance, lookAndFeel);
			// The delta is applied only when the skin defines OptCellFontSizeDelta; otherwise
			// FontSizeDelta is left as the steps above set it.
			if (SkinPainterHelper.HasSkinProperty(SchedulerSkins.OptCellFontSizeDelta, lookAndFeel))
				fakeAppearance.FontSizeDelta = GetCellFontSizeDelta(lookAndFeel);
			// The result links the "HeaderSelection" name to "Selection" and also carries
			// fakeAppearance.
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderSelection", "Selection", fakeAppearance);
		}
		#endregion
		#region Create alternate header selection appearance
		/// <summary>
		/// Mirrors CreateHeaderSelectionAppearance with the SkinHeaderAlternateSelected element and
		/// the "HeaderAlternateSelection" name; the bold fallback still reads SkinHeader.
		/// </summary>
		public static AppearanceDefaultInfo CreateHeaderAlternateSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign) {
			Color backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.HighlightColor, delegate (Skin skin) { return skin.Colors.GetColor(SchedulerSkins.HighlightColor, Color.Empty); });
			if (backColor == Color.Empty)
				backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, "SystemHighlightColor", delegate (Skin skin) { return skin.GetSystemColor(SystemColors.Highlight); });
			CYMENEX.Utils.HorzAlignment cellHAlign = GetCellHorzAlignment(lookAndFeel, hAlign);
			AppearanceDefault fakeAppearance = new AppearanceDefault(Color.Empty, backColor, Color.Transparent, backColor, cellHAlign, CYMENEX.Utils.VertAlignment.Center);
			SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinHeaderAlternateSelected, fakeAppearance, lookAndFeel);
			if (!SkinPainterHelper.HasSkinElement(SchedulerSkins.SkinHeaderAlternateSelected, lookAndFeel))
				SkinPainterHelper.UpdateAppearanceFontBold(SchedulerSkins.SkinHeader, fakeAppearance, lookAndFeel);
			if (SkinPainterHelper.HasSkinProperty(SchedulerSkins.OptCellFontSizeDelta, lookAndFeel))
				fakeAppearance.FontSizeDelta = GetCellFontSizeDelta(lookAndFeel);
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderAlternateSelection", "Selection", fakeAppearance);
		}
		#endregion
		#region Create month view header selection
		/// <summary>
		/// Month view variant: it reads the week cell header selected element but returns under the
		/// same "HeaderSelection" name as CreateHeaderSelectionAppearance.
		/// </summary>
		public static AppearanceDefaultInfo CreateMonthViewHeaderSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign, bool useSystemForeColor) {
			Color backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.HighlightColor, delegate (Skin skin) { return skin.Colors.GetColor(SchedulerSkins.HighlightColor, Color.Empty); });
			if (backColor == Color.Empty)
				backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, "SystemHighlightColor", delegate (Skin skin) { return skin.GetSystemColor(SystemColors.Highlight); });
			CYMENEX.Utils.HorzAlignment cellHAlign = GetCellHorzAlignment(lookAndFeel, hAlign);
			AppearanceDefault fakeAppearance = new AppearanceDefault(Color.Empty, backColor, Color.Transparent, backColor, cellHAlign, CYMENEX.Utils.VertAlignment.Center);
			SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinWeekCellHeaderSelected, fakeAppearance, lookAndFeel);
			if (!SkinPainterHelper.HasSkinElement(SchedulerSkins.SkinWeekCellHeaderSelected, lookAndFeel))
				SkinPainterHelper.UpdateAppearanceFontBold(SchedulerSkins.SkinHeader, fakeAppearance, lookAndFeel);
			if (SkinPainterHelper.HasSkinProperty(SchedulerSkins.OptCellFontSizeDelta, lookAndFeel))
				fakeAppearance.FontSizeDelta = GetCellFontSizeDelta(lookAndFeel);
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderSelection", "Selection", fakeAppearance);
		}
		#endregion
		#region Create month view header alternate selection
		/// <summary>
		/// Alternate month view variant; unlike the other three header selection methods, its bold
		/// fallback reads SkinHeaderAlternate rather than SkinHeader.
		/// </summary>
		public static AppearanceDefaultInfo CreateMonthViewHeaderAlternateSelectionAppearance(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment hAlign, bool useSystemForeColor) {
			Color backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, SchedulerSkins.HighlightColor, delegate (Skin skin) { return skin.Colors.GetColor(SchedulerSkins.HighlightColor, Color.Empty); });
			if (backColor == Color.Empty)
				backColor = SchedulerSkinManager.GetOrLoadSkinValue<Color>(lookAndFeel, "SystemHighlightColor", delegate (Skin skin) { return skin.GetSystemColor(SystemColors.Highlight); });
			CYMENEX.Utils.HorzAlignment cellHAlign = GetCellHorzAlignment(lookAndFeel, hAlign);
			AppearanceDefault fakeAppearance = new AppearanceDefault(Color.Empty, backColor, Color.Transparent, backColor, cellHAlign, CYMENEX.Utils.VertAlignment.Center);
			SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinWeekCellHeaderAlternateSelected, fakeAppearance, lookAndFeel);
			if (!SkinPainterHelper.HasSkinElement(SchedulerSkins.SkinWeekCellHeaderAlternateSelected, lookAndFeel))
				SkinPainterHelper.UpdateAppearanceFontBold(SchedulerSkins.SkinHeaderAlternate, fakeAppearance, lookAndFeel);
			if (SkinPainterHelper.HasSkinProperty(SchedulerSkins.OptCellFontSizeDelta, lookAndFeel))
				fakeAppearance.FontSizeDelta = GetCellFontSizeDelta(lookAndFeel);
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderAlternateSelection", "Selection", fakeAppearance);
		}
		#endregion
		/// <summary>
		/// A null lookAndFeel returns 0 without reading the skin; otherwise OptCellFontSizeDelta is
		/// read through GetSkinRoundScaledIntegerProperty with 0 as the default.
		/// </summary>
		public static int GetCellFontSizeDelta(UserLookAndFeel lookAndFeel) {
			if (lookAndFeel == null)
				return 0;
			return SkinPainterHelper.GetSkinRoundScaledIntegerProperty(lookAndFeel, SchedulerSkins.OptCellFontSizeDelta, 0, null);
		}
		/// <summary>
		/// Near replaces defaultValue only when lookAndFeel is non-null and the skin sets
		/// OptUseNearCellAlignment to true; a missing property reads as false, so for example
		/// defaultValue Far stays Far.
		/// </summary>
		public static CYMENEX.Utils.HorzAlignment GetCellHorzAlignment(UserLookAndFeel lookAndFeel, CYMENEX.Utils.HorzAlignment defaultValue) {
			if (lookAndFeel != null && SchedulerSkinManager.GetOrLoadSkinValue<bool>(lookAndFeel, SchedulerSkins.OptUseNearCellAlignment, skin => skin.Properties.GetBoolean(SchedulerSkins.OptUseNearCellAlignment, false)))
				return CYMENEX.Utils.HorzAlignment.Near;
			return defaultValue;
		}
	}
	#endregion
}
