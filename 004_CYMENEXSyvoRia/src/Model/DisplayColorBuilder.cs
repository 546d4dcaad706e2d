/*
 * Resolves color-cache indexes to RGB colors using the document's palette and theme colors. Index
 * 0 and cache entries that are empty or automatic fall back to a default. The default background
 * and foreground helpers add a palette color to the cache before converting it. The automatic font
 * color is registered in the cache, and its index is returned.
 */
using System.Drawing;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Model {
	public static class DisplayColorBuilder {
		/// <summary>
		/// Index 0 skips the cache lookup. An entry that is empty or automatic also yields
		/// defaultColor instead of a converted color.
		/// </summary>
		public static Color CalculateColor(DocumentModel documentModel, int colorIndex, Color defaultColor) {
			if (colorIndex != 0) {
				ColorModelInfo color = documentModel.Cache.ColorModelInfoCache[colorIndex];
				if (!color.IsEmpty && !color.Auto)
					return color.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
			}
			return defaultColor;
		}
		/// <summary>
		/// Follows the same rules as CalculateColor. Instead of taking a default, it reports
		/// through the result whether a color was resolved, and sets Color.Empty when none was.
		/// </summary>
		public static bool TryCalculateColor(DocumentModel documentModel, int colorIndex, out Color color) {
			if (colorIndex != 0) {
				ColorModelInfo modelColor = documentModel.Cache.ColorModelInfoCache[colorIndex];
				if (!modelColor.IsEmpty && !modelColor.Auto) {
					color = modelColor.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
					return true;
				}
			}
			color = Color.Empty;
			return false;
		}
		/// <summary>
		/// The color is added to the cache before it is converted. The added index is not used
		/// here.
		/// </summary>
		public static Color CalculateDefaultBackgroundColor(DocumentModel documentModel) {
			ColorModelInfo color = ColorModelInfo.Create(65);
			documentModel.Cache.ColorModelInfoCache.AddItem(color);
			return color.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
		}
		public static Color CalculateDefaultForegroundColor(DocumentModel documentModel) {
			ColorModelInfo color = ColorModelInfo.Create(64);
			documentModel.Cache.ColorModelInfoCache.AddItem(color);
			return color.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
		}
		/// <summary>
		/// Returns the cache index of a newly created automatic color model.
		/// </summary>
		public static int CalculateFontAutomaticColorIndex(DocumentModel documentModel) {
			ColorModelInfo automaticColor = ColorModelInfo.CreateAutomatic();
			return documentModel.Cache.ColorModelInfoCache.AddItem(automaticColor);
		}
	}
}
