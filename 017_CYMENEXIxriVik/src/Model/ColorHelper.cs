/*
 * Translates System.Drawing.Color values to and from the index-based color storage of borders,
 * tables, table cells, characters and paragraphs, mostly by forwarding to the model objects' own
 * methods. Cell shading is held as one cached ShadingInfo entry combining back color, fore color
 * and pattern. So the single-part setters read the current entry from the document model's shading
 * cache and write a new one that keeps the untouched parts. Background, foreground and pattern
 * share one shading index, so their option flags and change types collapse to the same value.
 */
#region Using Directives

using System.Drawing;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Model;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region ColorHelper
	public static class ColorHelper {
		public static void SetBorderInfoColor(IColorProvider colorProvider, BorderInfo border, Color color) {
			// Without a color provider the color cannot be mapped to an index, so the color
			// argument is not used and a fixed index is stored instead.
			if(colorProvider != null)
				border.SetColorIndex(colorProvider, color);
			else
				border.ColorIndex = 2;
		}
		/// <summary>
		/// Stores the same fixed index as the provider-less branch above, whatever color is passed.
		/// </summary>
		public static void SetBorderInfoEmptyColor(BorderInfo border, Color color) {
			border.ColorIndex = 2;
		}
		public static Color GetBorderInfoColor(IColorProvider colorProvider, IBorderInfo border) {
			return border.GetColor(colorProvider);
		}
		public static void SetBorderColor(BorderBase border, Color color) {
			border.SetColorIndex(color);
		}
		public static Color GetBorderColor(BorderBase border) {
			return border.GetColor();
		}
		public static void SetBackgroundColor(TableProperties properties, Color backColor) {
			properties.SetShadingInfoIndex(backColor);
		}
		public static void SetTablePropertiesOptionUseBackgroundColor(TablePropertiesOptions options, bool useValue) {
			options.UseShadingInfoIndex = useValue;
		}
		public static Color GetBackgroundColor(TableProperties properties) {
			return properties.GetActualBackgroundColor();
		}
		public static TableGeneralSettingsChangeType GetTableGeneralSettingsChangeTypeBackgroundColor() {
			return TableGeneralSettingsChangeType.ShadingInfoIndex;
		}
		public static void SetBackgroundColor(TableGeneralSettings settings, Color backColor) {
			settings.SetShadingInfoIndex(backColor);
		}
		public static Color GetBackgroundColor(TableCell cell) {
			return cell.GetActualBackgroundColor();
		}
		/// <summary>
		/// Keeps the cell's current shading pattern. The ShadingInfo now referenced by
		/// ShadingInfoIndex is looked up in the document model's cache, and only its pattern is
		/// reused while both colors are replaced.
		/// </summary>
		public static void SetCellBackgroundAndForegroundColors(TableCellProperties properties, Color backColor, Color foreColor) {
			IColorProvider colorProvider = properties.DocumentModel;
			ShadingInfo info = colorProvider.Cache.ShadingInfoCache[properties.ShadingInfoIndex];
			properties.SetShadingInfoIndex(backColor, foreColor, info.ShadingPattern);
		}
		/// <summary>
		/// Unlike the overload above, nothing is read from the cache; all three parts come from the
		/// arguments.
		/// </summary>
		public static void SetCellBackgroundAndForegroundColors(TableCellProperties properties, Color backColor, Color foreColor, ShadingPattern shadingPattern) {
			properties.SetShadingInfoIndex(backColor, foreColor, shadingPattern);
		}
		/// <summary>
		/// Replaces only the back color: for a current entry with fore index F and pattern P, the
		/// result is (index of backColor, F, P). The color is turned into a color model cache index
		/// first because the index-based overload is called.
		/// </summary>
		public static void SetCellBackgroundColor(TableCellProperties properties, Color backColor) {
			IColorProvider colorProvider = properties.DocumentModel;
			ShadingInfo info = colorProvider.Cache.ShadingInfoCache[properties.ShadingInfoIndex];
			int colorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, backColor);
			properties.SetShadingInfoIndex(colorIndex, info.ForeColorIndex, info.ShadingPattern);
		}
		/// <summary>
		/// Mirror of SetCellBackgroundColor: keeps the back color index and pattern and replaces
		/// only the fore index.
		/// </summary>
		public static void SetCellForegroundColor(TableCellProperties properties, Color foreColor) {
			IColorProvider colorProvider = properties.DocumentModel;
			ShadingInfo info = colorProvider.Cache.ShadingInfoCache[properties.ShadingInfoIndex];
			int colorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, foreColor);
			properties.SetShadingInfoIndex(info.BackColorIndex, colorIndex, info.ShadingPattern);
		}
		/// <summary>
		/// Keeps both color indexes and swaps only the pattern.
		/// </summary>
		public static void SetCellShadingPattern(TableCellProperties properties, ShadingPattern shadingPattern) {
			IColorProvider colorProvider = properties.DocumentModel;
			ShadingInfo info = colorProvider.Cache.ShadingInfoCache[properties.ShadingInfoIndex];
			properties.SetShadingInfoIndex(info.BackColorIndex, info.ForeColorIndex, shadingPattern);
		}
		/// <summary>
		/// All four option setters toggle the same UseShadingInfoIndex flag. Enabling back color
		/// therefore also enables fore color, pattern and whole shading, and disabling works the
		/// same way.
		/// </summary>
		public static void SetTableCellPropertiesOptionUseBackgroundColor(TableCellPropertiesOptions options, bool useValue) {
			options.UseShadingInfoIndex = useValue;
		}
		public static void SetTableCellPropertiesOptionUseForegroundColor(TableCellPropertiesOptions options, bool useValue) {
			options.UseShadingInfoIndex = useValue;
		}
		public static void SetTableCellPropertiesOptionUseShadingPattern(TableCellPropertiesOptions options, bool useValue) {
			options.UseShadingInfoIndex = useValue;
		}
		public static void SetTableCellPropertiesOptionUseShadingInfo(TableCellPropertiesOptions options, bool useValue) {
			options.UseShadingInfoIndex = useValue;
		}
		public static Color GetCellBackgroundColor(TableCellProperties properties) {
			return properties.GetActualBackgroundColor();
		}
		public static Color GetCellForegroundColor(TableCellProperties properties) {
			return properties.GetForegroundColor();
		}
		public static ShadingPattern GetCellShadingPattern(TableCellProperties properties) {
			return properties.GetShadingPattern();
		}
		/// <summary>
		/// Back color, fore color and pattern changes are all reported as one ShadingInfoIndex
		/// change, matching their shared storage.
		/// </summary>
		public static TableCellChangeType GetTableCellChangeTypeBackgroundColor() {
			return TableCellChangeType.ShadingInfoIndex;
		}
		public static TableCellChangeType GetTableCellChangeTypeForegroundColor() {
			return TableCellChangeType.ShadingInfoIndex;
		}
		public static TableCellChangeType GetTableCellChangeTypeShadingPattern() {
			return TableCellChangeType.ShadingInfoIndex;
		}
		public static void SetBackgroundColor(TableCellGeneralSettings settings, Color color) {
			settings.SetShadingInfoIndex(color);
		}
		public static Color GetBackgroundColor(TableCellGeneralSettings settings) {
			return settings.GetActualBackgroundColor();
		}
		public static CharacterFormattingOptions.Mask GetUseForeColorMask() {
			return CharacterFormattingOptions.Mask.UseForeColorIndex;
		}
		/// <summary>
		/// Character back color lives in shading, so its mask is the shading mask rather than a
		/// color-index mask.
		/// </summary>
		public static CharacterFormattingOptions.Mask GetUseBackColorMask() {
			return CharacterFormattingOptions.Mask.UseShadingInfoIndex;
		}
		public static CharacterFormattingOptions.Mask GetUseUnderlineColorMask() {
			return CharacterFormattingOptions.Mask.UseUnderlineColorIndex;
		}
		public static CharacterFormattingOptions.Mask GetUseStrikeoutColorMask() {
			return CharacterFormattingOptions.Mask.UseStrikeoutColorIndex;
		}
		public static void SetForeColor(IColorProvider colorProvider, CharacterFormattingInfo info, Color color) {
			info.SetForeColorIndex(colorProvider, color);
		}
		public static void SetBackColor(IColorProvider colorProvider, CharacterFormattingInfo info, Color color) {
			info.SetShadingInfoIndex(colorProvider, color);
		}
		public static void SetUnderlineColor(IColorProvider colorProvider, CharacterFormattingInfo info, Color color) {
			info.SetUnderlineColorIndex(colorProvider, color);
		}
		public static void SetStrikeoutColor(IColorProvider colorProvider, CharacterFormattingInfo info, Color color) {
			info.SetStrikeoutColorIndex(colorProvider, color);
		}
		public static Color GetForeColor(IColorProvider colorProvider, CharacterFormattingInfo info) {
			return colorProvider.GetColor(info.ForeColorIndex);
		}
		public static Color GetUnderlineColor(IColorProvider colorProvider, CharacterFormattingInfo info) {
			return colorProvider.GetColor(info.UnderlineColorIndex);
		}
		public static Color GetStrikeoutColor(IColorProvider colorProvider, CharacterFormattingInfo info) {
			return colorProvider.GetColor(info.StrikeoutColorIndex);
		}
		/// <summary>
		/// The highlight is used only when requested and its index is above zero. For example,
		/// useHighlightColor true with HighlightColorIndex 0 falls through to the shading-based
		/// back color.
		/// </summary>
		public static Color GetBackColor(IColorProvider colorProvider, CharacterFormattingInfo info, bool useHighlightColor) {
			if(useHighlightColor && info.HighlightColorIndex > 0)
				return colorProvider.GetColor(info.HighlightColorIndex);
			return info.GetActualBackColor(colorProvider);
		}
		/// <summary>
		/// For ICharacterProperties the index is computed here from the provider's color model
		/// cache and assigned directly, rather than handed to the target as with
		/// CharacterFormattingInfo.
		/// </summary>
		public static void SetForeColor(IColorProvider colorProvider, ICharacterProperties properties, Color color) {
			properties.ForeColorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, color);
		}
		public static void SetBackColor(IColorProvider colorProvider, ICharacterProperties properties, Color color) {
			// Two lookups: the color first becomes a ShadingInfo built against the color model
			// cache, then that ShadingInfo is resolved to an index in the shading cache.
			properties.ShadingInfoIndex = ShadingInfo.GetShadingInfoIndex(colorProvider.Cache.ShadingInfoCache, ShadingInfo.Create(colorProvider.Cache.ColorModelInfoCache, color));
		}
		public static void SetStrikeoutColor(IColorProvider colorProvider, ICharacterProperties properties, Color color) {
			properties.StrikeoutColorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, color);
		}
		public static void SetUnderlineColor(IColorProvider colorProvider, ICharacterProperties properties, Color color) {
			properties.UnderlineColorIndex = ColorModelInfo.GetColorIndex(colorProvider.Cache.ColorModelInfoCache, color);
		}
		public static Color GetBackColor(IColorProvider colorProvider, ParagraphFormattingInfo info) {
			return info.GetBackColor(colorProvider);
		}
		public static void SetBackColor(IColorProvider colorProvider, ParagraphFormattingInfo info, Color backColor) {
			info.SetShadingInfo(colorProvider, backColor);
		}
		/// <summary>
		/// Paragraph back color is also stored as shading, hence the shading mask.
		/// </summary>
		public static ParagraphFormattingOptions.Mask GetUseBackColor() {
			return ParagraphFormattingOptions.Mask.UseShadingInfoIndex;
		}
	}
	#endregion
}
