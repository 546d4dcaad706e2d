/*
 * Maps a color index in one document model's color cache to an index in another model's cache, and
 * wraps a batch-init handler for cell style updates. A theme or scheme color becomes a fixed RGB
 * value when the target converts theme colors to RGB, or when it keeps source theme colors and the
 * two themes resolve the color differently.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Model;
namespace CYMENEX.SyvoRia.Model {
	internal static class ColorModelInfoHelper {
		public static int ConvertColorIndex(int sourceColorIndex, DocumentModel sourceModel, DocumentModel targetModel) {
			ColorModelInfo sourceColorInfo = sourceModel.Cache.ColorModelInfoCache[sourceColorIndex];
			bool convertToRgb = targetModel.CopyOptions.ConvertThemeColorsToRGB;
			if ((targetModel.CopyOptions.KeepSourceThemeColors || convertToRgb) && (sourceColorInfo.ColorType == ColorType.ThemeColor || sourceColorInfo.ColorType == ColorType.SchemeColor)) {
				// Works on a clone, so setting Rgb below does not change the instance taken from
				// the source cache.
				sourceColorInfo = sourceColorInfo.Clone();
				Color sourceRgb = sourceColorInfo.ToRgb(sourceModel.StyleSheet.Palette, sourceModel.OfficeTheme.Colors);
				Color targetRgb = sourceColorInfo.ToRgb(targetModel.StyleSheet.Palette, targetModel.OfficeTheme.Colors);
				// A match means the target theme already renders the color the same way, so the
				// theme reference is kept unless RGB conversion is forced.
				if ((sourceRgb != targetRgb) || convertToRgb) {
					sourceColorInfo.Rgb = sourceRgb;
					targetModel.IsColorConverted = true;
				}
			}
			return ColorModelInfo.GetColorIndex(targetModel.Cache.ColorModelInfoCache, sourceColorInfo);
		}
	}
	public class CellStyleBatchInitHelper : CellFormatBaseBatchUpdateHelper {
		public CellStyleBatchInitHelper(IBatchInitHandler handler) : base(new BatchInitAdapter(handler)) { }
		/// <summary>
		/// Casts the adapter that the constructor passed to the base class to get the handler back.
		/// </summary>
		public IBatchInitHandler BatchInitHandler { get { return ((BatchInitAdapter)(object)BatchUpdateHandler).BatchInitHandler; } }
	}
}
